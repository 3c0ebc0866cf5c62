/*
 * Shows the jobs matched by the shared filter clause Vacancies.strLinked, newest first, in a list
 * that reuses the candidate_detail layout with its pager button and filter box hidden. OnCreate
 * runs the query and binds a JobListAdapter2 to the list. Android calls OnCreate before OnResume,
 * so the adapter already exists when OnResume reruns the query through DoSearch. Tapping a row
 * stores that job's ID in the shared Vacancies state and opens AgencyJobItem. Choosing any menu
 * item hands it to Vacancies.DoMenu and closes this screen.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using System;

namespace belreria
{
  // list of the similar jobs
  [Activity(Label = "Similar")]    
  public class Similar : ActivityA 
  {
    JobListAdapter2 listAdapter; // adapter for the existing jobs
    /// <summary>
    /// Holds the rows from the latest query, each carrying only a job ID; every search replaces it.
    /// </summary>
    datamap.QueryResult[] results;
#region overrides
    public override bool OnCreateOptionsMenu(IMenu menu) 
    {
      Vacancies.Menus(menu);
      return  true;
    }
    public override bool OnOptionsItemSelected(IMenuItem item)
    {      
      Vacancies.DoMenu(this, item.ItemId);
      Finish();
      return true;
    }
    #endregion overrides
    protected override void OnResume()
    {
      if(listAdapter != null)
        listAdapter.NotifyDataSetChanged();
      base.OnResume();
      DoSearch();
    }
    // what are the similar jobs
    public void DoSearch()
    {
      // The whole where clause comes from Vacancies.strLinked, and distinct keeps each JobID only
      // once in the result.
      string sql = "select distinct job.JobID from job  where  "+Vacancies.strLinked+" order by job.date DESC ";
      results = Vici.CoolStorage.CSDatabase.RunQuery<datamap.QueryResult>( sql );
      // Swaps the adapter's items for the new rows and redraws the list; this relies on OnCreate
      // having built listAdapter first.
      listAdapter.items = results;
      listAdapter.NotifyDataSetChanged();
    }

    protected override void OnCreate (Bundle bundle)
    {
      // RequestWindowFeature must come before SetContentView, so on releases older than Honeycomb
      // the title bar is dropped before the layout is set.
      if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
        RequestWindowFeature( WindowFeatures.NoTitle);
      SetContentView (Resource.Layout.candidate_detail);
      Caption = "Similar Jobs";
      base.OnCreate (bundle);   
      Android.Views.ViewGroup layout = (Android.Views.ViewGroup)Window.PeekDecorView();
      string sql = "select distinct job.JobID from job  where  "+Vacancies.strLinked+" order by job.date DESC ";
      results = Vici.CoolStorage.CSDatabase.RunQuery<datamap.QueryResult>( sql );
      listAdapter = new JobListAdapter2( this,  results);
      ListView listView1 = FindViewById<ListView> (Resource.Id.listView1);
      if(Vacancies.bTableViews)
        listView1.DividerHeight = 0;
      if(Vacancies.bImages)
        layout.SetBackgroundDrawable(Vacancies.background);
      else
        layout.SetBackgroundColor(Vacancies.WindowColor);
      listView1.Adapter = listAdapter;
      listView1.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);    
      //pager button not needed here
      Button btPage =    FindViewById<Button> (Resource.Id.buttonPage);
      btPage.Visibility = ViewStates.Gone;
      //applied filters not needed either
      EditText edFilter = FindViewById<EditText> (Resource.Id.editTextfilter);
      edFilter.Visibility = ViewStates.Gone;
    }
    // view similar job details
    void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
    {
      // The tapped position maps straight to the adapter's job, and its ID and the bJob flag are
      // left in the shared Vacancies state before AgencyJobItem starts.
      datamap.Job job = listAdapter.GetItemAtPosition(e.Position);
      Vacancies.JobID=job.JobID;
      Vacancies.bJob=true;
      StartActivity (typeof (AgencyJobItem));
    }
	}
}
