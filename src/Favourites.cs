/*
 * Lists the jobs matched by a raw SQL query for the current agency where job.Viewed is 0, through
 * a JobListAdapter2. The query runs again on every resume, so the list refreshes when the user
 * returns. Tapping a row stores the job in Vacancies and opens AgencyJobItem.
 */
namespace belreria
{
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
	using System;
	using System.Linq;
	using Vici.CoolStorage;
	using Android.Net;
	using Android.Graphics;
	using datamap;
	using Android.Webkit;
	using Android.Graphics.Drawables;
	using Android;

	/// <summary>
	/// Favourites.
	/// </summary>
	[Activity(Label="Favourites")]
	public class Favourites : ActivityA
	{
		private JobListAdapter2 listAdapter;
		QueryResult[] results;
		
		public Favourites()
		{}
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 7);
			Finish();
			return true;
		}
    	protected override void OnResume()
		{
			 base.OnResume();
			 	// The agency id is concatenated into the SQL. For example, nAgency 3 gives "where
			 	// agency.agencyid =3  and job.Viewed =0;".
			 	string sql="select JobID from job,agency where agency.agencyid =" +Vacancies.nAgency.ToString() + "  and job.Viewed =0;";
				results = CSDatabase.RunQuery<QueryResult>(sql);
			listAdapter.items = results;
			listAdapter.NotifyDataSetChanged();
		}
		protected override void OnCreate(Bundle bundle)
		{
			if(Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {	
				RequestWindowFeature(WindowFeatures.NoTitle);
			}	
			base.SetContentView(Resource.Layout.SavedView);
			Caption = "Favourites";
			base.OnCreate(bundle);
			// results is still null here; OnResume, which runs after OnCreate, fills the adapter
			// using the instance created here.
			listAdapter = new JobListAdapter2(this,results);	
			
			ListView mList = FindViewById<ListView>(Resource.Id.myListView1);
			if (Vacancies.bTableViews)
				mList.DividerHeight = 0;
			if (Vacancies.bImages)
				((View)mList.Parent).SetBackgroundDrawable(Vacancies.background);
			else
				((View)mList.Parent).SetBackgroundColor(Vacancies.WindowColor);
			mList.Adapter = listAdapter;		
			mList.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
		}
		/// <summary>
		/// Sets currentJob, JobID and bJob before starting AgencyJobItem, which reads them from
		/// Vacancies.
		/// </summary>
		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var item = listAdapter.GetItemAtPosition(e.Position);

        	Vacancies.currentJob = item;
			Vacancies.JobID = item.JobID;
			Vacancies.bJob = true;
			StartActivity (typeof(AgencyJobItem));
        }
	}
}
