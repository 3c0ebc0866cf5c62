/*
 * Shows one Contact record, read from the database by Vacancies.ContactID, as coloured HTML inside
 * a WebView, with the record's title as the caption. The nested WebViewClientEx handles link taps
 * itself. Map links and other URLs open in outside apps, mailto links open an email chooser, and
 * one referral anchor opens RefCandidate or shows a registration dialog. Opening the screen also
 * decrements and saves the Jobs count of Vacancies.currentCat.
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
	using Android.Webkit;
	using Vici.CoolStorage;

	[Activity(Label="")]
	public class ContactItem : ActivityA
	{
		/// <summary>
		/// Set in OnPrepareDialog so that showCustomDialog can dismiss an earlier message dialog
		/// before showing a new one.
		/// </summary>
		protected Dialog currentDialog;
		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		/// <summary>
		/// Loaded in OnCreate; WebViewClientEx reads its Title as the email subject.
		/// </summary>
		datamap.Contact item;
		string strText=string.Empty;
		private WebView webItem;
		private WebViewClient wb;
		public ContactItem()
		{
		}
		/// <summary>
		/// Back first steps through the WebView's own history and only leaves the screen when there
		/// is nothing to go back to.
		/// </summary>
		public override bool OnKeyDown (Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back && webItem.CanGoBack())
			{
				webItem.GoBack();
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}
		/// <summary>
		/// The colour is built from ARGB hex with the alpha pair removed. For example, opaque
		/// 0xFF336699 gives "ff336699", then "FF336699", then "336699".
		/// </summary>
		private void Reload()
		{
			webItem.LoadDataWithBaseURL("file:///android_asset",
            "<html><body><font color='#" + Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" +strText + "</font></body></html>",
            "text/html", "utf-8", string.Empty);
		}
		/// <summary>
		/// NoTitle must be requested before SetContentView, and the layout must be set before
		/// base.OnCreate so that SetTitle finds its views.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			if(Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {	
				RequestWindowFeature(WindowFeatures.NoTitle);
			}			
			base.SetContentView(Resource.Layout.Contact);
			
			if (bundle!=null)
				Vacancies.ContactID = bundle.GetInt("ContactID");

			// The database must be configured before ReadSafe looks up the contact.
			SetDB();
			item = CSObject<datamap.Contact, int>.ReadSafe(Vacancies.ContactID);
			// A title without an underscore becomes the caption; any title containing "_" shows
			// "Help" instead.
			if (item.Title.IndexOf("_")==-1)
				Caption = item.Title;
			else
				Caption = "Help";
			base.OnCreate(bundle);
			ViewGroup v = (ViewGroup)Window.DecorView;
			webItem = FindViewById<WebView>(Resource.Id.webView1);
			wb=  new WebViewClientEx ();
			
			webItem.SetWebViewClient(wb);
			
			if (Vacancies.bWebImages)
				v.SetBackgroundDrawable(Vacancies.background);
			else
				v.SetBackgroundColor(Vacancies.WindowColor);
		strText = item.Body;
			webItem.Settings.JavaScriptEnabled = true;
			webItem.LoadDataWithBaseURL("file:///android_asset",
			                             "<html><body><font color='#" + Vacancies.TextColor.ToArgb().ToString("x").ToUpper().Substring(2) + "'>" +strText + "</font></body></html>",
				"text/html", "utf-8", string.Empty);
			if (Vacancies.bWebImages)
			{
				if (Android.OS.Build.VERSION.SdkInt == BuildVersionCodes.IceCreamSandwich)
					webItem.SetBackgroundColor(Vacancies.WindowColor);
				else
					webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
			}
			// Net result: the WebView is transparent when bWebImages is set on any version other
			// than Ice Cream Sandwich, and otherwise uses WindowColor.
			if (Vacancies.bWebImages && Android.OS.Build.VERSION.SdkInt != BuildVersionCodes.IceCreamSandwich)
				webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
			else
				webItem.SetBackgroundColor(Vacancies.WindowColor);
			
		// Runs on every OnCreate, including recreation, so each pass lowers the category's Jobs
		// count by one and saves it.
		if (Vacancies.currentCat!=null)
		{
			Vacancies.currentCat.Jobs -= 1;
			Vacancies.currentCat.Save();
		}
		}
		public string getCustomString(int id)
		{
			return base.GetString(id);
		}
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
	        return true;
		}
		protected override void OnResume()
		{
			base.OnResume();
		}
        public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId,-1);
			Finish();
			return true;
		}
		/// <summary>
		/// Dialog 2 is created with placeholder text that OnPrepareDialog replaces; dialog 4
		/// prompts for registration, and its Close button opens Social.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id) {
			case MESSAGE_DIALOG:
				Android.App.AlertDialog.Builder okbuilder = new Android.App.AlertDialog.Builder(this);  
				okbuilder.SetMessage("                                 ");
				okbuilder.SetPositiveButton(Resource.String.ok,(a,b) =>{
					return;
					});
				
				return okbuilder.Create();
			case 4:
				AlertDialog.Builder construct = new AlertDialog.Builder (this);
				construct.SetMessage("Please register or login to refer a Colleague.");
				construct.SetNegativeButton("Close", (a,b) => {
					
					Intent intent = new Intent (this, typeof(Social));
					StartActivity (intent);
				});
				return construct.Create();
			}
			return base.OnCreateDialog(id);
		}
		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			switch (id) {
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
		/// Stores the text before ShowDialog so that OnPrepareDialog can apply it to the reused
		/// dialog.
		/// </summary>
		protected void showCustomDialog(String text) {
			dismissDialog();
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}
		protected void dismissDialog() {
			if (currentDialog != null && currentDialog.IsShowing) {
				currentDialog.Dismiss();
			}
		}
		public class WebViewClientEx : WebViewClient
		{
			public WebViewClientEx()
			{

			}
			/// <summary>
			/// Before Honeycomb, a finished load whose URL contains one particular site address is
			/// routed through ShouldOverrideUrlLoading by hand.
			/// </summary>
			public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished(view, url);
				if ((Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)  && (url.IndexOf("http://www.prilara.co.uk")>-1))
				{					
					ShouldOverrideUrlLoading (view,url);
				}
			}
			/// <summary>
			/// Assumes the WebView's Context is a ContactItem. Every branch returns true, so the
			/// WebView never loads a tapped link itself.
			/// </summary>
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				ContactItem contactItem = (ContactItem) view.Context;
				
				Console.WriteLine ("In ===" + url);

				// Map links carrying the "&dg=brw" marker are handed to an external viewer.
				if (url.StartsWith("https://www.google.co.uk/maps") && url.Contains("&dg=brw"))
				{
					view.StopLoading();
					var uri = Android.Net.Uri.Parse(url);
					var intent = new Intent (Intent.ActionView, uri);
					contactItem.StartActivity (intent);
					return true;
				}
				
				if (url == "http://www.prilara.co.uk/#candrefer")
				{
					view.StopLoading();
					if (!string.IsNullOrEmpty(Vacancies.strGUID))
						contactItem.StartActivity (typeof(RefCandidate));
					else
						contactItem.ShowDialog(4);
					return true;
				}

				if (url.StartsWith("mailto:"))
				{
					// Stripping "mailto:" leaves the recipient, which goes in as a one-element
					// ExtraEmail array.
					string address = url.Replace ("mailto:", string.Empty);
					var email = new Intent(Android.Content.Intent.ActionSend);
					email.SetType("text/plain");
					email.PutExtra(Android.Content.Intent.ExtraSubject, contactItem.item.Title);
					email.PutExtra(Android.Content.Intent.ExtraEmail, new string[]{address});
					
					contactItem.StartActivity(Intent.CreateChooser(email, "Send Email"));
					return true;
				}
				var webIntent = new Intent (Intent.ActionView, Android.Net.Uri.Parse(url));
				contactItem.StartActivity (webIntent);
				return true;
			}
		}
	}
}
