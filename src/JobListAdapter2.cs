/*
 * Lists jobs from an array of query results and loads each Job by its JobID when its row is drawn.
 * The row layout, and which fields appear, depend on Vacancies.nAgency. With 3049 the row shows
 * title, categories and location; with 3032 it shows only the headline; with any other value it
 * shows date, title, headline, location and optionally salary, plus small changes for certain
 * values. getsalary turns a job's currency, salary range and salary type into display text.
 * Colors, sizes and striping come from static Vacancies settings.
 */
namespace belreria
{
	using System;
	using System.Linq;

	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Graphics;
	using datamap;
	
	using Newtonsoft.Json;

	public class JobListAdapter2 : BaseAdapter
	{
		
		Activity context;
		public datamap.QueryResult[] items;

		bool bPhone;

		public JobListAdapter2(Activity context, datamap.QueryResult[] it) 
		{
			bPhone = Vacancies.IsPhone(context);

			this.context = context;
			this.items = it;
		}

		public override int Count
		{
			get { 

			// A null array counts as an empty list.
			if (items == null)
				return 0;


			return items.Length; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		/// <summary>
		/// For GBP, MinSalary 25000, MaxSalary 30000 and SalaryType 5, this returns "£25k -
		/// £30k/Year". Amounts above 1000 are divided by 1000 and shown with up to one decimal
		/// place, smaller amounts with up to two, and an equal minimum and maximum print as one
		/// figure. The chosen symbol is also stored in Vacancies.current.
		/// </summary>
		public static string getsalary(Job jb)
		{
			string period = "/Day";

			string cur = string.Empty;

			if (jb.CurrCode == "GBP")
			{
				cur = "£";
			}
			else if (jb.CurrCode == "EUR")
			{
				cur = "€";
			}
			else if (jb.CurrCode == "USD" || jb.CurrCode == "CAD" || jb.CurrCode == "AUD" || jb.CurrCode == "NZD" || jb.CurrCode == "SGD")
			{
				cur = "$";
			}
			else if (jb.CurrCode == "DKK" || jb.CurrCode == "SEK" || jb.CurrCode == "NOK")
			{
				cur = "kr";
			}
			else if (jb.CurrCode == "PLN")
			{
				cur = "zł";
			}
			else if (jb.CurrCode == "ANG")
			{
				cur = "ƒ";
			}
			else if (jb.CurrCode == "RUB")
			{
				cur = "руб";
			}

			// A code with no mapped symbol is shown in lower case; for example, "CHF" becomes
			// "chf".
			if (string.IsNullOrEmpty(cur))
			{
				cur = jb.CurrCode.ToLower ();
			}

			Vacancies.current = cur;

			// A zero maximum means no salary. The result is "Neg" after the symbol when bNeg is
			// set, or an empty string otherwise, and no period is added.
			if (jb.MaxSalary == 0)
			{
				if (Vacancies.bNeg == true)
					return cur + "Neg";
				else
					return string.Empty;
			}

			// SalaryType 1, 3, 4 and 5 select hour, week, month and year; any other value keeps
			// the "/Day" default.
			if (jb.SalaryType == 1)
			{
				period = "/Hour";
			}
			else if (jb.SalaryType == 3)
			{
				period = "/Week";
			}
			else if (jb.SalaryType == 4)
			{
				period = "/Month";
			}
			else if (jb.SalaryType == 5)
			{
				period = "/Year";
			}

			// For nAgency 3010, a range above 1000 shows the minimum with the maximum as OTE in
			// brackets and no period, for example "£25k(£30k OTE)".
			if (Vacancies.nAgency == 3010)
			{
				if (jb.MinSalary > 1000)
				{
					if (jb.MinSalary == jb.MaxSalary)
					{
						return cur + (jb.MinSalary / 1000).ToString ("###.#") + "k" + period;
					}
					else
					{
						return cur + (jb.MinSalary / 1000).ToString ("###.#") + "k(" + cur + (jb.MaxSalary / 1000).ToString ("###.#") + "k OTE)";
					}
				}
				else
				{
					if (jb.MinSalary == jb.MaxSalary)
					{
						return cur + jb.MinSalary.ToString ("##.##") + period;
					}
					else
					{
						return cur + jb.MinSalary.ToString ("##.##") + " - " + cur + jb.MaxSalary.ToString ("##.##") + period;
					}
				}
			}
			else
			{
				if (jb.MinSalary > 1000)
				{
					if (jb.MinSalary == jb.MaxSalary)
					{
						return cur + (jb.MinSalary / 1000).ToString ("###.#") + "k" + period;
					}
					else
					{
						return cur + (jb.MinSalary / 1000).ToString ("###.#") + "k - " + cur + (jb.MaxSalary / 1000).ToString ("###.#") + "k" + period;
					}
				}
				else
				{
					if (jb.MinSalary == jb.MaxSalary)
					{
						return cur + jb.MinSalary.ToString ("##.##") + period;
					}
					else
					{
						return cur + jb.MinSalary.ToString ("##.##") + " - " + cur + jb.MaxSalary.ToString ("##.##") + period;
					}
				}
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Each row reads its job from the store, so drawing the list costs one read per
			// visible row.
			datamap.Job job = datamap.Job.ReadSafe (items [position].JobID);

			RelativeLayout view = null;

			// SplashActivity sets nAgency once from resources, so within a run every row uses the
			// same layout and a recycled row matches it.
			if (Vacancies.nAgency == 3049)
			{
				view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CustomJobListItem2, parent, false)) as RelativeLayout;
			}
			else if (Vacancies.nAgency == 3032)
			{
				view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CustomJobListItem0, parent, false)) as RelativeLayout;
			}
			else
			{
				view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CustomJobListItem, parent, false)) as RelativeLayout;
			}

			if (Vacancies.bTableViews)
			{
				if (position % 2 == 0)
				{
					view.SetBackgroundColor (Vacancies.WindowColorA);
				}
				else
				{
					view.SetBackgroundColor (Vacancies.WindowColor);
				}
			}

			ImageView iv = view.FindViewById<ImageView>(Resource.Id.imageView1);
			TextView tv2 = view.FindViewById<TextView>(Resource.Id.textView2);
			ImageView ivg = view.FindViewById<ImageView>(Resource.Id.imageView3);

			int viewed = job.Viewed;

			// Viewed values 0, 1 and 2 choose bullet_01, bullet_02 and bullet_03; any other value
			// leaves whatever image a recycled row already had.
			switch (viewed)
			{
			case 1:
				iv.SetImageResource (Resource.Drawable.bullet_02);
				break;
			case 2:
				iv.SetImageResource (Resource.Drawable.bullet_03);
				break;
			case 0:
				iv.SetImageResource (Resource.Drawable.bullet_01);
				break;
			}

			if (Vacancies.screen != 0)
			{
				if (viewed == 0)
				{
					// For nAgency 3079 and 3061, unviewed jobs get a yellow bullet; every other
					// case uses the tint color.
					if (Vacancies.nAgency == 3079 || Vacancies.nAgency == 3061)
					{
						iv.SetColorFilter (Color.Yellow, Android.Graphics.PorterDuff.Mode.Multiply);
					}
					else
					{
						iv.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);	
					}
				}
				else
				{
					iv.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);
				}
			}

			if (Vacancies.nAgency == 3049)
			{
				TextView tv = view.FindViewById<TextView> (Resource.Id.textView1);
				TextView tv3 = view.FindViewById<TextView> (Resource.Id.textView3);

				tv.SetText (job.Title, Android.Widget.TextView.BufferType.Normal);
				tv3.SetTextColor (Vacancies.TextColor);
				tv.SetTextColor (Vacancies.TextColor);
				tv.SetTypeface (null, Android.Graphics.TypefaceStyle.Bold);

				string cats = string.Empty;

				// Categories are found through CatJobs link rows that match this JobID, and each
				// row is resolved to a JobCat. Categories that cannot be read are skipped, and the
				// titles are joined one per line.
				Vici.CoolStorage.CSList <datamap.CatJobs> catJobs = datamap.CatJobs.All ().Where ("JobID = " + job.JobID.ToString());

				for (int i = 0; i < catJobs.CountFast; i++)
				{
					datamap.JobCat jobCat =datamap.JobCat.ReadSafe (catJobs [i].CatID);

					if (jobCat != null)
					{
						if (i > 0)
						{
							cats = cats + "\n" + jobCat.Title;	
						}
						else
						{
							cats += jobCat.Title;	
						}
					}
				}

				tv2.SetText (cats, Android.Widget.TextView.BufferType.Normal);
				tv3.SetText (job.Location, Android.Widget.TextView.BufferType.Normal);

				if (!bPhone)
				{
					tv.TextSize = 22f;
					tv3.TextSize = 18f;
				}
				else
				{
					tv.TextSize = 16f;
					tv3.TextSize = 12f;
				}
			}
			else if (Vacancies.nAgency == 3032)
			{
				tv2.SetText ("" +job.Headline+"\n\n", Android.Widget.TextView.BufferType.Normal);
			}
			else
			{
				TextView tv0 = view.FindViewById<TextView> (Resource.Id.textView0);
				TextView tv = view.FindViewById<TextView> (Resource.Id.textView1);
				TextView tv3 = view.FindViewById<TextView> (Resource.Id.textView3);
				TextView tv4 = view.FindViewById<TextView> (Resource.Id.textView4);

				tv2.SetText (job.Headline + "\n\n", Android.Widget.TextView.BufferType.Normal);

				string loc = job.Location;

				if (Vacancies.nAgency == 3090)
				{
					// Long locations are cut to 30 characters followed by "...", so a 40-character
					// location shows as 33 characters.
					if (loc.Length > 30)
					{
						loc = loc.Substring (0, 30) + "...";
					}
				}

				// Shows the day and the full month name in the current culture, for example "05
				// March".
				tv0.SetText (job.Date.ToString ("dd MMMM"), Android.Widget.TextView.BufferType.Normal);
				tv.SetText (job.Title, Android.Widget.TextView.BufferType.Normal);
				tv.SetTypeface (null, Android.Graphics.TypefaceStyle.Bold);
				tv3.SetText (loc, Android.Widget.TextView.BufferType.Normal);

				if (Vacancies.bSalary)
				{
					tv4.SetText (getsalary (job), Android.Widget.TextView.BufferType.Normal);
				}

				if (Vacancies.nAgency == 3050)
				{
					tv3.SetTypeface (null, Android.Graphics.TypefaceStyle.Bold);
				}

				if (Vacancies.nAgency == 3082)
				{
					tv0.Visibility = ViewStates.Gone;
					tv4.Visibility = ViewStates.Gone;
				}

				if (Vacancies.nAgency == 3110)
				{
					tv0.Visibility = ViewStates.Gone;
					tv2.SetText (job.Body, Android.Widget.TextView.BufferType.Normal);
				}

				tv.SetTextColor (Vacancies.TitleColor);
				tv4.SetTextColor (Vacancies.TextColor);
				tv0.SetTextColor (Vacancies.TextColor);
				tv3.SetTextColor (Vacancies.TextColor);


				if (!bPhone)
				{
					tv.TextSize = 22f;
					tv0.TextSize = 18f;
					tv3.TextSize = 18f;
					tv4.TextSize = 18f;
				}
				else
				{
					tv.TextSize = 16f;
					tv0.TextSize = 12f;
					tv3.TextSize = 12f;
					tv4.TextSize = 12f;
				}
			}

			// The headline view is colored and sized here for every layout, after the branch above
			// has set its text.
			tv2.SetTextColor (Vacancies.HeadlineColor);

			if (!bPhone)
			{
				tv2.TextSize = 18f;
			}
			else
			{
				tv2.TextSize = 12f;
			}

			ivg.SetImageResource (Resource.Drawable.arrow);

			if (Vacancies.screen != 0)
			{
				ivg.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);
			}

			return view;
		}



		/// <summary>
		/// Reads the job from the store again instead of reusing the copy loaded for the row.
		/// </summary>
		public datamap.Job GetItemAtPosition(int position)
		{
			return datamap.Job.ReadSafe (items [position].JobID);
		}
	}
}
