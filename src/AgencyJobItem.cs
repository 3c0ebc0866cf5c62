/*
 * Shows one vacancy as HTML in a WebView and turns the page's link taps into actions. OnCreate
 * reads the job, marks it seen, works out the Similar filter and builds strText; Reload renders it
 * through Vacancies.JobLayout, which reads the static cancancel and cancelled flags, so those are
 * set before each Reload. JobViewClient passes each tapped URL to Link, which applies, cancels,
 * calls, shares or opens similar jobs. Messages go through showCustomDialog and Android's managed
 * dialogs: OnCreateDialog builds one dialog per id, and OnPrepareDialog puts the current
 * dialogMessage into it every time it shows.
 */
namespace belreria
{
	using System;
	using System.Linq;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Webkit;
	using Android.Widget;
	using Newtonsoft.Json;
	using Vici.CoolStorage;
	using datamap;

	/// <summary>
	/// One vacancy (Vacancies.JobID) in a web page made by Vacancies.JobLayout, whose links apply, cancel the
	/// application Vacancies.AppID, call the agency, refer, e-mail or tweet the vacancy and list similar ones.
	/// The star keeps it among the favourites (Viewed 0).
	/// </summary>
	[Activity(Label = "Job")]
	public class AgencyJobItem : ActivityA
	{
		/// <summary>
		/// The dialog last prepared, so showCustomDialog can dismiss it before showing another.
		/// </summary>
		protected Dialog currentDialog;
		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		Job job;
		string strText;
		/// <summary>
		/// Holds the number the callme link looked up, which the Yes button of dialog 3 dials.
		/// </summary>
		string strPhone;
		string strLinked = string.Empty;
		WebView webItem;
		ImageButton fav;

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.agencyjobitem);
			Caption = "Job";
			base.OnCreate(bundle);
			// The job lists set bJob: the page then offers to apply; jobapps sets the application's state instead.
			if (Vacancies.bJob)
			{
				Vacancies.cancancel = false;
				Vacancies.cancelled = false;
				Vacancies.bJob = false;
			}
			job = Vacancies.currentJob = Job.ReadSafe(Vacancies.JobID);
			Vacancies.strJobRef = job.Reference;
			// A job at Viewed 1 turns into 2 once, and reduceforjob is given its ID; a favourite
			// (0) or an already seen job (2) is left alone.
			if (job.Viewed == 1)
			{
				job.Viewed = 2;
				job.Save();
				Vacancies.reduceforjob(job.JobID);
			}
			// Similar lists the other jobs of this job's categories; without any there is no link to it.
			const string linked = "job.JobID <> {0} and job.JobID in (select JobID from CatJobs where CatID in (select CatID from CatJobs where JobID = {0}))";
			// The existence check passes the ID as a parameter, while strLinked has the ID written
			// in for Similar, so job 42 gives "job.JobID <> 42 and ..."; with no match strLinked
			// stays empty.
			if (CSDatabase.RunQuery<QueryResult>("select JobID from job where " + string.Format(linked, "@job"), "@job", job.JobID).Length != 0)
				strLinked = string.Format(linked, job.JobID);
			// The heading holds the title, the location and, only when bSalary, the salary, ahead
			// of the job's own HTML body.
			strText = "<p><b>" + job.Title + "</b><br/>" + job.Location + (Vacancies.bSalary ? "<br/>" + JobListAdapter2.getsalary(job) : string.Empty) + "</p>" + job.Body;
			webItem = FindViewById<WebView>(Resource.Id.webView1);
			webItem.SetWebViewClient(new JobViewClient());
			webItem.Settings.JavaScriptEnabled = true;
			if (Vacancies.bWebImages)
				Window.DecorView.SetBackgroundDrawable(Vacancies.background);
			// Transparent when the window carries the background image, so that image shows
			// through the page.
			webItem.SetBackgroundColor(Vacancies.bWebImages ? Android.Graphics.Color.Transparent : Vacancies.WindowColor);
			fav = FindViewById<ImageButton>(Resource.Id.btnFav);
			fav.Click += delegate
			{
				// The star switches between favourite (0) and seen (2), so a favourite taken off
				// becomes 2, never 1 again.
				job.Viewed = job.Viewed == 0 ? 2 : 0;
				job.Save();
				Star();
			};
			Star();
			Reload();
		}

		void Star()
		{
			fav.SetImageResource(job.Viewed == 0 ? Resource.Drawable.favorited3 : Resource.Drawable.star_off);
		}

		/// <summary>An agency with bForceApply always offers to apply, whatever became of an application.</summary>
		void Reload()
		{
			if (Vacancies.bForceApply)
			{
				Vacancies.cancancel = false;
				Vacancies.cancelled = false;
			}
			webItem.LoadDataWithBaseURL("file:///android_asset", Vacancies.JobLayout(strText, strLinked), "text/html", "utf-8", string.Empty);
		}

		/// <summary>Back from CVList's application: its answer shows, and an application received can be cancelled.</summary>
		protected override void OnResume()
		{
			base.OnResume();
			if (!Vacancies.bApplied)
				return;
			Vacancies.bApplied = false;
			// dat stays null when the application failed or the status has no entry for this job;
			// then only the message shows and the page is not reloaded.
			retap dat = Vacancies.Success ? Vacancies.status.data.FirstOrDefault(p => p.JOBID == job.JobID) : null;
			if (dat != null)
			{
				Vacancies.cancancel = true;
				Vacancies.AppID = dat.APPLICATIONID.ToString();
				Reload();
			}
			showCustomDialog(Vacancies.strMessage);
		}

		string Details()
		{
			return job.Title + ", " + job.Location + " (" + job.Reference + "): " + Vacancies.strApp + Vacancies.nAgency.ToString();
		}

		void Send(string title)
		{
			Intent send = new Intent(Intent.ActionSend);
			send.SetType("text/plain");
			send.PutExtra(Intent.ExtraSubject, job.Title);
			send.PutExtra(Intent.ExtraText, Details());
			StartActivity(Intent.CreateChooser(send, title));
		}

		void Link(string url)
		{
			// A link with the page's own prefix leaves only the action name; any other URL reaches
			// default and opens in a viewer.
			switch (url.Replace("http://www.jobsapp.example/#", string.Empty))
			{
			case "apply":
				// Dialog 9's OK button sends a signed-out user to Social.
				if (!Vacancies.signedin)
					showCustomDialog("Please Login to apply for this job.", 9);
				else
					StartActivity(typeof(CVList));
				break;
			case "cancel":
				string json = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=canceljob&GUID=" + Vacancies.strGUID + "&ID=" + Vacancies.AppID);
				string msg = "Communication Error, Please try again.";
				if (!string.IsNullOrEmpty(json))
				{
					statusresult1 result = JsonConvert.DeserializeObject<statusresult1>(json);
					msg = result.errorMessage;
					if (result.errorCode == 0)
					{
						Vacancies.cancancel = false;
						Vacancies.cancelled = true;
						Reload();
						// The sync brings the application's new status into App.json for jobapps.
						helper.updatedata(this);
					}
				}
				showCustomDialog(msg);
				break;
			case "callme":
				// The telephone of the agency's first office.
				strPhone = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency).Offices[0].Telephone;
				// On a device that is not a phone the number is only shown; otherwise dialog 3
				// offers to call it.
				if (!Vacancies.IsPhone(this))
					showCustomDialog("Please Ring " + strPhone);
				else
					showCustomDialog("Call " + strPhone, 3);
				break;
			case "refer":
				Send("Refer a Friend");
				break;
			case "email":
				Send("Send Email");
				break;
			case "tweet":
				StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(Details()))));
				break;
			case "similar":
				// The similar jobs take this page's place, so that only one page holds the statics of a vacancy.
				Vacancies.strLinked = strLinked;
				StartActivity(typeof(Similar));
				Finish();
				break;
			default:
				StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
				break;
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The chosen menu screen opens and this page closes.
			Vacancies.DoMenu(this, item.ItemId, -1);
			Finish();
			return true;
		}

		protected override Dialog OnCreateDialog(int id)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			// A message is set when the dialog is built so that the text OnPrepareDialog sets
			// later has a place to show.
			builder.SetMessage("                                 ");
			switch (id)
			{
			case 3:
				builder.SetPositiveButton(Resource.String.YesPlease, (a, b) => {
					Intent intent = new Intent(Intent.ActionCall);
					intent.SetData(Android.Net.Uri.Parse("tel:" + strPhone));
					StartActivity(intent);
				});
				builder.SetNegativeButton(Resource.String.NoThanks, (a, b) => {
				});
				break;
			case 9:
				builder.SetPositiveButton(Resource.String.Ok, (a, b) => {
					Intent intent = new Intent(this, typeof(Social));
					intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
					StartActivity(intent);
				});
				break;
			default:
				builder.SetPositiveButton(Resource.String.Ok, (a, b) => {
				});
				break;
			}
			return builder.Create();
		}

		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			((AlertDialog)dialog).SetMessage(dialogMessage);
			currentDialog = dialog;
		}

		protected void showCustomDialog(string text, int id = MESSAGE_DIALOG)
		{
			if (currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss();
			// Must be set before ShowDialog, because OnPrepareDialog reads it.
			dialogMessage = text;
			ShowDialog(id);
		}

		public class JobViewClient : WebViewClient
		{
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				((AgencyJobItem)view.Context).Link(url);
				return true;
			}
		}
	}
}
