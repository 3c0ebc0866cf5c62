using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	/// <summary>
	/// The vacancies: first the visible categories (of Vacancies.IndustryID's industry when one was
	/// chosen) with their counts of jobs and new jobs, then the jobs of the category tapped. Back from
	/// the jobs returns to the categories.
	/// </summary>
	[Activity(Label = "Jobs")]
	public class joblist : ActivityA
	{
		ListView listView;
		JobListAdapter2 listAdapter;

		/// <summary>
		/// The jobs of a category that pass the candidate's filters as Vacancies.GetBadge counts them:
		/// visible attribute items of every attribute, a job type within the agency's JobtypeSetting
		/// and a salary within Vacancies.Salary(); in search's order (by Viewed, then newest first).
		/// </summary>
		static QueryResult[] Jobs(int nCat)
		{
			return CSDatabase.RunQuery<QueryResult>("select job.JobID, job.Viewed from job, agency where agency.AgencyID = @agency and (agency.JobtypeSetting & job.JobType) = job.JobType and" + Vacancies.Salary() + "job.JobID in (select attribjob.JobID from catjobs inner join attribjob on attribjob.JobID = catjobs.JobID inner join AttributeItem on AttributeItem.AttributeItemID = attribjob.AttributeItemID where catjobs.CatID = @cat and AttributeItem.Visible = 1 group by attribjob.JobID having count(distinct AttributeItem.AttributeID) = @ats) order by job.Viewed, job.Date desc", "@agency", Vacancies.nAgency, "@cat", nCat, "@ats", Vacancies.ats);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 8);
			Finish();
			return true;
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.joblist);
			Caption = "Jobs";
			base.OnCreate(bundle);
			if (bundle == null)
				Vacancies.CatID = 0;
			listAdapter = new JobListAdapter2(this, null);
			listView = FindViewById<ListView>(Resource.Id.listView1);
			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;
			listView.ItemClick += listView_ItemClick;
		}

		protected override void OnResume()
		{
			base.OnResume();
			Show();
		}

		public override void OnBackPressed()
		{
			if (Vacancies.CatID == 0)
				base.OnBackPressed();
			else
			{
				Vacancies.CatID = 0;
				Show();
			}
		}

		/// <summary>The categories (CatID 0) or the jobs of category CatID, under its title.</summary>
		void Show()
		{
			if (Vacancies.CatID == 0)
			{
				Caption = "Jobs";
				Vacancies.visibleCats = JobCat.List("AgencyID = @agency and Visible = 1 and (@industry = 0 or IndustryID = @industry)", "@agency", Vacancies.nAgency, "@industry", Vacancies.IndustryID).OrderedBy("Title");
				// CustomListAdapter shows NewOnes as the entries and Jobs as the unread ones.
				foreach (JobCat cat in Vacancies.visibleCats)
				{
					QueryResult[] jobs = Jobs(cat.CatID);
					cat.NewOnes = jobs.Length;
					cat.Jobs = jobs.Count(j => j.Viewed == 1);
				}
				listView.Adapter = new CustomListAdapter(this, Vacancies.visibleCats);
			}
			else
			{
				Caption = Vacancies.Category;
				listAdapter.items = Jobs(Vacancies.CatID);
				listView.Adapter = listAdapter;
			}
			SetTitle();
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (Vacancies.CatID == 0)
			{
				Vacancies.currentCat = Vacancies.visibleCats[e.Position];
				Vacancies.CatID = Vacancies.currentCat.CatID;
				Vacancies.Category = Vacancies.currentCat.Title;
				Show();
				return;
			}
			Vacancies.currentJob = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.JobID = Vacancies.currentJob.JobID;
			Vacancies.bJob = true;
			StartActivity(typeof(AgencyJobItem));
		}
	}
}
