/*
 * Shows one story, chosen by Vacancies.StoryID, as HTML in a WebView, with an optional button that
 * reports interest to the server. OnCreate takes the ID from the saved bundle when there is one,
 * reads the record, sets the caption, and then styles the window and web view from static
 * Vacancies settings. The ID is saved and restored under the key "StoryID" when the activity is
 * recreated. A message dialog also runs through three steps: showCustomDialog stores the text,
 * OnCreateDialog builds the dialog, and OnPrepareDialog puts the stored text into it each time it
 * is shown.
 */
namespace belreria
{
	using System;

	using Android.App;
	using Android.Content;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.OS;

	using datamap;
	using Newtonsoft.Json;
	using Android.Webkit;

	[Activity (Label = "")]
	public class JobItem : ActivityA
	{

		/*
		 * Constants for the dialogs that we can show.
		 */
		protected const int MESSAGE_DIALOG = 2;
		/*
		 * Stored message for displaying in a dialog box. This is
		 * assigned before showDialog is called.
		 */
		protected Dialog currentDialog;
		private string dialogMessage;

		private datamap.NewStory item = null;
		private WebView webItem;

		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutInt ("StoryID", Vacancies.StoryID);

			base.OnSaveInstanceState(outState);
		}

		protected override void OnResume()
		{
			base.OnResume();
		}

		protected override void OnRestoreInstanceState(Bundle savedState)
		{
			base.OnRestoreInstanceState(savedState);

			Vacancies.StoryID = savedState.GetInt ("StoryID");
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			// A window feature has to be requested before SetContentView adds content, so this
			// call comes first; the title is hidden only on versions below Honeycomb.
			if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Honeycomb)
			{
				this.RequestWindowFeature (WindowFeatures.NoTitle);
			}

			SetContentView(Resource.Layout.newsitemview);

			if (bundle != null)
			{
				Vacancies.StoryID = bundle.GetInt ("StoryID");
			}

			SetDB ();

			// When the bundle holds an ID, it has already replaced the static ID before this read.
			item = datamap.NewStory.ReadSafe (Vacancies.StoryID);

			if (Vacancies.nAgency == 3049)
			{
				Caption = "News";
			}
			else
			{
				Caption = item.Title;
			}

			base.OnCreate (bundle);

			string data = string.Empty;

			ViewGroup v = (ViewGroup)this.Window.DecorView;

			webItem = FindViewById<WebView> (Resource.Id.webView1);

			// The interest button is set up only for stories flagged Interested while the user is
			// signed in; otherwise it keeps the state the layout gives it.
			if (item.Interested == true && Vacancies.signedin == true)
			{
				View view = FindViewById<View> (Resource.Id.textViewX);
				view.SetBackgroundColor(Vacancies.TintColor);

				Button btnInterested = FindViewById<Button> (Resource.Id.btnInterested);

				helper.ButtonColor (btnInterested);

				Android.Util.DisplayMetrics metrics = Resources.DisplayMetrics;
				float dp = metrics.Density;

				btnInterested.Text = "Interested";

				btnInterested.Visibility = ViewStates.Visible;

				btnInterested.Click += delegate 
				{
					// The request sends nAgency, the GUID, the device ID and the story ID as query
					// values. An empty reply ends the handler without a message, and a nonzero
					// errorCode replaces the default toast text with the server's message.
					string url = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=interested&GUID=" + Vacancies.strGUID + "&DeviceMD5=" + Vacancies.DeviceId + "&ID=" + Vacancies.StoryID+ "&CATID=0";

					string json = Vacancies.GetWeb(url, null, false);

					if (String.IsNullOrEmpty(json)) return;

					string msg = "Your Interest has been noted.";

					deviceresult result = JsonConvert.DeserializeObject<deviceresult>(json);

					if (result.errorCode != 0)
					{
						msg = result.errorMessage;
					}

					Toast.MakeText(this, msg, ToastLength.Short).Show();
				};
			}

			if (Vacancies.bWebImages)
			{
				v.SetBackgroundDrawable (Vacancies.background);
			}
			else
			{
				v.SetBackgroundColor(Vacancies.WindowColor);
			}

			data = item.Body;

			webItem.Settings.JavaScriptEnabled = true;
			// The text color is written as six hex digits. For example, opaque red 0xFFFF0000
			// becomes "ffff0000", then "FFFF0000", and Substring(2) drops the alpha pair to leave
			// "FF0000".
			webItem.LoadDataWithBaseURL("file:///android_asset", "<html><body><font color='#" + Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" + data + "</font></body></html>", "text/html", "utf-8", string.Empty);

			if (Vacancies.bWebImages)
			{
				if (Android.OS.Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.IceCreamSandwichMr1)
				{
					webItem.SetBackgroundColor(Vacancies.WindowColor);
				}
				else
				{
					webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
				}
			}

			// After both checks, the web view is transparent only when web images are on and the
			// device is not running Android 4.0.3; in every other case it gets WindowColor.
			if (Vacancies.bWebImages && Android.OS.Build.VERSION.SdkInt != Android.OS.BuildVersionCodes.IceCreamSandwichMr1)
			{
				webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
			}
			else
			{
				webItem.SetBackgroundColor(Vacancies.WindowColor);
			}
		}

		public string getCustomString(int id) {
			return GetString(id);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus (menu);

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu (this, item.ItemId);

			// Every menu choice closes this screen once Vacancies.DoMenu has handled it.
			this.Finish ();
			return true;
		}

		protected override Dialog OnCreateDialog(int id)
		{
			if (id == JobItem.MESSAGE_DIALOG)
			{
				AlertDialog.Builder builder = new AlertDialog.Builder(this);
				// A non-empty placeholder gives the dialog a message area, which OnPrepareDialog
				// later fills with dialogMessage.
				builder.SetMessage ("                                 ");
				builder.SetPositiveButton(Resource.String.ok, delegate { return; });

				return builder.Create();
			} 
			else
			{
				return base.OnCreateDialog(id);
			}
		}

		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			if (id == JobItem.MESSAGE_DIALOG)
			{
				((AlertDialog)dialog).SetMessage(this.dialogMessage);
				currentDialog = dialog;
			} else
			{
				base.OnPrepareDialog(id, dialog, args);
			}
		}

		protected void showCustomDialog(string text) {

			dismissDialog();
			dialogMessage = text;
			this.ShowDialog(JobItem.MESSAGE_DIALOG);

		}

		protected void dismissDialog() {
			if (currentDialog != null && currentDialog.IsShowing == true) {
				currentDialog.Dismiss();

			}
		}
	}
}
