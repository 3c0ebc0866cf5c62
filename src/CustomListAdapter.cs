/*
 * Shows a CoolStorage list of JobCat categories as rows with the category title, a count line, a
 * bullet and an arrow. Colors and text sizes come from static Vacancies settings, recycled rows
 * are restyled on every draw, and the record behind a row is fetched through GetItemAtPosition
 * because GetItem returns only the position.
 */
namespace belreria
{
	using System;

	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Graphics;
	using datamap;
	
	using Newtonsoft.Json;

	public class CustomListAdapter : BaseAdapter
	{
		
		Activity context;
		public Vici.CoolStorage.CSList<datamap.JobCat> items;
		bool bPhone;

		public CustomListAdapter(Activity context, Vici.CoolStorage.CSList<datamap.JobCat> it) 
		{
			bPhone = Vacancies.IsPhone(context);

			this.context = context;
			this.items = it;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			datamap.JobCat cat = items[position];

			View view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CustomListItem, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews)
			{
				// Even rows take WindowColorA and odd rows WindowColor, so the rows are striped
				// only when table views are on; otherwise a recycled row keeps its earlier
				// background.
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
			TextView tv = view.FindViewById<TextView>(Resource.Id.textView1);
			TextView tv2 = view.FindViewById<TextView>(Resource.Id.textView2);
			ImageView ivg = view.FindViewById<ImageView>(Resource.Id.imageView3);

			iv.SetImageResource (Resource.Drawable.bullet_02);

			if (Vacancies.screen != 0)
			{
				iv.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);
			}

			tv.SetText(cat.Title, Android.Widget.TextView.BufferType.Normal);
			tv.SetTextColor (Vacancies.TitleColor);
			tv.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

			// The count line is built from NewOnes and then Jobs; for example, NewOnes 3 and Jobs
			// 1 give "3 Entries 1 unread".
			tv2.SetText(cat.NewOnes.ToString() + " Entries " + cat.Jobs.ToString() + " unread", Android.Widget.TextView.BufferType.Normal);
			tv2.SetTextColor (Vacancies.HeadlineColor);

			if (!bPhone)
			{
				tv.TextSize = 22f;
				tv2.TextSize = 18f;
			}

			ivg.SetImageResource (Resource.Drawable.arrow);

			// Here the arrow is tinted as well as the bullet, which the contact rows do not do.
			if (Vacancies.screen != 0)
			{
				ivg.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);
			}

			return view;
		}



		public datamap.JobCat GetItemAtPosition(int position)
		{
			return items[position];
		}
	}
}
