/*
 * Two list screens share one pattern: each fills a QueryResult array of job IDs, hands it to a
 * JobListAdapter2, and on a tap stores the chosen job in the static Vacancies fields before
 * starting AgencyJobItem. The search screen first lists all of the agency's qualifying jobs. It
 * then turns the typed text into a SQL LIKE condition and reruns the query, loosening the
 * condition twice when nothing matches. The applications screen reads its job IDs from App.json
 * under Vacancies.strPath instead of the database, and while the user is signed out it shows a
 * managed alert dialog that can open the Social activity. Both screens take colours, background
 * and divider style from Vacancies.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using datamap;
using Android.Graphics;
using Newtonsoft.Json;

namespace belreria
{
	[Android.App.Activity (Label = "Search")]     
	public class search : ActivityA
	{
		/// <summary>
		/// Created in OnCreate; DoSearch and listView_ItemClick use it without a null check.
		/// </summary>
		JobListAdapter2 listAdapter;
		/// <summary>
		/// Job IDs currently listed; each query replaces the whole array rather than filtering it.
		/// </summary>
		QueryResult[] results;
		public search()
		{
		}

		/// <summary>
		/// Escapes a search term in two ways. Single quotes are doubled so the term stays inside
		/// its SQL string literal. Braces are doubled because the finished condition is later
		/// embedded in a string.Format pattern, where a lone { or } would be read as a placeholder.
		/// For example, it's{x} becomes it''s{{x}}, which string.Format turns back into it''s{x}.
		/// </summary>
		string quote(string str)
		{
			return str.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Turns free text into a SQL condition over job title and body, joined by a space so that
		/// a term can match in either. The text is split into alternatives at " or " and each
		/// alternative into terms at " and "; terms within an alternative are ANDed and the
		/// alternatives are ORed. Replace is case-sensitive, so only lower-case words with a space
		/// on each side count. Example: "java and sql or python" becomes "java&amp;sql?python",
		/// giving (… like '%java%' and … like '%sql%') or (… like '%python%').
		/// </summary>
		string makesearch(string strSearch)
		{
			// & and ? serve as internal markers, so a term that itself contains either character
			// is also split at that character.
			strSearch = strSearch.Replace( " and ", "&");
			strSearch = strSearch.Replace( " or ", "?");
            string[] strs = strSearch.Split('?');
			
			// strQuery holds the separator placed before the next group: empty for the first group
			// and " or " after it. strJoin collects the result.
			string strQuery = string.Empty;
			string strJoin = string.Empty;
            for (int i = 0; i < strs.Length; i++)
            {
				string strWhere = strs[i].Trim();
				// Both branches wrap their group in parentheses, so the ANDs inside a group bind
				// before the ORs between groups.
				if (strWhere.IndexOf('&') != -1 )
				{
					string[] andstrs = strWhere.Split('&');
					string strand = "(job.title  || ' ' || job.body like ";
					string strjoiner = string.Empty;
					for (int j=0; j < andstrs.Length ;j++)
					{
						string strsearch = "'%" + quote(andstrs[j].Trim()) + "%'";
						strand += strjoiner + strsearch;
						// Every term after the first repeats the title-and-body concatenation,
						// because each LIKE tests one expression against one pattern.
						strjoiner = " and job.title || ' ' || job.body like";
					}
					strand += ")";
					
					strJoin += strQuery + strand;
					strQuery = " or ";
                    
				}
				else
				{
					// An empty or blank group yields the pattern '%%', which requires no word in
					// the text.
					string strand = strQuery +  "(job.title || ' ' || job.body like '%" +  quote(strWhere) + "%')";
					strQuery = " or ";
					strJoin += strand;
				}
						
				
			} 
			return strJoin;
		} 
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
       
        /// <summary>
        /// Hands the chosen item to Vacancies.DoMenu with 1 as its last argument, then closes this
        /// screen whatever the item did.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId, 1);	  
            Finish();
            return true;
        }

        /// <summary>
        /// Redraws the rows from the current items when the screen returns to the foreground.
        /// </summary>
        protected override void OnResume()
        {
            if (listAdapter != null)
            { 
                listAdapter.NotifyDataSetChanged();
			}
			base.OnResume();
		}
		
		/// <summary>
		/// Pressing Enter runs the search from the text box. The soft keyboard is hidden first, and
		/// returning true stops the key from being dispatched any further.
		/// </summary>
		public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Enter)
            {
                var inputManager = this.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                if (inputManager != null)
                    inputManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);
                DoSearch();
                return true;
            }
            else
                return base.DispatchKeyEvent(e);
        }
       

		
		/// <summary>
		/// new hides any DoSearch inherited from ActivityA, so a call made through an ActivityA
		/// reference does not reach this version.
		/// </summary>
		public new void DoSearch()
		{
			EditText ed = FindViewById<EditText>(Resource.Id.searcheditText);
			ed.SetTextColor(Vacancies.TextColor);
			
			string strSearch = ed.Text;
            string strWhere = makesearch(strSearch);
           
            // Selects the agency's jobs whose visible category and visible attribute links match
            // the text condition. The inner query yields distinct (job, attribute) pairs. Grouping
            // by job and requiring count(attributeId) to equal Vacancies.ats, which string.Format
            // fills into {0}, keeps only jobs that match exactly that many distinct attributes.
            // Rows sort by job.Viewed, then newest date first. Salary() is spliced between "and"
            // and "jobid in", so its text must keep that condition well formed.
            string strthisQuery = string.Format("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString() + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join jobcat  on jobcat.catid = catjobs.catid inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join job on job.JobID = catjobs.jobid WHERE attribute.AgencyID =" + Vacancies.nAgency.ToString() + " and AttributeItem.Visible = 1 and jobcat.Visible = 1  and (" + strWhere + "))  group by jobid  having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats);
            results = Vici.CoolStorage.CSDatabase.RunQuery<QueryResult>(strthisQuery);

            // Each fallback runs only when the query before it returned no rows. For "java sql",
            // the first pass sought the whole phrase '%java sql%'. This pass turns spaces into "
            // and ", so both words must appear somewhere in the title or body.
            if (results.Length == 0)
            {
              
				strWhere = makesearch(strSearch.Replace(" "," and "));
				strthisQuery = string.Format("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString() + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join jobcat  on jobcat.catid = catjobs.catid inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join job on job.JobID = catjobs.jobid WHERE attribute.AgencyID =" + Vacancies.nAgency.ToString() + " and AttributeItem.Visible = 1 and jobcat.Visible = 1  and (" + strWhere  + "))  group by jobid  having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats);
				results = Vici.CoolStorage.CSDatabase.RunQuery<QueryResult>(strthisQuery);
				if (results.Length == 0)
				{
					// Last pass: spaces become " or ", so for "java sql" either java or sql is
					// enough.
					strWhere = makesearch(strSearch.Replace(" "," or "));
					strthisQuery = string.Format("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString() + " and " + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join jobcat  on jobcat.catid = catjobs.catid inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join job on job.JobID = catjobs.jobid WHERE attribute.AgencyID =" + Vacancies.nAgency.ToString() + " and AttributeItem.Visible = 1 and jobcat.Visible = 1  and (" + strWhere  + "))  group by jobid  having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats);
					results = Vici.CoolStorage.CSDatabase.RunQuery<QueryResult>(strthisQuery);
				}
			}
            
		    // Swapping the array alone does not redraw the list; NotifyDataSetChanged makes the
		    // list rebind its rows.
		    listAdapter.items = results;
            listAdapter.NotifyDataSetChanged();
		}

        
        protected override void OnCreate(Bundle bundle)
        {
            // Android requires RequestWindowFeature to come before SetContentView. Before
            // Honeycomb, the title bar is removed here.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.search);
            Caption = "Search";
            base.OnCreate(bundle);
  
            // The window's top-level view, which carries the screen background set below.
            ViewGroup view = (ViewGroup)Window.PeekDecorView();
 
                // The opening list uses the same attribute-count query as DoSearch, but without a
                // text condition and with an added job-type test: every bit set in job.jobtype
                // must also be set in agency.JobtypeSetting. With a setting of 5 (binary 101), a
                // job type of 4 passes because 4 & 5 = 4, while a type of 2 fails because 2 & 5 =
                // 0.
                string strthisQuery = string.Format("select JobID from job,agency where agency.agencyid =" + Vacancies.nAgency.ToString() + " and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype) and" + Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join jobcat  on jobcat.catid = catjobs.catid inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join job on job.JobID = catjobs.jobid WHERE attribute.AgencyID =" + Vacancies.nAgency.ToString() + " and AttributeItem.Visible = 1 and jobcat.Visible = 1)  group by jobid  having count(attributeId)={0}) order by job.Viewed,job.date DESC", Vacancies.ats);
                results = Vici.CoolStorage.CSDatabase.RunQuery<QueryResult>(strthisQuery);     

            listAdapter = new JobListAdapter2(this, results);
            ListView listView = FindViewById<ListView>(Resource.Id.searchlistView1);
            
            // With table views, the dividers between rows are removed.
            if (Vacancies.bTableViews)
            {
                listView.DividerHeight = 0;
            }
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }
				
            listView.Adapter = listAdapter;
		  
            listView.ItemClick += listView_ItemClick; 
			
            
            Button but = FindViewById<Button>(Resource.Id.searchbutton);
            but.Text = "Search";
            but.Visibility = ViewStates.Visible;

            helper.ButtonColor(but);
            EditText ed = FindViewById<EditText>(Resource.Id.searcheditText);
            ed.SetTextColor(Vacancies.TextColor);
            // On devices that IsPhone rejects, the search box gets twice the width given in its
            // layout and keeps its height.
            if (!Vacancies.IsPhone(this.BaseContext))
            {
                Android.Widget.LinearLayout.LayoutParams rel = new Android.Widget.LinearLayout.LayoutParams(ed.LayoutParameters.Width * 2, ed.LayoutParameters.Height);
                ed.LayoutParameters = rel;
            }
            // The button and the Enter key both lead to DoSearch.
            but.Click += delegate { DoSearch(); };
            
        }
       
        /// <summary>
        /// GetItemAtPosition turns the row position into a Job. The selection then travels through
        /// the static Vacancies fields rather than intent extras.
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Job data = listAdapter.GetItemAtPosition(e.Position);
            Vacancies.JobID = data.JobID;
            Vacancies.bJob = true;
            StartActivity(typeof( AgencyJobItem ));
        }
    }
    [Android.App.Activity(Label = "Job Applications")]     
    public class jobapps : ActivityA
    {
        /// <summary>
        /// Set each time MESSAGE_DIALOG is prepared, so dismissDialog can close whichever instance
        /// is showing.
        /// </summary>
        protected Dialog currentDialog;
        /// <summary>
        /// Text for the next MESSAGE_DIALOG. OnPrepareDialog reads it, so it must be set before
        /// ShowDialog.
        /// </summary>
        private string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        JobListAdapter2 listAdapter;
        QueryResult[] results;

        public jobapps()
        {
        }

        /// <summary>
        /// Builds the message dialog once for the managed-dialog mechanism; OnPrepareDialog fills
        /// in its text later. Cancel only closes the dialog. Ok opens the Social screen in a new
        /// task, reusing an instance already on top, and does so only if the user is still signed
        /// out at that moment.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case MESSAGE_DIALOG:
		            {
		                AlertDialog.Builder messageBuilder = new AlertDialog.Builder(this );
		                // A non-empty placeholder, so the built dialog has a message area that
		                // OnPrepareDialog can fill.
		                messageBuilder.SetMessage( "                                 ");
		                messageBuilder.SetNegativeButton(
		                    "Cancel",
		                    ( a,  b) => { return ; });
		                messageBuilder.SetPositiveButton(
		                    "Ok",
		                    ( a,  b) => {
		                        if (!Vacancies.signedin)
		                        {
                               	    Intent i = new Intent(this, typeof(Social));
                                    i.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
                                    StartActivity(i);
		                        }
		                    });

		                return messageBuilder.Create();
		            }
            }
            return base.OnCreateDialog(id);
        }

        protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
        {
            switch (id)
            {
                case MESSAGE_DIALOG:
                    ((AlertDialog)dialog).SetMessage(dialogMessage);
                    currentDialog = dialog;
                    break;
                default:
                    base.OnPrepareDialog(id, dialog, args);
                    break;
            }
        }

        /// <summary>
        /// Closes any dialog still showing, stores the text, then shows the dialog. The order
        /// matters because OnPrepareDialog reads dialogMessage during ShowDialog.
        /// </summary>
        protected void showCustomDialog(string text)
        {
            dismissDialog();

            dialogMessage = text;
            ShowDialog(MESSAGE_DIALOG);
        }

        protected void dismissDialog()
        {
            if (currentDialog != null && currentDialog.IsShowing)
            {
                currentDialog.Dismiss();
            }
        }

  		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Same menu handling as the search screen, with 4 as the last argument.
            Vacancies.DoMenu(this, item.ItemId, 4);	  
            Finish();
            return true;
        }
        

        /// <summary>
        /// Reads the user's applications from App.json. When the file is missing or empty, results and
        /// Vacancies.status stay as they were, so results can be null. A null data list gives an empty
        /// array.
        /// </summary>
        protected void setup()
        {
            string strPathJSON = System.IO.Path.Combine(Vacancies.strPath, "App.json");
            string strJSON = string.Empty;
            if (System.IO.File.Exists(strPathJSON))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(strPathJSON);
                strJSON = sr.ReadToEnd();
                sr.Close();
            }

            if (!string.IsNullOrEmpty(strJSON))
            {
                statusresult result = JsonConvert.DeserializeObject<statusresult>(strJSON);
                // Kept in Vacancies.status so that a tapped row can look up its application and
                // statuses.
                Vacancies.status = result;

                // The array is sized from data and filled in list order. Only each entry's JOBID
                // is copied, into QueryResult.JobID, so the adapter can treat applications like
                // query results.
                results = new QueryResult[result.data != null ? result.data.Count : 0];
                int i = 0;
                if (result.data != null && result.data.Count > 0)
                {
                    foreach (retap stat in result.data)
                    {
                        results[i] = new QueryResult();
                        results[i++].JobID = stat.JOBID;
                    }
                }
            }
        }
        
        protected override void OnResume()
        {
            base.OnResume();

            // The login prompt shows on each resume while signed out. The list reloads only while
            // results is still null, for example after signing in when there was no file at first.
            if (!Vacancies.signedin)
            {
                showCustomDialog("Please login to see your applications");
            }
            else if ( results == null )
            {
                setup();
                listAdapter.items = results;
                listAdapter.NotifyDataSetChanged();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.jobapps);
            Caption = "Job Applications";
            base.OnCreate(bundle);

            // The adapter receives whatever setup left in results, which may be null; OnResume
            // reloads later in that case.
            setup();
			
            listAdapter = new JobListAdapter2(this, results);
            ListView listView = FindViewById<ListView>(Resource.Id.joblistView1);


			if (Vacancies.bTableViews)
			{
                listView.DividerHeight = 0;
			}
			
            // The background goes on the list's parent view.
            if (Vacancies.bImages)
            {
                ((View)listView.Parent).SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                ((View)listView.Parent).SetBackgroundColor(Vacancies.WindowColor);
            }

            listView.Adapter = listAdapter;
            listView.ItemClick += listView_ItemClick;

            listAdapter.items = results;
            listAdapter.NotifyDataSetChanged();

        }
        /// <summary>
        /// Copies the tapped job's ID and Reference into Vacancies and resets both cancel flags, so
        /// nothing carries over from an earlier tap. If the job is among the stored applications,
        /// cancancel is set and AppID is recorded; a status entry equal to 8 then clears cancancel
        /// and sets cancelled instead. AgencyJobItem starts in every case.
        /// </summary>
        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Job job = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.JobID = job.JobID;
			 Vacancies.strJobRef = job.Reference;
			Vacancies.cancancel = false;
			Vacancies.cancelled = false;
			
			if ( (Vacancies.status != null))
            {
				
				// Only the first application with this job ID is used.
				retap dat = Vacancies.status.data.Where(p=>p.JOBID == job.JobID).FirstOrDefault();
				if (dat != null)
				{
                	Vacancies.cancancel = true;
                	Vacancies.AppID = dat.APPLICATIONID.ToString();
                	stats stat = dat.statuses.Where(k=>k.status == 8).FirstOrDefault();
                	if (stat != null)
                	{
                    	Vacancies.cancancel = false;
                    	Vacancies.cancelled = true;
                	}
				}
            }
            StartActivity(typeof(AgencyJobItem));
        }
    }
}
