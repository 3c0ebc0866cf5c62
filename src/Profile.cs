/*
 * Shows and edits the user's profile in an Android activity and runs sign-in, registration,
 * profile update and sign-out against the web API reached through Vacancies.GetWeb. OnCreate picks
 * a layout and wires each button and row. Each network action runs on a thread-pool worker that
 * reads the form and sends a JSON register request, copies the reply into the local User record 1,
 * then switches to the UI thread to toggle buttons and call Populate. State is shared through
 * static members of Vacancies and vx and through StandardUserDefaults keys (CJobTitle, Location,
 * Date, Title, address keys), which the handlers and the display code both read. Messages go
 * through showCustomDialog, whose single dialogMessage field feeds both the plain message dialog
 * and the password reminder dialog.
 */
using System;
using System.Threading;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Web;


using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using ZXing.Mobile;
using ZXing;
using ZXing.Common;
using Android.Webkit;
using Newtonsoft.Json;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	/// <summary>
	/// Every screen-wide switch this activity reads (layout number, agency number, feature flags,
	/// colours) is static state on Vacancies, so one class serves several layouts and per-agency
	/// field sets chosen at run time.
	/// </summary>
	[Activity (Label = "Profile")]			
	public class Profile : ActivityA
	{
		/// <summary>
		/// Message dialog last prepared by OnPrepareDialog; dismissDialog closes it before another
		/// message is shown, so messages don't stack.
		/// </summary>
		protected Dialog currentDialog;
		/// <summary>
		/// Text for the next dialog. showCustomDialog sets it and OnPrepareDialog displays it. The
		/// password reminder callback sends it as the email address, so it holds an address
		/// whenever PASSWORD_DIALOG opens.
		/// </summary>
		string dialogMessage;
		/// <summary>
		/// Ids passed to ShowDialog and matched in OnCreateDialog and OnPrepareDialog.
		/// </summary>
		protected const int MESSAGE_DIALOG = 2;
		protected const int PASSWORD_DIALOG = 1;
		/// <summary>
		/// These buttons are assigned in OnCreate. OnResume and the click handlers toggle their
		/// visibility, so those depend on OnCreate having found them.
		/// </summary>
		Button signin;
		Button signout;
		Button register;
		Button update;
		ViewGroup view;
		/// <summary>
		/// cv is the row that opens the CV list; it is hidden when signed out and for agency 3065.
		/// cvspace is only looked up outside layout 2, so it can stay null, and every use checks
		/// for that.
		/// </summary>
		TableRow cv;
		TextView cvspace;
		/// <summary>
		/// extraRow is only looked up when Vacancies.bExtra is set.
		/// </summary>
		TableRow extraRow;
		TableRow LocationRow;
		TableRow DateRow;
		TableRow TitleRow;

		/// <summary>
		/// Builds the menu through the shared Vacancies.Menus; returning true lets Android show it.
		/// </summary>
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			Vacancies.Menus (menu);
			return true;
		}
		/// <summary>
		/// Passes the item id and the fixed value 3 to Vacancies.DoMenu, then finishes this
		/// activity whatever DoMenu did.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			Vacancies.DoMenu (this, item.ItemId, 3);
			Finish ();
			return true;
		}
		/// <summary>
		/// Records a sign-in state change in User record 1 and in Vacancies.signedin. It is called
		/// with true after a successful login as well as with false from the sign-out button. When
		/// the resulting state is signed out, the cached CV (Vacancies.myCV and CV.json in
		/// Vacancies.strPath) is discarded. Vacancies.signedin is only written here when record 1
		/// exists, or for agency 3121 when signing in.
		/// </summary>
		protected void SignOut(bool bSignedIn)
		{
			// Agency 3121 only. Signing out clears and persists the Allowed flag, and signing in
			// recalculates it through CheckAllowed. Either way, image slots 13 to 16 are set to
			// null.
			if (Vacancies.nAgency == 3121) {
				if (!bSignedIn) {
					Vacancies.ballowed = false;
					NSUserDefaults.StandardUserDefaults.SetBool (Vacancies.ballowed,"Allowed");
				} else {
					Vacancies.signedin = bSignedIn;
					Vacancies.CheckAllowed();
				}
				Vacancies.images [13] = null;
				Vacancies.images [14] = null;
				Vacancies.images [15] = null;
				Vacancies.images [16] = null;
			}
			User u = User.ReadSafe (1);
			if (u != null) {
				u.SignedIn= bSignedIn;
				Vacancies.signedin = bSignedIn;
				u.Save ();
			}
			// This is tested after the record update, so a missing record leaves the previous flag
			// deciding whether the CV cache is deleted.
			if (!Vacancies.signedin) {
				Vacancies.myCV = null;
				if (File.Exists (Path.Combine (Vacancies.strPath, "CV.json"))) {
					File.Delete (Path.Combine (Vacancies.strPath, "CV.json"));
				}
			}
		}
		/// <summary>
		/// Fills the form from User record 1 when bSignedIn is true; otherwise blanks the fields
		/// and both citizenship values. The nickname is stored with extra parts joined by '!'. For
		/// example, "Sam!Nurse!Leeds" shows "Sam" as the nickname and "Nurse!Leeds" as the job,
		/// unless a non-empty CJobTitle is already stored; that value wins and is written back.
		/// </summary>
		void Populate(ViewGroup layout, bool bSignedIn)
		{
			if (bSignedIn) {
				User u=User.ReadSafe(1);
				if(u!=null)
				{
					setText (layout, Resource.Id.first, u.FirstName);
					setText(layout,Resource.Id.last,u.LastName);
					string strJob = string.Empty;
					string strNick = u.Nickname;
					// Only a nickname containing '!' carries a job part. Without one, the nickname
					// is shown whole and the job view is left as it was.
					if (strNick.IndexOf ("!") != -1) {
						strJob = strNick.Substring (strNick.IndexOf ("!") + 1);
						strNick = strNick.Substring (0, strNick.IndexOf ("!"));
						if (!string.IsNullOrEmpty (NSUserDefaults.StandardUserDefaults.StringForKey ("CJobTitle"))) {
							strJob = NSUserDefaults.StandardUserDefaults.StringForKey ("CJobTitle");
						}
						if (!string.IsNullOrEmpty (strJob)) {
							NSUserDefaults.StandardUserDefaults.SetString (strJob, "CJobTitle");
							(FindViewById (Resource.Id.job) as TextView).Text = strJob;
						}
					}
					// Agency 3121 also shows location, date of birth and title from the stored
					// preferences; an empty value leaves its view untouched.
					if (Vacancies.nAgency == 3121) {
						string strLocation = NSUserDefaults.StandardUserDefaults.StringForKey ("Location");
						string strTitle = NSUserDefaults.StandardUserDefaults.StringForKey ("Title");
						if (!string.IsNullOrEmpty (strLocation)) {
							(FindViewById (Resource.Id.location) as TextView).Text = strLocation;
						}
						string strDate = NSUserDefaults.StandardUserDefaults.StringForKey ("Date");
						if (!string.IsNullOrEmpty (strDate)) {
							(FindViewById (Resource.Id.date) as TextView).Text = strDate;
						}
						if (!string.IsNullOrEmpty (strTitle)) {
							(FindViewById (Resource.Id.title) as TextView).Text = strTitle;
						}
					}
					setText (layout, Resource.Id.nickname, strNick);
					setText(layout,Resource.Id.phone,u.PhoneNo);
					setText(layout,Resource.Id.email,u.Email);
					// The password is written back into the form; the email and password fields
					// are disabled while signed in.
					setText(layout,Resource.Id.password,u.Password);
					// GUID and citizenship code are copied into shared state; the update handler
					// sends vx.strCit as the citizenship.
					Vacancies.strGUID= u.GUID;
					vx.strCit = u.Citizenship;
					// The country name is looked up only when Vacancies.strCitizen is empty, so a
					// cached name skips the asset scan. Each line is split at its first colon: the
					// trimmed text before it is compared with the code, and everything after it,
					// untrimmed, becomes the display name. So a line "XX: Name" yields " Name".
					// With no matching line, strCitizen stays empty.
					if (string.IsNullOrEmpty (Vacancies.strCitizen)) {
						StreamReader sr = new StreamReader (Assets.Open ("ISO-3166-alpha2.en.json"));
						string strLine = string.Empty;
						while (!sr.EndOfStream) {
							strLine = sr.ReadLine ();
							int nSplit = strLine.IndexOf (":");
							string strCode2 = strLine.Substring (0, nSplit).Trim ();
							if (strCode2 == vx.strCit) {
								Vacancies.strCitizen = strLine.Substring (nSplit + 1);
								break;
							}
						}
						sr.Close ();
					}
					(FindViewById (Resource.Id.citizen) as TextView).Text = Vacancies.strCitizen;
				}
			} else {
				// Signed-out state: the six form fields are emptied and both citizenship values
				// are reset, so a later sign-in looks the country up again.
				setText (layout, Resource.Id.first, string.Empty);
				setText(layout,Resource.Id.last, string.Empty);
				setText(layout,Resource.Id.nickname, string.Empty);
				setText(layout,Resource.Id.phone, string.Empty);
				setText(layout,Resource.Id.email, string.Empty);
				setText(layout,Resource.Id.password, string.Empty);
				vx.strCit=string.Empty;
				Vacancies.strCitizen=string.Empty;
			}
		}
		/// <summary>
		/// Reapplies visibility and field state each time the screen returns, since sign-in state
		/// or stored choices may have changed while it was paused. The signed-in branch calls
		/// Populate(view, true), so the form reflects record 1. Any exception is shown as a generic
		/// "Resume Error." alert instead of ending the activity.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			try {
				if (!Vacancies.signedin) {
					signin.Visibility = ViewStates.Visible;
					register.Visibility = ViewStates.Visible;
					update.Visibility = ViewStates.Gone;
					cv.Visibility = ViewStates.Gone;
					Enabled (view, Resource.Id.email, true);
					Enabled (view, Resource.Id.password, true);
					if (cvspace != null) {
						cvspace.Visibility = ViewStates.Gone;
					}
					// Layout 2 has a status label (Resource.Id.not) that reads signed or not
					// signed.
					if (Vacancies.nLayout == 2) {
						setCustomText (view, Resource.Id.not, Resource.String.notsigned);
					}
				} else {
					if (Vacancies.nLayout == 2) {
						setCustomText (view, Resource.Id.not, Resource.String.signed);
					}
					signout.Visibility = ViewStates.Visible;
					update.Visibility = ViewStates.Visible;
					// The CV row is never shown for agency 3065.
					if (Vacancies.nAgency != 3065) {
						cv.Visibility = ViewStates.Visible;
					}
					if (cvspace != null) {
						cvspace.Visibility = ViewStates.Visible;
					}
					Populate (view, true);
					Enabled (view, Resource.Id.email, false);
					Enabled (view, Resource.Id.password, false);
				}
				// For agencies 3032 and 3121, the stored job (and for 3121 also location, date and
				// title) is shown whether or not signed in. The register handler requires these
				// values before it sends anything.
				if (Vacancies.nAgency == 3032 || Vacancies.nAgency == 3121) {
					string strJob = NSUserDefaults.StandardUserDefaults.StringForKey ("CJobTitle");
					if (!string.IsNullOrEmpty (strJob)) {
						(FindViewById (Resource.Id.job) as TextView).Text = strJob;
					}
					if (Vacancies.nAgency == 3121) {
						string strLocation = NSUserDefaults.StandardUserDefaults.StringForKey ("Location");
						if (!string.IsNullOrEmpty (strLocation)) {
							(FindViewById (Resource.Id.location) as TextView).Text = strLocation;
						}
						string strDate = NSUserDefaults.StandardUserDefaults.StringForKey ("Date");
						if (!string.IsNullOrEmpty (strDate)) {
							(FindViewById (Resource.Id.date) as TextView).Text = strDate;
						}
						string strTitle = NSUserDefaults.StandardUserDefaults.StringForKey ("Title");
						if (!string.IsNullOrEmpty (strTitle)) {
							(FindViewById (Resource.Id.title) as TextView).Text = strTitle;
						}
					}
				}
				(FindViewById (Resource.Id.citizen) as TextView).Text = Vacancies.strCitizen;
				// vx.strCit is reset from Vacancies.strCitvalue, which the sign-in and register
				// handlers set. This overwrites the code Populate copied from the user record.
				vx.strCit = Vacancies.strCitvalue;
			}
			catch(Exception) {
				AlertDialog.Builder builder=new AlertDialog.Builder(this);
				builder.SetMessage ("Resume Error.");
				builder.SetPositiveButton(Resource.String.ok,(a,b)=>
					{
					});
				builder.Show();
			}
		}

		/// <summary>
		/// Date picker callback: stores the picked date as a long date string under "Date" and
		/// shows it. The update and register handlers parse this string back with DateTime, so it
		/// must stay parseable under the current culture.
		/// </summary>
		void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e) {
			NSUserDefaults.StandardUserDefaults.SetString (e.Date.ToLongDateString(), "Date");
			(FindViewById (Resource.Id.date) as TextView).Text = e.Date.ToLongDateString ();
		}
		/// <summary>
		/// Layout 2 and agency 3001 use Resource.Layout.profile; everything else uses profile_view.
		/// A passed bundle first restores Vacancies.nLayout from its "Layout" entry. After wiring
		/// every handler, the final block sets the starting visibility the same way OnResume does.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			// Before Honeycomb the title bar is removed; RequestWindowFeature has to run before
			// SetContentView.
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
			}
			if (bundle != null) {
				Vacancies.nLayout=bundle.GetInt("Layout");
			}
			if (Vacancies.nLayout != 2) {
				if (Vacancies.nAgency == 3001) {
					SetContentView (Resource.Layout.profile);
				} else {
					SetContentView (Resource.Layout.profile_view);
				}
			} else {
				SetContentView (Resource.Layout.profile);
			}
			Caption = "Profile";
			base.OnCreate (bundle);
			// The decor view is the root passed to every helper lookup (setText, getText, Enabled,
			// setCustomText).
			view = (ViewGroup)Window.PeekDecorView ();
			initTexts (view);
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);
			} else {
				view.SetBackgroundColor (Vacancies.WindowColor);
			}
			signout = FindViewById<Button> (Resource.Id.signout);
			// The extra-details row is shown only when Vacancies.bExtra is set, and its target
			// depends on flags. bExtra2 opens Extra2; otherwise agency 3084 opens ExtraDetailsITS,
			// 3032 and 3121 open Position, and all others open ExtraDetails.
			if (Vacancies.bExtra) {
				FindViewById<TextView> (Resource.Id.extra).Visibility = ViewStates.Visible;
				extraRow = FindViewById<TableRow> (Resource.Id.extraRow);
				if (Vacancies.nAgency == 3032) {
					setCustomText(view, Resource.Id.extrabtn, Resource.String.extra2btn);
				} else {
					setCustomText(view, Resource.Id.extrabtn, Resource.String.extrabtn);
				}
				extraRow.Visibility = ViewStates.Visible;
				ImageView iV = FindViewById (Resource.Id.imageView6) as ImageView;
				iV.SetImageResource(Resource.Drawable.arrow);

				extraRow.Click += delegate {
					Intent ei=null;
					if (Vacancies.bExtra2) {
						ei = new Intent (this, typeof(Extra2));
					}
					else {
						if (Vacancies.nAgency == 3084) {
							ei = new Intent (this, typeof(ExtraDetailsITS));
						}
						else {
							if(Vacancies.nAgency == 3032 || Vacancies.nAgency == 3121)
							{
								ei = new Intent (this, typeof(Position));
							}
							else
							{
								ei = new Intent (this, typeof(ExtraDetails));
							}
						}
					}
					// ClearTop together with SingleTop brings an existing instance of the target
					// forward instead of stacking a new copy.
					ei.SetFlags (ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity (ei);
				};
			}
		// cvspace exists only outside layout 2, hence the null checks wherever it is used.
		cv = FindViewById<TableRow> (Resource.Id.cv);
			if (Vacancies.nLayout != 2) {
				cvspace = FindViewById<TextView> (Resource.Id.cvspace);
			}
		ImageView imgView = FindViewById (Resource.Id.imageView1) as ImageView;
		imgView.SetImageResource(Resource.Drawable.arrow);
		// A non-zero Vacancies.screen value tints the arrow with TintColor using multiply
		// blending.
		if (Vacancies.screen != 0) {
			imgView.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
		}
		if (Vacancies.bNick) {
			FindViewById<TableRow> (Resource.Id.nickrow).Visibility = ViewStates.Visible;
		}
		if (Vacancies.bCitz) {
			FindViewById<TableRow> (Resource.Id.togglerow).Visibility = ViewStates.Visible;
		}
		// When neither the nickname row nor the citizenship row is shown, the knit row gets the
		// knitback background.
		if (!Vacancies.bNick && !Vacancies.bCitz) {
			FindViewById<TableRow>(Resource.Id.knit).SetBackgroundResource(Resource.Drawable.knitback);
		}
			// Opens the CV list with the "Select" extra set to the string "false", not a boolean.
			cv.Click += delegate {
				Intent i = new Intent (this, typeof(CVList));
				i.PutExtra("Select","false");
				i.SetFlags(ActivityFlags.ClearTop|ActivityFlags.SingleTop);
				StartActivity (i);
			};

			TableRow citizenRow = FindViewById<TableRow> (Resource.Id.togglerow);
		citizenRow.FocusChange+=(a, b) => {
			Console.WriteLine ("Focus");
		};
		// Citizenship is chosen on its own screen. On return, OnResume refreshes the shown country
		// from Vacancies.strCitizen and vx.strCit from Vacancies.strCitvalue.
		citizenRow.Click += delegate {
				Intent cit = new Intent (this, typeof(citizen));
				cit.SetFlags(ActivityFlags.ClearTop|ActivityFlags.SingleTop);
				StartActivity (cit);
			};
			helper.ButtonColor (signout);

		update = FindViewById<Button> (Resource.Id.update);
			helper.ButtonColor (update);
			// Sends the edited profile with the same register request the register button uses,
			// but with fewer checks: no email format check, no password length check and no
			// citizenship default. The work runs on a thread-pool thread, and every exit path
			// hides the progress dialog through RunOnUiThread.
			update.Click += delegate {
				var progress = ProgressDialog.Show(this, "Updating               ", "Please Wait...", true);
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
					{
						// For an empty required field, getText has already posted a "Please enter"
						// prompt, so the handler only hides the progress dialog and stops.
						string strFirstName = getText (view, Resource.Id.first, Resource.String.first);
						if(string.IsNullOrEmpty(strFirstName)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						string strLastName = getText(view,Resource.Id.last, Resource.String.last);
						if(string.IsNullOrEmpty(strLastName)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						// Agency 3049 makes the phone optional; an empty phone is then sent as
						// "Not Supplied".
						bool bPhone=!(Vacancies.nAgency==3049);
						string strPhone=getText(view,Resource.Id.phone,Resource.String.phone,bPhone);
						if(string.IsNullOrEmpty(strPhone)){
							if (bPhone) {
								RunOnUiThread (() => progress.Hide ());
								return;
							}
							strPhone="Not Supplied";
						}
						bool bNickname=true;
						// These agencies skip the nickname field; it is then sent empty apart from
						// any '!' parts added below.
						if (Vacancies.nAgency == 3064 || Vacancies.nAgency == 1453 || Vacancies.nAgency == 3063 || Vacancies.nAgency == 3049) {
							bNickname = false;
						}
						string strNickname = string.Empty;
						if (bNickname) {
							strNickname = getText(view,Resource.Id.nickname,Resource.String.nick,false);
						}
						string strEmailAddress=getText(view,Resource.Id.email,Resource.String.email);
						if(string.IsNullOrEmpty(strEmailAddress)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						string strPassword=getText(view,Resource.Id.password,Resource.String.password);
						if(string.IsNullOrEmpty(strPassword)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						string strExtraState = string.Empty;
						string strExtraPostCode = string.Empty;
						string strExtraCity = string.Empty;
						string strExtraHouse = string.Empty;
						string strExtraStreet = string.Empty;
						string strExtraJobTitle = string.Empty;
						string strTitle=string.Empty;
						// Default value placed inside the /Date(...)/ field; only agency 3121
						// replaces it.
						string strDate="1325376000000";
						// Job title and, for 3121, location travel inside the nickname joined by
						// '!'. Nickname "Sam", job "Nurse" and location "Leeds" give
						// "Sam!Nurse!Leeds", which Populate and the sign-in handler split apart
						// again.
						if (Vacancies.bExtra2||Vacancies.nAgency==3032 || Vacancies.nAgency == 3121) {
							strExtraJobTitle=NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
							strNickname = strNickname + "!" + strExtraJobTitle;
							if (Vacancies.nAgency == 3121) {
								string strLocation = NSUserDefaults.StandardUserDefaults.StringForKey ("Location");
								strNickname = strNickname + "!" + strLocation;
								DateTime dt1970=new DateTime(1970, 1, 1);
								DateTime bdate;
								// The stored date must parse; otherwise the user is asked to pick
								// a date of birth and nothing is sent. The date becomes
								// milliseconds since 1970-01-01: for 1970-01-02 the difference is
								// one day, so strDate is "86400000". Earlier dates give a negative
								// number.
								if (!DateTime.TryParse(NSUserDefaults.StandardUserDefaults.StringForKey("Date"), out bdate)) {
									RunOnUiThread (() => {
										progress.Hide ();
										showCustomDialog ("Please select your DOB");
									});
									return;
								}
								TimeSpan t=new TimeSpan(bdate.Ticks-dt1970.Ticks);
								double ms = t.TotalMilliseconds;
								strDate=ms.ToString();
								strTitle = NSUserDefaults.StandardUserDefaults.StringForKey ("Title");
							}
							// Address keys are sent only for bExtra2 agencies other than 3032 and
							// 3121.
							if ((Vacancies.nAgency != 3032)&&(Vacancies.nAgency != 3121)) {
								strExtraPostCode = NSUserDefaults.StandardUserDefaults.StringForKey ("PostCode");
								strExtraCity = NSUserDefaults.StandardUserDefaults.StringForKey ("Town");
								strExtraHouse = NSUserDefaults.StandardUserDefaults.StringForKey ("Address1");
								strExtraStreet = NSUserDefaults.StandardUserDefaults.StringForKey ("Address2");
							}
						}
						// For these agencies the postcode field carries the branch number instead
						// of a postcode.
						if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094) {
							strExtraPostCode=Vacancies.nBranch.ToString();
						}

						// The JSON is built by hand and then escaped as one query value. Text
						// values go through JavaScriptStringEncode so that quotes and backslashes
						// keep the JSON well formed. The password is URL-encoded instead, and
						// EscapeDataString then escapes the whole string again. extraStateProvince
						// is title and state joined by '!'; availability, work permit, sponsorship
						// and sex are fixed values.
						string strRegisterRequest=Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=register&Register="+Uri.EscapeDataString("{\"PushToken\":\""+Vacancies.Token+"\",\"extraStateProvince\":\""+HttpUtility.JavaScriptStringEncode(strTitle+"!"+strExtraState)+"\",\"extraDateOfBirth\":\"\\/Date("+strDate+")\\/\",\"extraSex\":\"M\",\"extraPostCode\":\""+HttpUtility.JavaScriptStringEncode(strExtraPostCode)+"\",\"extraCity\":\""+HttpUtility.JavaScriptStringEncode(strExtraCity)+"\",\"extraStreetAddress\":\""+HttpUtility.JavaScriptStringEncode(strExtraStreet)+"\",\"extraHouseNo\":\""+HttpUtility.JavaScriptStringEncode(strExtraHouse)+"\",\"EmailAddress\":\""+HttpUtility.JavaScriptStringEncode(strEmailAddress)+"\",\"First_Name\":\""+HttpUtility.JavaScriptStringEncode(strFirstName)+"\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\""+Vacancies.DeviceId+"\",\"Nickname\":\""+HttpUtility.JavaScriptStringEncode(strNickname)+"\",\"Phone\":\""+HttpUtility.JavaScriptStringEncode(strPhone)+"\",\"Last_Name\":\""+HttpUtility.JavaScriptStringEncode(strLastName)+"\",\"Citizenship\":\""+HttpUtility.JavaScriptStringEncode(vx.strCit)+"\",\"Password\":\""+HttpUtility.UrlEncode(strPassword)+"\"}");
						string strRegisterResponse = Vacancies.GetWeb(strRegisterRequest,this, false);
						if(string.IsNullOrEmpty(strRegisterResponse)){
							RunOnUiThread(()=>progress.Hide());
							return;
						}
						// errorCode 0 means success; any other code shows errorMessage and stops.
						// On success, the reply's data goes into User record 1, which is created
						// if absent. The phone is the exception: it keeps the value typed here.
						dataresult registerResult=JsonConvert.DeserializeObject<dataresult>(strRegisterResponse );
						User u = null;
						if (registerResult.errorCode==0) {

							u = User.ReadSafe (1);
							if (u == null)
								u = User.New ();
							Vacancies.strGUID = registerResult.data.GUID;
							u.FirstName		= registerResult.data.First_Name;
							u.LastName		= registerResult.data.Last_Name;
							u.Email			= registerResult.data.EmailAddress;
							u.GUID			= registerResult.data.GUID;
							u.Nickname		= registerResult.data.Nickname;
							u.Password		= registerResult.data.Password;
							u.PhoneNo		= strPhone;
							u.Citizenship		= registerResult.data.Citizenship;
							vx.strCit = registerResult.data.Citizenship;
							Vacancies.strPassword=registerResult.data.Password;
							// Extra details come back as an array; only the first entry is used.
							if(registerResult.data.ExtraDetail!=null && registerResult.data.ExtraDetail.Length>0)
							{
								u.Line1			= registerResult.data.ExtraDetail[0].extraHouseNo;
								u.Line2			= registerResult.data.ExtraDetail[0].extraStreetAddress;
								u.City			= registerResult.data.ExtraDetail[0].extraCity;
								u.PostCode		= registerResult.data.ExtraDetail[0].extraPostCode;
								if(Vacancies.nAgency==3121)
								{
									try
									{
										// extraStateProvince holds title!state; the text before
										// the first '!' is stored as Title. Any exception here,
										// such as from a null value, is ignored.
										string[] strSplit=registerResult.data.ExtraDetail[0].extraStateProvince.Split(new char[]{'!'});
										NSUserDefaults.StandardUserDefaults.SetString(strSplit[0],"Title");
									}
									catch{}
								}
								// The postcode is turned back into a branch number; a postcode
								// that doesn't convert leaves nBranch unchanged.
								if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094) {
									if(!string.IsNullOrEmpty(u.PostCode)){
										try{
											Vacancies.nBranch=System.Convert.ToInt32(u.PostCode);
										}
										catch{}
									}
								}
								u.Eligible = registerResult.data.extraStateProvince;

							}
							// Agency 3084 also uploads Vacancies.strExtra as settings for the
							// returned GUID.
							if (Vacancies.nAgency == 3084) {
								strRegisterResponse = Vacancies.uploadWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=settings&GUID=" + Vacancies.strGUID, "settings", Vacancies.strExtra,false);
							}

							// The record is marked signed in and saved before the shared flag and
							// phone number are updated.
							u.SignedIn = true;
							u.Save ();
							Vacancies.signedin = true;
							Vacancies.strPhoneNo=strPhone;
							RunOnUiThread(()=>progress.Hide());
						} else {
							RunOnUiThread(()=>{
								progress.Hide ();
								showCustomDialog (registerResult.errorMessage);
							});
							return;
						}
					});
			};
			// Clears everything tied to the account: the saved job-status file App.json, the
			// branch and status, the record's flag and the cached CV (through SignOut(false)). It
			// also clears the stored job, date, location and title keys, plus the address keys for
			// bExtra2. The form is then reset, the Social screen opens and this activity finishes.
			signout.Click += delegate {
				string strConFilePath = System.IO.Path.Combine(Vacancies.strPath, "App.json");
				if (File.Exists (strConFilePath)) {
					File.Delete (strConFilePath);
				}
				Vacancies.nBranch = 0;
				Vacancies.status = null;
				SignOut(false);
				if (cvspace != null) {
					cvspace.Visibility = ViewStates.Gone;
				}
				// These keys are set to empty rather than removed; the readers in this class test
				// with IsNullOrEmpty, so empty counts as absent.
				NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "CJobTitle");
				NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Date");
				NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Location");
				NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Title");
				if (Vacancies.bExtra2) {
					NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Address1");
					NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Address2");
					NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "Town");
					NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "PostCode");
				}
				cv.Visibility = ViewStates.Gone;
				signout.Visibility = ViewStates.Gone;
				update.Visibility = ViewStates.Gone;
				signin.Visibility = ViewStates.Visible;
				Vacancies.signedin = false;
				register.Visibility = ViewStates.Visible;
				Populate(view,false);
				Enabled (view, Resource.Id.email, true);
				Enabled (view, Resource.Id.password, true);
				if (Vacancies.nLayout == 2) {
					setCustomText (view, Resource.Id.not, Resource.String.notsigned);
				}
				(view.FindViewById (Resource.Id.citizen) as TextView).Text = string.Empty;
				// ClearTop brings an existing Social instance forward, and Finish removes this
				// screen.
				Intent i=new Intent(this,typeof(Social));

				i.SetFlags(ActivityFlags.ClearTop|ActivityFlags.SingleTop);
				StartActivity(i);
				Finish();
			};
			signin = FindViewById<Button> (Resource.Id.signin);
			helper.ButtonColor (signin);
			// Logs in with email and password. On success it fetches the device record, job status
			// and CV list before switching the UI. The whole worker body is inside a try block, so
			// any exception hides the progress dialog and shows the exception's message.
			signin.Click += delegate {
				var progress = ProgressDialog.Show(this, "Logging In               ", "Please Wait...", true);
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
					{
						try
						{
							string strEmailAddress=getText(view,Resource.Id.email,Resource.String.email);
							if(string.IsNullOrEmpty(strEmailAddress)){
								RunOnUiThread (() => progress.Hide ());
								return;
							}
							// Unlike update, sign-in checks the email format before sending.
							if(!helper.IsValidEmail(strEmailAddress))
							{
								RunOnUiThread (() =>{
									progress.Hide ();
									showCustomDialog("Invalid Email Address");
								});
								return;
							}
							string strPassword=getText(view,Resource.Id.password,Resource.String.password);
							if(string.IsNullOrEmpty(strPassword)){
								RunOnUiThread (() => progress.Hide ());
								return;
							}
							string strLoginRequest=Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=register&Register={%22Password%22:%22"+HttpUtility.UrlEncode(strPassword)+"%22,%22EmailAddress%22:%22"+HttpUtility.UrlEncode(strEmailAddress)+"%22}";
							string strLoginResponse = Vacancies.GetWeb (strLoginRequest,this, false);
							if(string.IsNullOrEmpty(strLoginResponse)){
								RunOnUiThread(()=>{
									progress.Hide ();
									showCustomDialog("Communication Problem L1.");
								});
								return;
							}
							Vacancies.CheckAllowed();
							// Renaming ExtraDetails to ExtraDetail lets the array bind to the
							// dataresult member. The replace runs over the whole reply text,
							// including any value that contains that word.
							strLoginResponse=strLoginResponse.Replace("ExtraDetails","ExtraDetail");
							dataresult loginResult=JsonConvert.DeserializeObject<dataresult>(strLoginResponse);
							User u = null;
							if (loginResult.errorCode==0) {
								u = User.ReadSafe (1);
								if (u == null)
									u = User.New ();
								u.FirstName		= loginResult.data.First_Name;
								u.LastName		= loginResult.data.Last_Name;
								u.Email			= loginResult.data.EmailAddress;
								u.GUID			= loginResult.data.GUID;
								u.Nickname		= loginResult.data.Nickname;
								u.PhoneNo		= loginResult.data.Phone;
								u.Password		= loginResult.data.Password;
								u.Citizenship		= loginResult.data.Citizenship;
								Vacancies.strGUID= loginResult.data.GUID;
								Vacancies.strPassword=loginResult.data.Password;
								vx.strCit = loginResult.data.Citizenship;
								// strCitvalue is set so that OnResume restores vx.strCit, and
								// strCitizen is cleared so that Populate looks up the country name
								// for the new code.
								Vacancies.strCitvalue = vx.strCit;
								Vacancies.strCitizen=string.Empty;
								try
								{
									// This inner try turns any failure while copying extra details
									// or splitting the nickname into the E1 message, and stops the
									// login before the record is saved.
									if(loginResult.data.ExtraDetail!=null && loginResult.data.ExtraDetail.Length>0 && loginResult.data.ExtraDetail[0]!=null)
									{
										u.Line1			= loginResult.data.ExtraDetail[0].extraHouseNo;
										u.Line2			= loginResult.data.ExtraDetail[0].extraStreetAddress;
										u.City			= loginResult.data.ExtraDetail[0].extraCity;
										u.PostCode		= loginResult.data.ExtraDetail[0].extraPostCode;
										u.Eligible      =  loginResult.data.ExtraDetail[0].extraStateProvince;
										if (Vacancies.nAgency == 3121) {
											try
											{
												string[] strSplit=loginResult.data.ExtraDetail[0].extraStateProvince.Split(new char[]{'!'});
												NSUserDefaults.StandardUserDefaults.SetString(strSplit[0],"Title");
											}
											catch{}
										}

										// Nickname parts after '!' are restored into preferences.
										// "Sam!Nurse" stores CJobTitle "Nurse", and
										// "Sam!Nurse!Leeds" also stores Location "Leeds". A
										// nickname without '!' leaves both keys as they were.
										if (Vacancies.bExtra2||Vacancies.nAgency==3032 || Vacancies.nAgency == 3121)
										{
											string[] strSplit=null;
											if(loginResult.data.Nickname.IndexOf('!')!=-1) {
												strSplit = loginResult.data.Nickname.Split (new char[]{'!'});
											}
											if (strSplit!=null) {
												if (strSplit.Length > 1) {
													NSUserDefaults.StandardUserDefaults.SetString (strSplit [1], "CJobTitle");
													if (strSplit.Length == 3) {
														NSUserDefaults.StandardUserDefaults.SetString (strSplit [2], "Location");
													}
												} else {
													NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "CJobTitle");
												}
											}
											// Other bExtra2 agencies get their four address values
											// copied back to Address1, Address2, Town and
											// PostCode, the keys the update and register handlers
											// read.
											if ((Vacancies.nAgency != 3032)&&(Vacancies.nAgency != 3121)) {
												NSUserDefaults.StandardUserDefaults.SetString (u.Line1, "Address1");
												NSUserDefaults.StandardUserDefaults.SetString (u.Line2, "Address2");
												NSUserDefaults.StandardUserDefaults.SetString (u.City, "Town");
												NSUserDefaults.StandardUserDefaults.SetString (u.PostCode, "PostCode");
											}
										}
										if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094) {
											if(!string.IsNullOrEmpty(u.PostCode)){
												try{
													Vacancies.nBranch=System.Convert.ToInt32(u.PostCode);
												}
												catch{}
											}
										}
									}
								}
								catch{ 
									RunOnUiThread(()=>{
										progress.Hide ();
										showCustomDialog("Communication Problem E1.");
									});
									return;
								}
								// Device lookup. On errorCode 0, the device record's phone
								// replaces the shared and record phone, or the shared phone is
								// cleared when there is no data. An empty reply doesn't stop the
								// login.
								strLoginResponse = Vacancies.GetWeb(Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=device&GUID="+loginResult.data.GUID+"&DeviceMD5="+Vacancies.DeviceId, this,false);
								if(!string.IsNullOrEmpty(strLoginResponse)){
									deviceresult r=JsonConvert.DeserializeObject<deviceresult>(strLoginResponse);
									if(r.errorCode==0){
										if(r.data!=null){
											Vacancies.strPhoneNo=r.data.Phone;
											u.PhoneNo=r.data.Phone;
										}else{
											Vacancies.strPhoneNo=string.Empty;
										}
									}
								}
								// Job status is kept only when it parses with errorCode 0. Each
								// JOBID is replaced by the result of looking it up in the local
								// job table, and entries that come back 0 are removed. The loop
								// runs backwards so that RemoveAt doesn't shift entries not yet
								// checked. The filtered result is written to App.json and kept in
								// Vacancies.status.
								string strStatus = Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=jobstatus&GUID=" + Vacancies.strGUID, this,false);
								if(!string.IsNullOrEmpty(strStatus)){
									statusresult s=JsonConvert.DeserializeObject<statusresult>(strStatus);
									if (s != null && s.errorCode == 0 && s.data != null) {
										if (s.data.Count > 0) {
											foreach (retap sa in s.data) {
												string sql = "select jobid from job where JobID={0}";
												sa.JOBID = CSDatabase.GetScalar<int> (string.Format (sql, sa.JOBID.ToString ()));
											}
											for (int nLoop = s.data.Count - 1; nLoop >= 0; nLoop--) {
												if (s.data [nLoop].JOBID == 0) {
													s.data.RemoveAt (nLoop);
												}
											}
										}
										string strConFilePath = System.IO.Path.Combine (Vacancies.strPath, "App.json");
										StreamWriter swApp = new StreamWriter (strConFilePath);
										swApp.Write (JsonConvert.SerializeObject (s));
										swApp.Close ();
										Vacancies.status=s;
									}
									// The CV list is fetched only when the status request returned
									// text. An empty CV reply aborts the login with the V1 message
									// before the record is saved. A reply with a non-zero
									// errorCode leaves myCV and CV.json as they were.
									strStatus = Vacancies.GetWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=listcvs&GUID=" + loginResult.data.GUID, this,false);
									if(string.IsNullOrEmpty(strStatus)){
										RunOnUiThread(()=>{
											progress.Hide ();
											showCustomDialog("Communication Problem V1.");
										});
										return;
									}
									cvresult cvr=JsonConvert.DeserializeObject<cvresult>(strStatus);
									if (cvr.errorCode==0) {
										Vacancies.myCV = cvr;
										StreamWriter swCV = new StreamWriter (Path.Combine (Vacancies.strPath, "CV.json"));
										swCV.Write (strStatus);
										swCV.Close ();
									}
								}
								if (Vacancies.nLayout == 2) {
									RunOnUiThread(()=>{
										setCustomText(view,Resource.Id.not, Resource.String.signed);
									});
								}
								// Record 1 is saved as signed in only after the follow-up
								// requests; the earlier return paths leave the stored record
								// unsaved.
								u.SignedIn = true;
								u.Save ();
								Vacancies.signedin = true;
							} else {
								// For errorCode 3 the email itself is passed to showCustomDialog.
								// Because it contains '@', that opens the password reminder dialog
								// for that address instead of a plain message.
								if (loginResult.errorCode == 3) {
									RunOnUiThread(()=>{
										progress.Hide ();
										showCustomDialog(strEmailAddress);
									});
								}
								else {
									RunOnUiThread(()=>{
										progress.Hide ();
										showCustomDialog(loginResult.errorMessage);
									});
								}
								return;
							}
							// Switches the UI to the signed-in state; SignOut(true) runs on the UI
							// thread. When bFromAvailable is set, the flag is cleared and this
							// screen closes.
							RunOnUiThread(()=>{
								SignOut(true);
								signin.Visibility = ViewStates.Gone;
								if (cvspace != null) {
									cvspace.Visibility = ViewStates.Visible;
								}
								if (Vacancies.nAgency != 3065) {
									cv.Visibility = ViewStates.Visible;
								}
								update.Visibility = ViewStates.Visible;
								signout.Visibility = ViewStates.Visible;
								register.Visibility = ViewStates.Gone;
								Enabled (view, Resource.Id.email, false);
								Enabled (view, Resource.Id.password, false);
								Populate(view,true);
								progress.Hide ();
								if(Vacancies.bFromAvailable) {
									Vacancies.bFromAvailable = false;
									Finish ();
								}
							});
						}
						catch(Exception exx) {
							RunOnUiThread(()=>{
								progress.Hide ();
								showCustomDialog(exx.Message);
							});
						}
					});
			};
			register = FindViewById<Button> (Resource.Id.register);
			helper.ButtonColor (register);
			// Validates the form and the agency-specific extras, sends the register request, and
			// on success fills record 1 and switches the UI to signed in. Compared with update, it
			// also checks the email format, requires at least 8 password characters, and defaults
			// or demands a citizenship. It also requires branch, job, title, date and location for
			// the agencies that use them.
			register.Click += delegate {
				var progress = ProgressDialog.Show(this, "Registering               ", "Please Wait...", true);
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
					{
						string strFirstName = getText (view, Resource.Id.first, Resource.String.first);
						if(string.IsNullOrEmpty(strFirstName)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						string strLastName = getText(view,Resource.Id.last, Resource.String.last);
						if(string.IsNullOrEmpty(strLastName)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						bool bPhone=!(Vacancies.nAgency==3049);
						string strPhone=getText(view,Resource.Id.phone,Resource.String.phone,bPhone);
						if(string.IsNullOrEmpty(strPhone)){
							if (bPhone) {
								RunOnUiThread (() => progress.Hide ());
								return;
							} else {
								strPhone = "Not Supplied";
							}
						}
						bool bNickname=true;
						// The set of agencies without a nickname here also includes 3078, which
						// the update handler doesn't exclude.
						if (Vacancies.nAgency == 3078 || Vacancies.nAgency == 3064 || Vacancies.nAgency == 3063 || Vacancies.nAgency == 3049 || Vacancies.nAgency == 1453) {
							bNickname = false;
						}
						string strNickname = string.Empty;
						if (bNickname) {
							strNickname = getText (view, Resource.Id.nickname, Resource.String.nick, false);
						}
						string strEmailAddress=getText(view,Resource.Id.email,Resource.String.email);
						if(string.IsNullOrEmpty(strEmailAddress)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						if(!helper.IsValidEmail(strEmailAddress))
						{
							RunOnUiThread (() =>{
								progress.Hide ();
								showCustomDialog("Invalid Email Address");
							});
							return;
						}
						string strPassword=getText(view,Resource.Id.password,Resource.String.password);
						if(string.IsNullOrEmpty(strPassword)){
							RunOnUiThread (() => progress.Hide ());
							return;
						}
						// Length counts UTF-16 characters, so "1234567" is rejected and "12345678"
						// passes.
						if(strPassword.Length<8)
						{
							RunOnUiThread(()=>{
								progress.Hide ();
								showCustomDialog("Password should be 8 characters or more.");
							});
							return;
						}
						string strExtraState = string.Empty;
						string strExtraPostCode = string.Empty;
						string strExtraCity = string.Empty;
						string strExtraHouse = string.Empty;
						string strExtraStreet = string.Empty;
						string strExtraJobTitle=string.Empty;
						string strTitle=string.Empty;
						// Citizenship defaults to "GB" when the citizenship row is off, or for
						// agencies 3022 and 3049; other agencies must pick one first.
						string strCitizenship = vx.strCit;
						if (string.IsNullOrEmpty (vx.strCit)) {
							if(!Vacancies.bCitz)
							{
								strCitizenship = "GB";
							} else {
								if (Vacancies.nAgency == 3022 || Vacancies.nAgency == 3049) {
									strCitizenship = "GB";
								} else {
									RunOnUiThread(()=>{
										progress.Hide ();
										showCustomDialog("Please select "+this.GetString(Resource.String.citizenship));
									});
									return;
								}
							}
						}
						// Agency 3061 sends the screen value as the postcode. Agencies 3084, 3091
						// and 3094 send the branch number; with none chosen yet, they open the
						// branch screen and stop, so register has to be pressed again after
						// choosing.
						if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094) {
							if (Vacancies.nAgency == 3061) {
								strExtraPostCode = Vacancies.screen.ToString ();
							}
							if (Vacancies.nAgency == 3091 || Vacancies.nAgency == 3084 || Vacancies.nAgency == 3094) {
								if (Vacancies.nBranch == 0) {
									Intent i=new Intent(this,typeof(branch));
									StartActivity(i);
									RunOnUiThread(()=>{
										progress.Hide ();
									});
									return;
								}
								strExtraPostCode = Vacancies.nBranch.ToString ();
							}
						}
						// Agencies 3032 and 3121 need a stored job title before the later checks
						// run.
						if(Vacancies.nAgency == 3032 || Vacancies.nAgency == 3121)
						{
							strExtraJobTitle=NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
							if(string.IsNullOrEmpty(strExtraJobTitle))
							{
								RunOnUiThread(()=>{
									progress.Hide ();
									if (Vacancies.nAgency == 3121) {
										showCustomDialog ("Preferred Sector can not be blank");
									} else {
										showCustomDialog ("Position can not be blank");
									}
								});
								return;
						}
						}
						string strDate="1325376000000";
						// Agency 3121 also needs a parseable date of birth, a title, a sector and
						// a location. Job and location are joined, so "Sam" with "Nurse" and
						// "Leeds" becomes the nickname "Sam!Nurse!Leeds".
						if(Vacancies.nAgency == 3121){
							DateTime dt1970=new DateTime(1970, 1, 1);
							DateTime bdate;
							try {
								bdate = DateTime.Parse (NSUserDefaults.StandardUserDefaults.StringForKey ("Date"));
							} catch {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Please select your DOB");
								});
								return;
							}
							TimeSpan t=new TimeSpan(bdate.Ticks-dt1970.Ticks);
							double ms = t.TotalMilliseconds;
							strDate=ms.ToString();
							strTitle = NSUserDefaults.StandardUserDefaults.StringForKey("Title");
							if(string.IsNullOrEmpty(strTitle))
							{
								RunOnUiThread(()=>{
									progress.Hide ();
									showCustomDialog ("Please select your Title");
								});
								return;
							}
							strExtraJobTitle=NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
							if(string.IsNullOrEmpty(strExtraJobTitle))
							{
								RunOnUiThread(()=>{
									progress.Hide ();
									showCustomDialog ("Please select your Sector");
								});
								return;
							}
							string strLocation=NSUserDefaults.StandardUserDefaults.StringForKey("Location");
							if(string.IsNullOrEmpty(strLocation))
							{
								RunOnUiThread(()=>{
									progress.Hide ();
									showCustomDialog ("Please select your Location");
								});
								return;
							}
							strExtraJobTitle=strExtraJobTitle+"!"+strLocation;
							strNickname = strNickname + "!" + strExtraJobTitle;
						}
						// Agency 3032 appends only the job: "Sam" with "Nurse" becomes
						// "Sam!Nurse".
						if (Vacancies.nAgency == 3032) {
							strExtraJobTitle=NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
							if(string.IsNullOrEmpty(strExtraJobTitle))
							{
								RunOnUiThread(()=>{
									progress.Hide ();
									showCustomDialog ("Please select your Position");
								});
								return;
							}
							strNickname = strNickname + "!" + strExtraJobTitle;
						}
						// bExtra2 requires the job and all four extra keys. The messages show what
						// each key holds for these agencies: PostCode is the previous employer,
						// Address1 the current employer and Address2 the current salary.
						if (Vacancies.bExtra2) {
							strExtraJobTitle = NSUserDefaults.StandardUserDefaults.StringForKey ("CJobTitle");
							if (string.IsNullOrEmpty (strExtraJobTitle)) {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Extra Details Job Title can not be blank");
								});
								return;
							}
							strNickname = strNickname + "!" + strExtraJobTitle;
							strExtraPostCode = NSUserDefaults.StandardUserDefaults.StringForKey ("PostCode");
							if (string.IsNullOrEmpty (strExtraPostCode)) {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Extra Details Previous Employer can not be blank");
								});
								return;
							}
							strExtraCity = NSUserDefaults.StandardUserDefaults.StringForKey ("Town");
							if (string.IsNullOrEmpty (strExtraCity)) {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Extra Details Town can not be blank");
								});
								return;
							}
							strExtraHouse = NSUserDefaults.StandardUserDefaults.StringForKey ("Address1");
							if (string.IsNullOrEmpty (strExtraHouse)) {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Extra Details Current employer can not be blank");
								});
								return;
							}
							strExtraStreet = NSUserDefaults.StandardUserDefaults.StringForKey ("Address2");
							if (string.IsNullOrEmpty (strExtraStreet)) {
								RunOnUiThread (() => {
									progress.Hide ();
									showCustomDialog ("Extra Details Current salary can not be blank");
								});
								return;
							}
						}
						// Same payload as the update handler, except that citizenship comes from
						// the checked strCitizenship and GetWeb gets null instead of this
						// activity.
						string strRegisterRequest=Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=register&Register="+Uri.EscapeDataString("{\"PushToken\":\""+Vacancies.Token+"\",\"extraStateProvince\":\""+HttpUtility.JavaScriptStringEncode(strTitle+"!"+strExtraState)+"\",\"extraDateOfBirth\":\"\\/Date("+strDate+")\\/\",\"extraSex\":\"M\",\"extraPostCode\":\""+HttpUtility.JavaScriptStringEncode(strExtraPostCode)+"\",\"extraCity\":\""+HttpUtility.JavaScriptStringEncode(strExtraCity)+"\",\"extraStreetAddress\":\""+HttpUtility.JavaScriptStringEncode(strExtraStreet)+"\",\"extraHouseNo\":\""+HttpUtility.JavaScriptStringEncode(strExtraHouse)+"\",\"EmailAddress\":\""+HttpUtility.JavaScriptStringEncode(strEmailAddress)+"\",\"First_Name\":\""+HttpUtility.JavaScriptStringEncode(strFirstName)+"\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\""+Vacancies.DeviceId+"\",\"Nickname\":\""+HttpUtility.JavaScriptStringEncode(strNickname)+"\",\"Phone\":\""+HttpUtility.JavaScriptStringEncode(strPhone)+"\",\"Last_Name\":\""+HttpUtility.JavaScriptStringEncode(strLastName)+"\",\"Citizenship\":\""+HttpUtility.JavaScriptStringEncode(strCitizenship)+"\",\"Password\":\""+HttpUtility.UrlEncode(strPassword)+"\"}");
						string strRegisterResponse = Vacancies.GetWeb(strRegisterRequest,null, false);
						if(string.IsNullOrEmpty(strRegisterResponse)){
							RunOnUiThread(()=>progress.Hide());
							return;
						}
						dataresult registerResult=JsonConvert.DeserializeObject<dataresult>(strRegisterResponse );
						User u = null;
						if (registerResult.errorCode==0) {
							u = User.ReadSafe (1);
							if (u == null)
								u = User.New ();
							Vacancies.strGUID = registerResult.data.GUID;
							u.FirstName		= registerResult.data.First_Name;
							u.LastName		= registerResult.data.Last_Name;
							u.Email			= registerResult.data.EmailAddress;
							u.GUID			= registerResult.data.GUID;
							u.Nickname		= registerResult.data.Nickname;
							u.Password		= registerResult.data.Password;
							u.PhoneNo		= strPhone;
							u.Citizenship	= registerResult.data.Citizenship;
							Vacancies.strCitvalue = u.Citizenship;
							Vacancies.strPassword=registerResult.data.Password;
							if(registerResult.data.ExtraDetail!=null && registerResult.data.ExtraDetail.Length>0)
							{
								u.Line1			= registerResult.data.ExtraDetail[0].extraHouseNo;
								u.Line2			= registerResult.data.ExtraDetail[0].extraStreetAddress;
								u.City			= registerResult.data.ExtraDetail[0].extraCity;
								u.PostCode		= registerResult.data.ExtraDetail[0].extraPostCode;
								u.Eligible      =  registerResult.data.extraStateProvince;
								// Nickname parts are copied back as in sign-in: the part after the
								// first '!' becomes CJobTitle.
								if (Vacancies.bExtra2||Vacancies.nAgency==3032 || Vacancies.nAgency == 3121)
								{
									string[] strSplit=null;
									if(registerResult.data.Nickname.IndexOf('!')!=-1) {
										strSplit = registerResult.data.Nickname.Split (new char[]{ '!' });
									}
									if(strSplit.Length>1)
									{
										NSUserDefaults.StandardUserDefaults.SetString(strSplit[1],"CJobTitle");
									} else {
										NSUserDefaults.StandardUserDefaults.SetString (string.Empty, "CJobTitle");
									}
									if ((Vacancies.nAgency != 3032)&&(Vacancies.nAgency != 3121)) {
										NSUserDefaults.StandardUserDefaults.SetString (u.Line1, "Address1");
										NSUserDefaults.StandardUserDefaults.SetString (u.Line2, "Address2");
										NSUserDefaults.StandardUserDefaults.SetString (u.City, "Town");
										NSUserDefaults.StandardUserDefaults.SetString (u.PostCode, "PostCode");
									}
								}
							}
							u.SignedIn = true;
							u.Save ();
							Vacancies.signedin = true;
							Vacancies.strPhoneNo=strPhone;

							if (Vacancies.nAgency == 3084) {
								strRegisterResponse = Vacancies.uploadWeb (Vacancies.strAPI + Vacancies.nAgency.ToString () + "&Request=settings&GUID=" + Vacancies.strGUID, "settings", Vacancies.strExtra,false);
							}

							RunOnUiThread(()=>{
								signout.Visibility = ViewStates.Visible;
								update.Visibility = ViewStates.Visible;
								if (cvspace != null) {
									cvspace.Visibility = ViewStates.Visible;
								}
								if (Vacancies.nAgency != 3065) {
									cv.Visibility = ViewStates.Visible;
								}
								register.Visibility = ViewStates.Gone;
								signin.Visibility = ViewStates.Gone;
								Populate(view,true);
								Enabled (view, Resource.Id.email, false);
								Enabled (view, Resource.Id.password, false);
								if (Vacancies.nLayout == 2) {
									RunOnUiThread(()=>{
										setCustomText(view,Resource.Id.not, Resource.String.signed);
									});
								}
								progress.Hide ();
							});
						}
						else {
							RunOnUiThread(()=>{
								progress.Hide ();
								showCustomDialog(registerResult.errorMessage);
							});
						}
						// Runs on every path that reaches the end, so the progress dialog is
						// hidden after both success and failure.
						RunOnUiThread(()=>progress.Hide ());
					});
			};
			// Starting state, matching OnResume. Signed out enables email and password and hides
			// update and CV. Signed in disables them, shows sign-out and update, and fills the
			// form.
			if (!Vacancies.signedin) {
				signin.Visibility = ViewStates.Visible;
				register.Visibility = ViewStates.Visible;
				update.Visibility = ViewStates.Gone;
				if (cvspace != null) {
					cvspace.Visibility = ViewStates.Gone;
				}
				cv.Visibility = ViewStates.Gone;
				Enabled (view, Resource.Id.email, true);
				Enabled (view, Resource.Id.password, true);
			} else {
				Enabled (view, Resource.Id.email, false);
				Enabled (view, Resource.Id.password, false);
				signout.Visibility = ViewStates.Visible;
				update.Visibility = ViewStates.Visible;
				if (cvspace != null) {
					cvspace.Visibility = ViewStates.Visible;
				}
				if (Vacancies.nAgency != 3065) {
					cv.Visibility = ViewStates.Visible;
				}
				Populate(view,true);
			}
		}
		/// <summary>
		/// Sets a string resource and the shared text colour on the view when it is a TextView; ids
		/// that aren't found or aren't TextViews are skipped. When Vacancies.bPhone is false, the
		/// text size becomes 22.
		/// </summary>
		private void setCustomText(ViewGroup layout,int i,int a)
		{
			if (layout.FindViewById(i) is TextView) {
				TextView t = (layout.FindViewById(i) as TextView);
				if(!Vacancies.bPhone)
				{
					t.TextSize=22;
				}
				t.SetText(a);
				t.SetTextColor(Vacancies.TextColor);
			}

		}
		/// <summary>
		/// Returns the raw text of an EditText. When bValid is true and the field is visible but
		/// empty, it also posts a "Please enter &lt;label&gt;" dialog to the UI thread, since
		/// callers run on worker threads. The empty string is still returned and callers stop on
		/// it; an invisible empty field returns empty with no prompt.
		/// </summary>
		private string getText(ViewGroup layout,int i,int s,bool bValid=true)
		{

			string strRet=((layout.FindViewById(i) as EditText)).Text;
			if(bValid && string.IsNullOrEmpty(strRet) && (layout.FindViewById(i) as EditText).Visibility==ViewStates.Visible){
				RunOnUiThread (() => {
					showCustomDialog("Please enter "+this.GetString(s));
				});
			}
			return strRet;
		}
		/// <summary>
		/// Enables or disables an EditText; used to lock email and password while signed in.
		/// </summary>
		private void Enabled(ViewGroup layout,int i,bool state)
		{
			EditText t = (layout.FindViewById(i) as EditText);
			t.Enabled = state;
		}
		/// <summary>
		/// Writes text into an EditText and restyles it with the shared colour on a transparent
		/// background, so each Populate call also reapplies the style.
		/// </summary>
		private void setText(ViewGroup layout,int i,string s)
		{
			EditText t = (layout.FindViewById(i) as EditText);
			t.Text = s;
			t.SetTextColor(Vacancies.TextColor);
			t.SetBackgroundColor(Android.Graphics.Color.Transparent);
		}
		/// <summary>
		/// Applies labels, colours and sizes to the fixed texts and clears the six input fields;
		/// OnCreate calls it before any state is filled in. The stored job, and for 3121 also
		/// location, title and date, are shown from preferences, and non-phone devices get size-22
		/// text.
		/// </summary>
		private void initTexts(ViewGroup layout)
		{
			if (Vacancies.nLayout == 2) {
				setCustomText(layout, Resource.Id.profiletitle, Resource.String.title);
				if (Vacancies.signedin) {
					setCustomText(layout, Resource.Id.not, Resource.String.notsigned);
				} else {
					setCustomText(layout, Resource.Id.not, Resource.String.signed);
				}
			}
			setCustomText(layout,Resource.Id.firsttitle,Resource.String.first);
			setCustomText(layout,Resource.Id.lasttitle,Resource.String.last);
			setCustomText(layout,Resource.Id.phonetitle,Resource.String.phone);
			setCustomText(layout,Resource.Id.nicktitle,Resource.String.nick);
			setCustomText (layout, Resource.Id.buttons, Resource.String.buttons);
			setCustomText (layout, Resource.Id.emailtitle, Resource.String.email);
			setCustomText (layout, Resource.Id.passwordtitle, Resource.String.password);
			setCustomText(layout,Resource.Id.register,Resource.String.signup);
			setCustomText(layout,Resource.Id.signin,Resource.String.signin);
			setCustomText(layout,Resource.Id.signout,Resource.String.signout);
			setCustomText(layout,Resource.Id.update,Resource.String.update);
			setCustomText(layout,Resource.Id.citizentitle,Resource.String.citizenship);
			(FindViewById(Resource.Id.citizen) as TextView).Text=Vacancies.strCitizen;
			string strJob=NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
			(FindViewById(Resource.Id.job) as TextView).SetTextColor(Vacancies.TextColor);
			if (!string.IsNullOrEmpty (strJob)) {
				(FindViewById(Resource.Id.job) as TextView).Text=strJob;

			}
			if (!Vacancies.bPhone) {
				(FindViewById(Resource.Id.job) as TextView).TextSize=22;
			}
			if (Vacancies.nAgency == 3121) {
				string strLocation = NSUserDefaults.StandardUserDefaults.StringForKey ("Location");
				string strTitle = NSUserDefaults.StandardUserDefaults.StringForKey ("Title");
				string strDate = NSUserDefaults.StandardUserDefaults.StringForKey ("Date");
				(FindViewById (Resource.Id.title) as TextView).Text = strTitle;
				(FindViewById (Resource.Id.title) as TextView).SetTextColor(Vacancies.TextColor);
				(FindViewById (Resource.Id.location) as TextView).Text = strLocation;
				(FindViewById (Resource.Id.location) as TextView).SetTextColor(Vacancies.TextColor);
				(FindViewById (Resource.Id.date) as TextView).Text = strDate;
				(FindViewById (Resource.Id.date) as TextView).SetTextColor(Vacancies.TextColor);
				if (!Vacancies.bPhone) {
					(FindViewById (Resource.Id.location) as TextView).TextSize=22;
					(FindViewById (Resource.Id.date) as TextView).TextSize=22;
					(FindViewById (Resource.Id.title) as TextView).TextSize=22;
				}
			}
			(FindViewById(Resource.Id.citizen) as TextView).SetTextColor(Vacancies.TextColor);
			if (!Vacancies.bPhone) {
				(FindViewById(Resource.Id.citizen) as TextView).TextSize=22;
			}
			ImageView iV = FindViewById (Resource.Id.imageView) as ImageView;
			iV.SetImageResource(Resource.Drawable.arrow);
			if (Vacancies.screen != 0) {
				iV.SetColorFilter (Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
			setText (layout, Resource.Id.first, string.Empty);
			setText(layout,Resource.Id.last, string.Empty);
			setText(layout,Resource.Id.nickname, string.Empty);
			setText(layout,Resource.Id.phone, string.Empty);
			setText(layout,Resource.Id.email, string.Empty);
			setText(layout,Resource.Id.password, string.Empty);
		}
		/// <summary>
		/// Creates each managed dialog once per id. On yes, the password dialog sends a
		/// forgotpassword request with dialogMessage as the email. errorCode 0 reports the password
		/// as sent and any other code an unknown account; an empty reply shows nothing. The message
		/// dialog starts with a placeholder that OnPrepareDialog replaces.
		/// </summary>
		protected override Dialog OnCreateDialog(int id) {
			switch (id) {
			case PASSWORD_DIALOG:
				AlertDialog.Builder builder=new AlertDialog.Builder(this);
				builder.SetMessage ("Send Password Reminder?");
				builder.SetPositiveButton(Resource.String.yes,(a,b)=>
					{

						string strForgot=Vacancies.GetWeb(Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=forgotpassword&email="+HttpUtility.UrlEncode(dialogMessage)  , null,false);
						if(string.IsNullOrEmpty(strForgot)){
							return;
						}
						statusresult s=JsonConvert.DeserializeObject<statusresult>(strForgot);
						if (s.errorCode == 0) {
							showCustomDialog("Your Password has been sent.");
						} else {
							showCustomDialog("The email supplied does not match any known account.");
						}
					});
				builder.SetNegativeButton(Resource.String.no,(a,b)=>
					{
					});
				return builder.Create ();
			case MESSAGE_DIALOG:
				builder=new AlertDialog.Builder(this);
				builder.SetMessage ("                                 ");
				builder.SetPositiveButton(Resource.String.ok,(a,b)=>
					{
					});
				return builder.Create ();
			}
			return base.OnCreateDialog(id);
		}
		/// <summary>
		/// Runs before every showing, so the reused message dialog gets the current dialogMessage
		/// and is remembered for dismissDialog.
		/// </summary>
		protected override void OnPrepareDialog (int id, Dialog dialog,Bundle args)
		{
			if (id == MESSAGE_DIALOG) {
				((AlertDialog)dialog).SetMessage(dialogMessage);
				currentDialog = dialog;
			}
			else {
				base.OnPrepareDialog (id, dialog, args);
			}
		}
		/// <summary>
		/// Closes a showing message dialog, then shows text. Any text containing '@' is treated as
		/// an email address and opens the password reminder instead of a message. That includes a
		/// server error message that quotes an address.
		/// </summary>
		protected void showCustomDialog(string text)
		{
			dismissDialog();
			dialogMessage = text;
			if (text.IndexOf ("@") != -1) {
				ShowDialog (PASSWORD_DIALOG);
			} else {
				ShowDialog (MESSAGE_DIALOG);
			}
		}
		/// <summary>
		/// Only the dialog remembered by OnPrepareDialog is dismissed; the password dialog is not
		/// tracked.
		/// </summary>
		protected void dismissDialog()
		{
			if (currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss();
		}
	}
}
