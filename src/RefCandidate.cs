/*
 * Form to refer a colleague or, when Vacancies.nAgency is 3079, to register a vacancy; the agency
 * number switches the titles, a caption, the thank-you text and the request name. Send requires
 * first name, last name, email and phone, joins all values and the job type with '<br/>' and posts
 * them through Vacancies.uploadWeb. A non-empty reply opens dialog 3. Its OK button returns
 * Result.Ok and closes the form, and its other button rings or shows the agency's first office
 * number. Validation messages share one reusable dialog whose text is set just before display.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using MonoDroid.Dialog;
using Android.Graphics;
using Android.Util;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	[Activity (Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]			
	public class RefCandidate : DialogActivity
	{
		EntryElement First;
		EntryElement Last;
		EntryElement EmailAddress;
		EntryElement PhoneNo;
		EntryElement Title;
		EntryElement Location;

		RadioGroup JobType;

		/// <summary>
		/// The message dialog prepared last, kept so showCustomDialog can dismiss it before showing
		/// new text.
		/// </summary>
		protected Dialog currentDialog;
		private string dialogMessage = null;

		/// <summary>
		/// Dialog ids used here: 2 for messages, 3 after a send, 4 for the sign-in prompt.
		/// </summary>
		protected const int MESSAGE_DIALOG = 2;

		public RefCandidate() : base 	(){

		}

		/// <summary>
		/// ShowDialog builds each id once and then reuses it, so text that changes per display is
		/// set in OnPrepareDialog.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id)
			{
			case 3:
				AlertDialog.Builder exit = new AlertDialog.Builder(this);
					if (Vacancies.nAgency == 3079)
						exit.SetMessage("Thank you for registering, we will contact you within 24 hours.");
					else
						exit.SetMessage("Thank you for Referring.");				
					
					exit.SetPositiveButton (Resource.String.ok, delegate(object o, DialogClickEventArgs a) {
						Intent i = new Intent();
						SetResult(Result.Ok, i);
						Finish();
					});
					exit.SetNegativeButton ("Ring Us", delegate(object o, DialogClickEventArgs a) {
						// Reads the agency's first office; without one there is no number to ring.
						Agency ag = CSObject<Agency, Int32>.ReadSafe(Vacancies.nAgency);
						if (ag == null || ag.Offices.Count == 0)
							return;
						// When Vacancies.IsPhone is false the number is shown in a message;
						// otherwise ActionCall dials it.
						if (!Vacancies.IsPhone(this))
								showCustomDialog("Please Ring "+ag.Offices[0].Telephone);
						else {
							Intent callIntent = new Intent(Intent.ActionCall);
							callIntent.SetData(global::Android.Net.Uri.Parse("tel:"+ag.Offices[0].Telephone));
							StartActivity (callIntent);
						}
					});
				return exit.Create ();

			case 4:
				AlertDialog.Builder join = new AlertDialog.Builder(this);
				join.SetMessage("Please register or login to refer a Colleague.");
				// Besides closing the prompt, this button starts the Social screen.
				join.SetNegativeButton("Close", delegate(object o, DialogClickEventArgs a) {
					Intent i= new Intent(this, typeof(belreria.Social));
					StartActivity (i);
				});
				return join.Create();

			case MESSAGE_DIALOG:
				AlertDialog.Builder alert = new AlertDialog.Builder(this);				
				// This text is replaced by dialogMessage in OnPrepareDialog before each display.
				alert.SetMessage("                                 ");				
				alert.SetPositiveButton(Resource.String.ok, delegate(object o, DialogClickEventArgs a) {
					return ;
				});
				return alert.Create();			}
			return base.OnCreateDialog(id);

		}

		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			switch (id)
			{
			case MESSAGE_DIALOG:
				((AlertDialog) dialog).SetMessage(dialogMessage);
				currentDialog = dialog;
				break;
			default:
				base.OnPrepareDialog(id, dialog, args);
				break;
			}
		}

		/// <summary>
		/// The order matters: any open message is dismissed, the text is stored, and ShowDialog
		/// then runs OnPrepareDialog, which reads dialogMessage.
		/// </summary>
		protected void showCustomDialog(String text) 
		{
			dismissDialog();
			dialogMessage = text;
			ShowDialog(MESSAGE_DIALOG);
		}

		protected void dismissDialog() 
		{
			if ((currentDialog != null) && (currentDialog.IsShowing))
				currentDialog.Dismiss();
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			if (bundle != null)
			{		
				Vacancies.nAgency = bundle.GetInt("Agency");
				Vacancies.TitleColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.AppBar));
				Vacancies.TintColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.TypeTint));
				Vacancies.WindowColorA = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.MainWindowColorA));
				Vacancies.MenuColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.Menu));
				Vacancies.WindowColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.MainWindowColor));
				Vacancies.TextColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.TextColor));
				Vacancies.HeadlineColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.HeadlineColor));
				Vacancies.ButtonColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.ButtonColor));
			}
			// The elements are created before InitializeRoot adds them, and the root is set before
			// base OnCreate; the text view and button are looked up after it.
			First         = new EntryElement ("First Name", "First Name", String.Empty);
			Last          = new EntryElement ("Last Name", "Last Name", String.Empty);
			EmailAddress   = new EntryElement ("Email Address", "Email", String.Empty);
			EmailAddress.EmailAddress = true;
			PhoneNo   = new EntryElement ("Phone No", "Phone", String.Empty);
			PhoneNo.PhoneNumber = true;
			if (Vacancies.nAgency == 3079)
				Title   = new EntryElement ("Job Title", "Title", String.Empty);
			else
				Title   = new EntryElement ("Current Job", "Title", String.Empty);

			Location   = new EntryElement ("Location", "Location", String.Empty);
			// Index 0 preselects the first option, 'Permanent'.
			JobType = new RadioGroup ("desert", 0);

			String AppTitle = "Refer Colleague";
			String Subtitle = "Colleague Details";

			if (Vacancies.nAgency == 3079)
			{
				AppTitle = "Register Vacancy";
				Subtitle = "Vacancy Details";
			}


			InitializeRoot(AppTitle, Subtitle);
			base.OnCreate (bundle);
			TextView tv = FindViewById<TextView>(Resource.Id.textView);
			tv.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;

			Button btn = FindViewById<Button>(Resource.Id.btn);
			btn.Text = "Send";
			btn.SetTextSize (ComplexUnitType.Pt, 6);
			helper.ButtonColor (btn);
			btn.Visibility = ViewStates.Visible;
			// Checks run in field order and stop at the first empty one; title, location and job
			// type are not required.
			btn.Click += delegate {
				string strfn = First.Value;
				if (string.IsNullOrEmpty(strfn)) {
					showCustomDialog("Please enter First Name");
					return ;
				}

				string strln= Last.Value;
				if (string.IsNullOrEmpty(strln)) {
					showCustomDialog("Please enter Last Name");
					return ;
				}
				
				string stremail = EmailAddress.Value;
				if (string.IsNullOrEmpty(stremail)) {
					showCustomDialog("Please enter Email Address");
					return ;
				}
				
				string strphone = PhoneNo.Value;
				if (string.IsNullOrEmpty(strphone)) {
					showCustomDialog("Please enter Phone No");
					return ;
				}

				string strTitle = Title.Value;
				string strLocation = Location.Value;
				string strWhat = JobType.SelectedValue;

				// For 'A', 'B', 'c', '1', title 'D', an empty location and job type 'J', the body
				// is 'A<br/>B<br/>c<br/>1<br/>D<br/><br/>J<br/>'.
				string strbody = 
					strfn + "<br/>" +
					strln + "<br/>" +
					stremail + "<br/>" +
					strphone + "<br/>" +
					strTitle + "<br/>" +
					strLocation + "<br/>" +
					strWhat + "<br/>";

				string strpath = string.Empty;

				// Only the Request value differs, RegVac for agency 3079 and RefCol otherwise; the
				// query follows Vacancies.strAPI and the agency number.
				if (Vacancies.nAgency == 3079)
					strpath = Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=RegVac&GUID="+Vacancies.strGUID+"&DeviceMD5="+Vacancies.DeviceId;
				else
					strpath = Vacancies.strAPI+Vacancies.nAgency.ToString()+"&Request=RefCol&GUID="+Vacancies.strGUID+"&DeviceMD5="+Vacancies.DeviceId;

				String strResult = Vacancies.uploadWeb(strpath,"Details", strbody,false);
				// An empty reply leaves the form open with no message; any other reply counts as
				// sent.
				if (string.IsNullOrEmpty(strResult)) {
					return ;
				}
				else {
					ShowDialog(3);
					return ;
				}
			};				
		}
		void InitializeRoot(String strTitle, String strSub)
		{
			var root = new RootElement (strTitle) {
				new Section (strSub) {
					First, Last, EmailAddress, PhoneNo, Title, Location,
					new RootElement ("Job Type", JobType)    
					
						{ 
							new Section () {
							new RadioElement("Permanent"),
							new RadioElement("Contract"),
						}
					}
				}
			};
			Root = root;    
		}
	}
}
