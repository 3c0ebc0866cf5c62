/*
 * Lists the visible industries in title order, each with the number of matching job entries and
 * how many of those are new. Tapping a row stores its IndustryID in Vacancies.IndustryID, sets
 * Vacancies.Bad and opens joblist. The counts come from one SQL query per industry, filtered by
 * the current agency, that agency's job type setting, the Vacancies.Salary() text and an attribute
 * match against Vacancies.ats. Industries with a zero count get no row. For one agency, each row
 * is an image loaded from the app's assets instead of text. The list is built in OnCreate and
 * rebuilt in OnResume after the activity has been stopped.
 */
using System;
using System.Linq;
using System.IO;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Vici.CoolStorage;
using datamap;
using MonoDroid.Dialog;
namespace belreria
{
	[Activity(Label = "")]
	public class IndustrySelection:DialogActivity
	{
		/// <summary>
		/// True from OnCreate until OnStop. OnResume rebuilds only when it is false, so the resume
		/// that directly follows OnCreate does not run the queries a second time.
		/// </summary>
		private bool inited = false;		
		private void GetRoot ()
		{			
			// On a rebuild, each section of the old root is emptied back to front, so every
			// RemoveAt takes the current last element.
			if (Root != null) {
				foreach (Section section in Root.Sections) {
						for (int i = section.Elements.Count - 1; i >= 0; i--) {
						section.Elements.RemoveAt (i);
					}
				}
			}			
			// The root title depends on the agency number, and any agency not matched below keeps
			// "Sectors".
			string strTitle = "Sectors"; 
			if (Vacancies.nAgency == 3086)
				strTitle = "School Phase";
			if (Vacancies.nAgency == 3008)
				strTitle = "Specialism";
			if (Vacancies.nAgency == 3101)
				strTitle = "Division";
 
  
			if (Vacancies.nAgency == 3095)
				strTitle = "Work Place";
			
			RootElement root = new RootElement (strTitle);		
			Section sc;
			sc = new Section (string.Empty) {
				Hidden=true
			};
			
		
			// Only Industry rows with Visible = 1 are listed, sorted by Title.
			Industry[] industries = Industry.All().Where ("Visible = 1").OrderedBy("Title").ToArray();
			for (int i = 0; i < industries.Length; i++) {
				Industry anIndustry=industries[i];
				SelectionElement el=null;
				ImageElement ie=null;
				System.Action click = new System.Action (() => {
					Vacancies.IndustryID = el.IndustryID;					
					Vacancies.Bad=true;					
					var intent = new Intent (this, typeof(joblist));					
					StartActivity (intent);						
				});
				
				string strAgency = Vacancies.nAgency.ToString ();

			

                // string.Format fills {0} with the industry's ID and {1} with Vacancies.ats. The
                // subquery keeps a job only when the number of distinct attributes it matches
                // equals Vacancies.ats, and the outer query returns one count per viewed value.
                // Salary() is spliced between "and" and "jobid in", so its text must be empty or
                // end in a joining keyword for the SQL to parse.
                string q="select job.viewed as view,Count(jobid) as total from job,agency where agency.agencyid ="+strAgency+"  and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype) and " + Vacancies.Salary()+" jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join JobCat on jobcat.CatID = catjobs.catId  WHERE attribute.AgencyID ="+strAgency+" and jobcat.industryid = {0} and AttributeItem.Visible = 1  ) group by jobid having count(attributeId)={1}) group by viewed";
					
				doubleResult[] Jobs =CSDatabase.RunQuery<doubleResult>(string.Format(q,industries[i].IndustryID,Vacancies.ats));
				
				// Rows with viewed 0, 1 or 2 all add to the total, but only viewed 1 adds to the
				// new count. For example, rows (view 0, total 3) and (view 1, total 2) give 5
				// entries, 2 new. Any other viewed value is ignored.
				int myTotal = 0;
				int newTotal = 0;
				for(int r=0;r<Jobs.Length;r++){
					switch(Jobs[r].view){
					case 0:
							myTotal = myTotal+Jobs[r].total;
					break;
					case 1:
							myTotal = myTotal + Jobs[r].total;
						newTotal = newTotal+Jobs[r].total;
					break;
					case 2:
							myTotal = myTotal + Jobs[r].total;
					break;
					}
				}				
				string strJobs;				
				
				if (myTotal != 0) {//ONLY SHOW IF THERE ARE VACANCIES
					
					// For example, totals of 1 and 0 give "1 entry 0 new entries".
					strJobs = myTotal.ToString () + (myTotal == 1 ? " entry " : " entries ") + newTotal.ToString () + (newTotal == 1 ? " new entry" : " new entries");
					if(Vacancies.nAgency == 3101){
						// For this agency the row is an image. The title is lower-cased with
						// spaces removed, so "Front Office" becomes "frontoffice.png", and the
						// asset opened is "3101frontoffice.png".
						strJobs = anIndustry.Title.Trim().Replace(" ",string.Empty).ToLower()+".png";
						
					
						if(Vacancies.options==null){
							// The shared Options object is created once and reused on later rows.
							// An InSampleSize of 1 decodes the bitmap at full size.
							Vacancies.options = new BitmapFactory.Options();
						}
						Vacancies.options.InSampleSize=1;
						
						System.IO.Stream InputStream=this.Assets.Open("3101"+strJobs);
						Bitmap bitmap=BitmapFactory.DecodeStream(InputStream, null, Vacancies.options);
						InputStream.Close();
						
						
						ie = new ImageElement(bitmap);
						ie.IndustryID=anIndustry.IndustryID;
						// The handler reads IndustryID back from the ImageElement created in this
						// loop pass, which the closure captures per iteration.
						System.Action action = new System.Action (() => {
							Vacancies.IndustryID = ie.IndustryID;					
							Vacancies.Bad=true;					
							var intent = new Intent (this, typeof(joblist));					
							StartActivity (intent);						
						});
						ie.Click=action;
						sc.Add(ie);
					}else{
						el = new SelectionElement(anIndustry.Title, strJobs, click,anIndustry.IndustryID);
						
						sc.Add (el);
					}
				}
			}
			root.Add (sc);
			// Assigning Root replaces the displayed tree. When this runs from OnResume, ReloadData
			// follows it.
			Root=root;
			
			
		}
		protected override void OnCreate (Bundle bundle)
		{			
			GetRoot();
			base.OnCreate (bundle);
			// Set after the first build, so the OnResume that immediately follows does not repeat
			// the queries.
			inited = true;
		}
		protected override void OnStop ()
		{
			base.OnStop ();
			// Clearing the flag makes the next OnResume run the queries again and show fresh
			// counts.
			inited = false;
		}
		protected override void OnResume ()
		{
			
			base.OnResume ();
			if (!inited) {
				GetRoot();
				ReloadData();
			}
		}
		
	}
	
}
