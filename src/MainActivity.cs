/*
 * Builds and drives the home screen. OnCreate picks a layout and tile images from
 * Vacancies.nLayout and the agency code nAgency, loads a shared background and wires each tile's
 * Click to another activity, a contact record or a web page. It then either downloads the local
 * database on first run or opens it to read agency and user records and add count badges. State
 * lives in static Vacancies fields, so the tile switch must set Vacancies.ib and nb before the
 * BadgeViews are built. OnResume refreshes backgrounds and badges; dialogs go through ShowDialog
 * ids handled by OnCreateDialog and OnPrepareDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using datamap;
using Android.Net;

using Android.Graphics;
using CoolStorage = Vici.CoolStorage;

namespace belreria
{
    /// <summary>
    /// Portrait-only home activity; it also acts as a touch listener whose answer depends on the
    /// orientation recorded in OnConfigurationChanged.
    /// </summary>
    [Activity(Label = "Home", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : ActivityA, View.IOnTouchListener
    {
		/// <summary>
		/// The dialog last passed through OnPrepareDialog for ids 1, 2, 3 or 9; dismissDialog
		/// closes it before another dialog is shown, and it stays null until the first such dialog.
		/// </summary>
		protected Dialog currentDialog;
		/// <summary>
		/// Text that the show helpers set before calling ShowDialog; OnPrepareDialog copies it into
		/// dialogs 1, 2, 3 and 9, and dialog 5 reads it when it is created.
		/// </summary>
		private string dialogMessage;
		/// <summary>
		/// First http or https token cut from the saved message in OnCreate; dialog 5's Yes button
		/// opens it. Several click handlers declare a local strLink that hides this field.
		/// </summary>
		private string strLink;
		/// <summary>
		/// Same id as the exit dialog in OnCreateDialog, so the MESSAGE_DIALOG case in
		/// OnPrepareDialog is the exit dialog.
		/// </summary>
		protected const int MESSAGE_DIALOG = 2;
		/// <summary>
		/// Root scroll view of whichever layout OnCreate set; OnResume resets its background, and
		/// it is null until OnCreate has looked it up.
		/// </summary>
		ScrollView sv;

		/// <summary>
		/// Starts as portrait and is updated only by OnConfigurationChanged; OnTouch reads it.
		/// </summary>
		private Android.Content.Res.Orientation orientation = Android.Content.Res.Orientation.Portrait;
		public MainActivity():base()
        {
        }
				
		/// <summary>
		/// Android calls this the first time each id is shown and keeps the dialog for later shows.
		/// Ids: 9 offers Social, 1 is OK only, 2 ends the process, 3 offers to call the agency, 4
		/// asks to discard changes, 5 offers to open strLink; any other id goes to the base class.
		/// </summary>
		protected override Dialog OnCreateDialog(int id)
		{
			switch (id) {
				case 9:
					var alertDialog = new AlertDialog.Builder(this);
					alertDialog.SetMessage("                                 ");
					// OK opens the Social activity; SingleTop reuses an instance already at the
					// top of the task instead of stacking another.
					alertDialog.SetPositiveButton(Resource.String.Ok, (a,b) => {
						var intent = new Intent(this, typeof(Social));
						intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
						StartActivity(intent);
					});
					return alertDialog.Create();
				case 1:
					var alertDialog2 = new AlertDialog.Builder(this);
					alertDialog2.SetMessage("                                 ");
					alertDialog2.SetPositiveButton(Resource.String.Ok, (a,b) => {});
					return alertDialog2.Create();
				case 2:
					var alertDialog3 = new AlertDialog.Builder(this);
					alertDialog3.SetMessage("                                 ");
					alertDialog3.SetPositiveButton(Resource.String.Ok, (a,b) => {
						// Ends the app's own process; showexit uses this dialog when there is no
						// database and no network to fetch one.
						Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
					});
					return alertDialog3.Create();
				case 3:
					var alertDialog4 = new AlertDialog.Builder(this);
					alertDialog4.SetMessage("                                 ");
					alertDialog4.SetPositiveButton(Resource.String.YesPlease, (a,b) => {
						// Reads the agency row keyed by nAgency and dials the first office's
						// telephone with ActionCall, so the agency needs at least one office.
						Agency agency = CoolStorage.CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
						Intent intent = new Intent(Intent.ActionCall);
						intent.SetData(Android.Net.Uri.Parse("tel:"+agency.Offices[0].Telephone));
						StartActivity(intent);
					});
					alertDialog4.SetNegativeButton(Resource.String.NoThanks, (a,b) => {
					});
					return alertDialog4.Create();
				case 4:
					var alertDialog5 = new AlertDialog.Builder(this);
					alertDialog5.SetMessage("Unsent Changed will be lost. Are you sure you want to discard your changes?");
					// Yes copies m_Hoursy back into m_Hoursx, calls Vacancies.Update and clears
					// bSend so OnResume stops asking; No reopens the availability screen instead.
					alertDialog5.SetPositiveButton(Resource.String.YesPlease, (a,b) => {
						Vacancies.m_Hoursx = Vacancies.m_Hoursy;
						Vacancies.Update();
						Vacancies.bSend = false;
					});
					alertDialog5.SetNegativeButton(Resource.String.NoThanks, (a,b) => {
						var intent = new Intent(this, typeof(availability));
						intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
						StartActivity(intent);
					});
					return alertDialog5.Create();
				case 5:
					var alertDialog6 = new AlertDialog.Builder(this);
					// The message is read from dialogMessage only here, when the dialog is first
					// built; OnPrepareDialog does not refresh id 5.
					alertDialog6.SetMessage(dialogMessage);
					alertDialog6.SetPositiveButton(Resource.String.YesPlease, (a,b) => {
						var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
						StartActivity(intent);
					});
					alertDialog6.SetNegativeButton(Resource.String.NoThanks, (a,b) => {
					});
					return alertDialog6.Create();
				default:
					return base.OnCreateDialog(id);
			}

		}

		/// <summary>
		/// Runs before every show, including repeats of a cached dialog. For ids 2, 9, 1 and 3 it
		/// puts the current dialogMessage in and records the dialog so dismissDialog can close it;
		/// ids 4 and 5 pass to the base class unchanged.
		/// </summary>
		protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
		{
			switch (id) {
				case MESSAGE_DIALOG:
				case 9:
				case 1:
				case 3:
					((AlertDialog)dialog).SetMessage(dialogMessage);
					currentDialog = dialog;
					break;
				default:
					base.OnPrepareDialog(id, dialog, args);
					break;
			}
		}

		/// <summary>
		/// Closes the recorded dialog, stores the text and shows dialog i; the text reaches the
		/// dialog only for ids that OnPrepareDialog handles. It is called with 9 to ask for a login
		/// that leads to Social.
		/// </summary>
		protected void showCustomDialog(String text, int i)
		{
			dismissDialog();
			dialogMessage = text;
            this.ShowDialog(i);
		}
		
		/// <summary>
		/// Shows the text in dialog 1, whose OK button only closes it.
		/// </summary>
		protected void showCustomDialog(String text)
		{
			dismissDialog();
			dialogMessage = text;
            this.ShowDialog(1);
		}

		/// <summary>
		/// Shows the text in dialog 2, whose OK button ends the process.
		/// </summary>
		protected void showexit(String text)
		{
			dismissDialog();
			dialogMessage = text;
            this.ShowDialog(2);
		}
		
		/// <summary>
		/// Shows the text in dialog 3, whose Yes button dials the agency's first office.
		/// </summary>
		protected void shownumber(String text)
		{
			dismissDialog();
			dialogMessage = text;
            this.ShowDialog(3);
		}

		
		/// <summary>
		/// Closes only the dialog that OnPrepareDialog last recorded, and only while it is showing,
		/// so a dialog with id 4 or 5 is left open.
		/// </summary>
		protected void dismissDialog()
		{
			if(currentDialog != null && currentDialog.IsShowing)
				currentDialog.Dismiss();
		}
						
		/// <summary>
		/// Vacancies.Menus fills the menu; returning true lets Android display it.
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
            return true;
		}
		/// <summary>
		/// Runs each time the screen comes back to the foreground, after OnCreate on first start,
		/// to resync what other screens may have changed.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
			// bSend is set elsewhere while edits remain unsent; dialog 4 asks whether to discard
			// them.
			if (Vacancies.bSend)
					this.ShowDialog(4);
			if (sv != null)
			{
				// Clears the drawable first, then sets background2 for agency 3009 and the shared
				// background for every other agency; both were loaded in OnCreate.
				sv.SetBackgroundDrawable(null);
				if (Vacancies.nAgency == 3009) 
						sv.SetBackgroundDrawable(Vacancies.background2);
				else
				{
						sv.SetBackgroundDrawable(Vacancies.background);
				}
			}
			string strBadge = string.Empty;
			// bv exists only once OnCreate has opened the database. GetBadge recomputes nBadge,
			// and single digits get a space on each side so the badge is wider: 7 becomes " 7 ",
			// 12 stays "12". A zero count hides the badge.
			if (Vacancies.bv != null)
			{
				System.Console.WriteLine("Here");
				Vacancies.GetBadge();  
				strBadge = Vacancies.nBadge.ToString();
				if (Vacancies.nBadge < 10)
				{
					strBadge = " " + strBadge + " ";
				}
				Vacancies.bv.Text = strBadge;
				if (Vacancies.nBadge == 0)
					Vacancies.bv.hide();
				else
					Vacancies.bv.show();
			}
			// Layout 2 never gets a news badge; for other layouts nv is refreshed from newBadge
			// with the same padding and shown only when the count is not zero.
			if ((Vacancies.nLayout != 2) && (Vacancies.nv != null))
			{
				Vacancies.GetNewBadge();  
				strBadge = Vacancies.newBadge.ToString();
				if (Vacancies.newBadge < 10)
				{
					strBadge = " " + strBadge + " ";
				}
				Vacancies.nv.Text = strBadge;
				if (Vacancies.newBadge != 0)
					Vacancies.nv.show();
				else
					Vacancies.nv.hide();
			}
			// For agency 3121, slot 13 alone is tested, then the bitmaps in slots 13 to 16 are
			// recycled and cleared so the LayoutView calls below load fresh images into them.
			if ((Vacancies.nAgency == 3121) && ((Vacancies.images[13] != null)))
			{
				Vacancies.images[13].Recycle();
				Vacancies.images[13] = null;
				Vacancies.images[14].Recycle();
				Vacancies.images[14] = null;
				Vacancies.images[15].Recycle();
				Vacancies.images[15] = null;
				Vacancies.images[16].Recycle();
				Vacancies.images[16] = null;
			}
			if (Vacancies.nAgency == 3121)
			{
				// ballowed selects the "s" image set; repeating this on resume lets the tiles
				// follow a change to ballowed made after OnCreate.
				if (Vacancies.ballowed)
				{
					helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2s.png", 13);
					helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3s.png", 14);
					helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4s.png", 15);
					helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5s.png", 16);
				}
				else
				{
					helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
					helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
					helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
					helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5.png", 16);
				}
			}

		}
		
		/// <summary>
		/// Reports the touch as not consumed only in landscape on a display taller than 320 pixels;
		/// in every other case it returns true and consumes it.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			if(orientation == Android.Content.Res.Orientation.Landscape && (Resources.DisplayMetrics.HeightPixels > 320) )
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Menu handling is shared code; the item id is passed on with a third argument of 0.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 0);
			return true;
		}
						
		/// <summary>
		/// Stores the new orientation for OnTouch after the base class has handled the change.
		/// </summary>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) 
		{ 
			base.OnConfigurationChanged(newConfig); 
			this.orientation = newConfig.Orientation; 
		}
		/// <summary>
		/// The centred toast appears each time the activity becomes visible; the logo's Click
		/// handler in OnCreate is what refreshes the data.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			Toast toast = Toast.MakeText(this, "Press our logo for updates.", ToastLength.Long);
			toast.SetGravity(GravityFlags.Center, 0, 0);
			toast.Show();
		}
		/// <summary>
		/// Order matters here: window features before content, the layout switch before the
		/// click-wiring switch, and both before the badges that attach to Vacancies.ib and nb.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{			
			// The no-title feature must be requested before any content view is set, and it is
			// only requested below Honeycomb.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) 
				RequestWindowFeature(WindowFeatures.NoTitle);
			Caption = string.Empty;
			base.OnCreate(bundle);
			RequestedOrientation = ScreenOrientation.Portrait;
			this.Window.AddFlags(WindowManagerFlags.Dither);
			// Screen number 0 gives an empty prefix and postfix; any other number gives prefix "B"
			// plus that number, so screen 2 loads "B2mainBg.png" and screen 0 loads "mainBg.png".
			// strPrefix is also used for layout 5 tile names and is flipped by agency 3009's fifth
			// tile.
			string strPostFix = Vacancies.screen.ToString();
			string strPrefix = "B";
			if (strPostFix == "0")
			{
				strPostFix = string.Empty;
				strPrefix = string.Empty;
			}
			
			// ballowed comes from the stored "Allowed" flag and later selects tile images for
			// agency 3121.
			Vacancies.ballowed = NSUserDefaults.StandardUserDefaults.BoolForKey("Allowed");
			if (Vacancies.nAgency == 3049)
			{
				// The badge colour must be set before the BadgeViews are built at the end of
				// OnCreate, since they take DEFAULT_BADGE_COLOR then.
				BadgeView.DEFAULT_BADGE_COLOR = Vacancies.TintColor;
			}
			// Each layout case sets the content view and loads images into fixed cache slots: 10
			// for the top logo and 11 to 16 for tiles in order. The LayoutView variants take a
			// view id, a file name and a slot, some also a scale factor.
			switch(Vacancies.nLayout)
			{
				case 1:
					// Layout 1 uses activity_main for every agency except 3023, 3079 and 3061,
					// which get activity_main2 with a scaled logo height.
					if((Vacancies.nAgency != 3023 && Vacancies.nAgency != 3079) && Vacancies.nAgency != 3061)
					{
						SetContentView (Resource.Layout.activity_main);
						if (Vacancies.nAgency != 3023)
							helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					}
					else
					{
						// The logo height scales from a 640-pixel design width: a 1080-pixel
						// screen gives 1.6875, times 0.88 without a menu button gives 1.485, so
						// 260 becomes 386 for 3023 and 213 becomes 316 otherwise after truncation.
						SetContentView (Resource.Layout.activity_main2);
						ImageView iv = FindViewById<ImageView>(Resource.Id.imageView3);	
						var metrics = this.Resources.DisplayMetrics;
						double dScaleWidth = (((double)metrics.WidthPixels/(double)640));
						double d = dScaleWidth;
						if(! helper.HasMenuButton(this))
							d *= 0.88;
						if (Vacancies.nAgency == 3023)
							iv.LayoutParameters.Height = (int)(260 * d);
						else
							iv.LayoutParameters.Height = (int)(213 * d);
					}
				    // Agencies 3061 and 3023 use screen-specific tile images, so screen 1 loads
				    // "B1btnMain0.png"; for other agencies the prefix is empty.
				    string strPrefixx = string.Empty;
					if (Vacancies.nAgency == 3061 || Vacancies.nAgency == 3023)
					{
						strPrefixx = "B" + Vacancies.screen.ToString();
						// Only slot 11 is tested before slots 11 to 15 are recycled and cleared,
						// so the screen-specific images are loaded instead of cached ones.
						if (Vacancies.images[11]!= null)
						{
							Vacancies.images[11].Recycle();
							Vacancies.images[11] = null;
							Vacancies.images[12].Recycle();
							Vacancies.images[12] = null;
							Vacancies.images[13].Recycle();
							Vacancies.images[13] = null;
							Vacancies.images[14].Recycle();
							Vacancies.images[14] = null;
							Vacancies.images[15].Recycle();
							Vacancies.images[15] = null;
						}
						
					}
					// Agency 3023 frees the cached logo in slot 10 and reloads it under its
					// screen-specific name.
					if (Vacancies.nAgency == 3023)
					{
						if (Vacancies.images[10] != null)
						{
							Vacancies.images[10].Recycle();
							Vacancies.images[10] = null;
						}
						helper.LayoutView(this, Resource.Id.imageView3, "B"  + Vacancies.screen.ToString() +"mainTop.png", 10);
					}
					helper.LayoutView(this, Resource.Id.imageButton1, strPrefixx +"btnMain0.png", 11);
					helper.LayoutView(this, Resource.Id.imageButton2, strPrefixx + "btnMain1.png", 12);
					helper.LayoutView(this, Resource.Id.btnMain2, strPrefixx + "btnMain2.png", 13);
					helper.LayoutView(this, Resource.Id.btnMain3, strPrefixx + "btnMain3.png", 14);
					helper.LayoutView(this, Resource.Id.btnMain4, strPrefixx + "btnMain4.png", 15);
					break;
				// Layouts 2 and 8 have the same layout file and four tiles sized by LayoutView2.
				case 2:
					SetContentView (Resource.Layout.activity_main3);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView2(this, Resource.Id.imageButton1, "btnMain0.png", 11);
					helper.LayoutView2(this, Resource.Id.imageButton2, "btnMain1.png", 12);
					helper.LayoutView2(this, Resource.Id.btnMain2, "btnMain2.png", 13);
					helper.LayoutView2(this, Resource.Id.btnMain3, "btnMain3.png", 14);
					break;
				// Layouts 3 and 6 share activity_main4 and six tiles; they differ only in the
				// scale passed to LayoutView3, 0.35 against 0.4.
				case 3:
					SetContentView (Resource.Layout.activity_main4);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView3(this, Resource.Id.imageButton1, "btnMain0.png", 11, 0.35f);
					helper.LayoutView3(this, Resource.Id.imageButton2, "btnMain1.png", 12, 0.35f);
					helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, 0.35f);
					helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3.png", 14, 0.35f);
					helper.LayoutView3(this, Resource.Id.btnMain4, "btnMain4.png", 15, 0.35f);
					helper.LayoutView3(this, Resource.Id.btnMain5, "btnMain5.png", 16, 0.35f);
					break;
				case 6:
					SetContentView (Resource.Layout.activity_main4);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView3(this, Resource.Id.imageButton1, "btnMain0.png", 11, 0.4f);
					helper.LayoutView3(this, Resource.Id.imageButton2, "btnMain1.png", 12, 0.4f);
					helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, 0.4f);
					helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3.png", 14, 0.4f);
					helper.LayoutView3(this, Resource.Id.btnMain4, "btnMain4.png", 15, 0.4f);
					helper.LayoutView3(this, Resource.Id.btnMain5, "btnMain5.png", 16, 0.4f);
					break;
				// Tiles 0 to 4 take strPrefix, "B" unless the screen is 0, while tile 5 always
				// uses the plain file name.
				case 5:
					SetContentView (Resource.Layout.activity_main6);
					helper.LayoutView4(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView6(this, Resource.Id.imageButton1, strPrefix + "btnMain0.png", 11, 0.6f);
					helper.LayoutView6(this, Resource.Id.imageButton2, strPrefix + "btnMain1.png", 12, 0.6f);
					helper.LayoutView6(this, Resource.Id.btnMain2, strPrefix + "btnMain2.png", 13, 0.6f);
					helper.LayoutView6(this, Resource.Id.btnMain3, strPrefix + "btnMain3.png", 14, 0.6f);
					helper.LayoutView6(this, Resource.Id.btnMain4, strPrefix + "btnMain4.png", 15, 0.6f);
					helper.LayoutView6(this, Resource.Id.btnMain5, "btnMain5.png", 16, 0.6f);
					break;
				case 7:
					SetContentView (Resource.Layout.activity_main);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView(this, Resource.Id.imageButton1, "btnMain0.png", 11);
					helper.LayoutView(this, Resource.Id.imageButton2, "btnMain1.png", 12);
					helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
					helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
					helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
					break;
				case 8:
					SetContentView (Resource.Layout.activity_main3);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView2(this, Resource.Id.imageButton1, "btnMain0.png", 11);
					helper.LayoutView2(this, Resource.Id.imageButton2, "btnMain1.png", 12);
					helper.LayoutView2(this, Resource.Id.btnMain2, "btnMain2.png", 13);
					helper.LayoutView2(this, Resource.Id.btnMain3, "btnMain3.png", 14);
					break;
				// Layout 10 uses text tiles; the spaces inside some labels widen those buttons.
				case 10:
					SetContentView (Resource.Layout.activity_main8);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutTextButton(this, Resource.Id.textView8, "       Current Vacancies       ");
					helper.LayoutTextButton(this, Resource.Id.textView9, "Job Applications");
					helper.LayoutTextButton(this, Resource.Id.textView10, "      News      ");
					helper.LayoutTextButton(this, Resource.Id.textView11, "Profile & Settings");
					helper.LayoutTextButton(this, Resource.Id.textView12, "About & Contacts");
					break;
				// As in OnResume, agency 3121 first frees slots 13 to 16 and then picks the "s"
				// images when ballowed is set.
				case 9:
					SetContentView (Resource.Layout.activity_main9);
					helper.LayoutView(this, Resource.Id.imageView3, "mainTop.png", 10);
					helper.LayoutView(this, Resource.Id.imageButton1, "btnMain0.png", 11);
					helper.LayoutView(this, Resource.Id.imageButton2, "btnMain1.png", 12);
					if (Vacancies.nAgency == 3121 && (Vacancies.images[13] != null))
					{
						Vacancies.images[13].Recycle();
						Vacancies.images[13] = null;
						Vacancies.images[14].Recycle();
						Vacancies.images[14] = null;
						Vacancies.images[15].Recycle();
						Vacancies.images[15] = null;
						Vacancies.images[16].Recycle();
						Vacancies.images[16] = null;
					}
					if (Vacancies.nAgency == 3121 && Vacancies.ballowed)
					{
						helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2s.png", 13);
						helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3s.png", 14);
						helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4s.png", 15);
						helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5s.png", 16);
					}
					else
					{
						helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
						helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
						helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
						helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5.png", 16);
					}
					break;
			}
			
			// Every layout must contain scrollView1, since its background is set below without a
			// null check.
			sv = FindViewById<ScrollView>(Resource.Id.scrollView1);
			// The backgrounds live in static fields so they survive between activity instances;
			// only a change of screen since the last OnCreate recycles the bitmap and forces a
			// reload below.
			if (Vacancies.screen != Vacancies.nLastScreen)
			{
				if (Vacancies.background!= null)
					Vacancies.background.Bitmap.Recycle();
				System.GC.Collect();
				Vacancies.background = null;
			}
			// background2 is used only by agency 3009 and is loaded once, then kept.
			if (Vacancies.nAgency == 3009 && Vacancies.background2== null)
				Vacancies.background2 = new BitmapDrawable(helper.LayoutImage(this, "wmainBg.png"));
			// Agency 3023 always uses "BmainBg.png"; others build the name from prefix and
			// postfix, such as "B2mainBg.png" for screen 2.
			if (Vacancies.background== null)
			{
				if (Vacancies.nAgency == 3023)
					Vacancies.background = new BitmapDrawable(helper.LayoutImage(this, "BmainBg.png"));
				else
					Vacancies.background = new BitmapDrawable(helper.LayoutImage(this, strPrefix + strPostFix + "mainBg.png"));
			}
			if (Vacancies.nAgency != 3009)
				sv.SetBackgroundDrawable(Vacancies.background);
			else
				sv.SetBackgroundDrawable(Vacancies.background2);

			// Remembering the screen lets the next OnCreate keep the cached background when the
			// screen is the same.
			Vacancies.nLastScreen = Vacancies.screen;
			Vacancies.CheckDeviceId(this);
			Vacancies.bPhone = Vacancies.IsPhone(this);
			ImageView img = FindViewById<ImageView>(Resource.Id.imageView3);
			// Tapping the logo calls CheckAllowed and then helper.updatedata; the toast in OnStart
			// points users at this.
			img.Click += (a,b) => {
					Vacancies.CheckAllowed();
					helper.updatedata(this);
			};
			ImageButton ib;
			// Wires each tile's Click for the current layout. Vacancies.ib becomes the view under
			// the job badge and Vacancies.nb the view under the news badge. Handlers read nAgency
			// and signedin when tapped, not when wired.
			switch(Vacancies.nLayout)
			{
				case 6:
					ib = FindViewById<ImageButton>(Resource.Id.imageButton1);
					Vacancies.ib = ib;
					ib.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(joblist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					ImageButton ib2;
					ib2 = FindViewById<ImageButton>(Resource.Id.imageButton2);
					ib2.Click += (a,b) => {
							var intent = new Intent(this, typeof(availability));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					ImageButton ib3;
					ib3 = FindViewById<ImageButton>(Resource.Id.btnMain2);
					ib3.Click += (a,b) => {
						Intent intent = null;
						// News rule used by many tiles: more than one news category opens
						// newslist; exactly one stores its CatID in NewsCatID and opens storylist
						// directly; with none the tap does nothing.
						if (Vacancies.nAgency == 3002)
						{
							if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
							{
								intent = new Intent(this, typeof(newslist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
							else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
							{
								Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
								intent = new Intent(this, typeof(storylist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
						}
						else
						{
							// Signed-in users go to their profile settings; everyone else goes to
							// the Social sign-in screen.
							if (Vacancies.signedin)
									intent = new Intent(this, typeof(profilesettings));
							else
									intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib4;
					ib4 = FindViewById<ImageButton>(Resource.Id.btnMain3);
					ib4.Click += (a,b) => {
						Intent intent = null;
						if (Vacancies.nAgency == 3002)
						{
							if (Vacancies.signedin)
									intent = new Intent(this, typeof(profilesettings));
							else
									intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							// Finds a contact row by its exact Title; when no row matches, the tap
							// does nothing.
							Contact contact = CoolStorage.CSObject<Contact>.All().Where("Title ='Refer a Candidate'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
						}
					};
					ImageButton ib5;
					ib5 = FindViewById<ImageButton>(Resource.Id.btnMain4);
					ib5.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					ImageButton ib6;
					ib6 = FindViewById<ImageButton>(Resource.Id.btnMain5);
					// For agency 3002 the news badge sits on the third tile, which opens news for
					// that agency; for others it sits on the sixth tile.
					if (Vacancies.nAgency == 3002)
						Vacancies.nb = ib3;
					else
						Vacancies.nb = ib6;
					ib6.Click += (a,b) => {
						if (Vacancies.nAgency == 3002)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Follow Us'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
							else
							{
								// Falls back to a Twitter page named after Vacancies.Twitter with
								// "from:" removed, so "from:name" becomes the page for "name".
								string strLink = "https://twitter.com/"+ Vacancies.Twitter.Replace("from:", string.Empty);
								var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
								StartActivity(intent);
							}
						}
						else if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
						{
							var intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
						{
							Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
							var intent = new Intent(this, typeof(storylist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					break;
				case 1:
				case 5:
				case 7:
				case 9:
					ImageButton ib7;
					ib7 = FindViewById<ImageButton>(Resource.Id.imageButton1);
					ImageButton ib8;
					ib8 = FindViewById<ImageButton>(Resource.Id.imageButton2);
					// Agency 3079 swaps the first two tiles: the first opens news and carries the
					// news badge, the second opens search and carries the job badge.
					if (Vacancies.nAgency == 3079)
					{
						Vacancies.nb = ib7;
						Vacancies.ib = ib8;
					}
					else
						Vacancies.ib = ib7;
					// First tile: news for 3079, search for 3083, IndustrySelection for the listed
					// agencies, and the job list for any other agency.
					ib7.Click += (a,b) => {
						if (Vacancies.nAgency == 3079)
						{
							Intent intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 3083)
						{
							Intent intent = new Intent(this, typeof(search));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 3004 || Vacancies.nAgency == 3108 || Vacancies.nAgency == 3101 || Vacancies.nAgency == 3054 || Vacancies.nAgency == 3095)
						{
							Intent intent = new Intent(this, typeof(IndustrySelection));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(joblist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					// Second tile: availability for 3095, 3101 and 3110, the news rule for 3075,
					// search for 3079, and job applications otherwise.
					ib8.Click += (a,b) => {
						if (Vacancies.nAgency == 3095 || Vacancies.nAgency == 3101 || Vacancies.nAgency == 3110)
						{
							Intent intent = new Intent(this, typeof(availability));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 3075)
						{
							if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
							{
								Intent intent = new Intent(this, typeof(newslist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
							else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
							{
								Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
								Intent intent = new Intent(this, typeof(storylist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
						}
						else if (Vacancies.nAgency == 3079)
						{
							Intent intent = new Intent(this, typeof(search));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib11;
					ib11 = FindViewById<ImageButton>(Resource.Id.btnMain2);
					// The third tile carries the news badge unless the agency is listed here; for
					// 3105, 3018, 3054, 2989 and 3121 this case leaves Vacancies.nb as it already
					// was.
					if (Vacancies.nAgency != 3105 && Vacancies.nAgency != 3018 && Vacancies.nAgency != 3075 && Vacancies.nAgency != 3079
						 && Vacancies.nAgency != 3054 && Vacancies.nAgency != 2989 && Vacancies.nAgency != 3121)
						Vacancies.nb = ib11;
						// This check is a separate statement, not part of the if above, and moves
						// the news badge to the second tile for 3075.
						if (Vacancies.nAgency == 3075)
							Vacancies.nb = ib8;
					// Third tile: profile or sign-in for the first group, catfilterlist for 2989,
					// a fixed web page for 3105, and the news rule otherwise.
					ib11.Click += (a,b) => {
						if (Vacancies.nAgency == 3018 || Vacancies.nAgency == 3075 || Vacancies.nAgency == 3054 || Vacancies.nAgency == 3079 || Vacancies.nAgency == 3121)
						{
							Intent intent  = null;
							if (Vacancies.signedin)
								intent = new Intent(this, typeof(profilesettings));
							else
								intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 2989) 
						{
							Intent intent = new Intent(this, typeof(catfilterlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}else if (Vacancies.nAgency == 3105)
						{
							string strLink = "http://www.portal-one.example/";
							var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
							StartActivity(intent);
						}
						else if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
						{
							Intent intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
						{
							Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
							Intent intent = new Intent(this, typeof(storylist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib12;
					ib12 = FindViewById<ImageButton>(Resource.Id.btnMain3);
					// Fourth tile: job applications for 3079, contact categories for 3018, 3054
					// and 3075, and profile or sign-in otherwise.
					ib12.Click += (a,b) => {
						if (Vacancies.nAgency == 3079)
						{
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 3018 || Vacancies.nAgency == 3054 || Vacancies.nAgency == 3075)
						{
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent  = null;
							if (Vacancies.signedin)
								intent = new Intent(this, typeof(profilesettings));
							else
								intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib13;
					ib13 = FindViewById<ImageButton>(Resource.Id.btnMain4);
					// Fifth tile: the "Refer a Friend" contact for 3121 when ballowed, "Follow Us"
					// or the Twitter page for 3018, 3054 and 3075, and contact categories
					// otherwise.
					ib13.Click += (a,b) => {
						if (Vacancies.nAgency == 3121 && Vacancies.ballowed)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Refer a Friend'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
						}
						else if (Vacancies.nAgency == 3018 || Vacancies.nAgency == 3054 || Vacancies.nAgency == 3075)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Follow Us'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
							else
							{
								string strLink = "https://twitter.com/"+ Vacancies.Twitter.Replace("from:", string.Empty);
								var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
								StartActivity(intent);
							}
						}
						else
						{
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib40;
					// The sixth tile gets a handler only for 3009 and the listed agencies. For
					// 3009 each tap flips the captured strPrefix between "W" and empty, frees
					// slots 11 to 16, and reloads tiles 0 to 4 under the new names.
					if (Vacancies.nAgency == 3009)
					{
						ib40 = FindViewById<ImageButton>(Resource.Id.btnMain5);
						ib40.Click += (a,b) => {
								if(strPrefix == "W")
									strPrefix = string.Empty;
								else
									strPrefix = "W";
								// The loop checks each slot, unlike the fixed slot lists
								// elsewhere, so partly filled caches are handled.
								for(int index = 11; index < 17; index++)
								{
									if ((Vacancies.images[index]!= null))
									{
										Vacancies.images[index].Recycle();
										Vacancies.images[index] = null;
									}
								}
								helper.LayoutView4(this, Resource.Id.imageButton1, strPrefix +"btnMain0.png", 11);
								helper.LayoutView4(this, Resource.Id.imageButton2, strPrefix + "btnMain1.png", 12);
								helper.LayoutView4(this, Resource.Id.btnMain2, strPrefix + "btnMain2.png", 13);
								helper.LayoutView4(this, Resource.Id.btnMain3, strPrefix + "btnMain3.png", 14);
								helper.LayoutView4(this, Resource.Id.btnMain4, strPrefix + "btnMain4.png", 15);
						};
					}
					else if (Vacancies.nAgency == 3085 || Vacancies.nAgency == 3117 || Vacancies.nAgency == 3101 || Vacancies.nAgency == 3075 || Vacancies.nAgency == 3100
						 || Vacancies.nAgency == 3105 || Vacancies.nAgency == 3104 || Vacancies.nAgency == 3102 || Vacancies.nAgency == 3063 || Vacancies.nAgency == 3094
						  || Vacancies.nAgency == 3121)
					{
						ib40 = FindViewById<ImageButton>(Resource.Id.btnMain5);
						ib40.Click += (a,b) => {
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Follow Us'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
						};
					}
					break;
				// Layout 10 uses text tiles; the first carries the job badge and the third, which
				// follows the news rule, the news badge.
				case 10:
					TextView tv2;
					tv2 = FindViewById<TextView>(Resource.Id.textView8);
					Vacancies.ib = tv2;
					tv2.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(joblist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					TextView tv3;
					tv3 = FindViewById<TextView>(Resource.Id.textView9);
					tv3.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					TextView tv4;
					tv4 = FindViewById<TextView>(Resource.Id.textView10);
					tv4.Click += (a,b) => {
						if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
						{
							Intent intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
						{
							Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
							Intent intent = new Intent(this, typeof(storylist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					Vacancies.nb = tv4;
					TextView tv5;
					tv5 = FindViewById<TextView>(Resource.Id.textView11);
					tv5.Click += (a,b) => {
						Intent intent  = null;
						if (Vacancies.signedin)
							intent = new Intent(this, typeof(profilesettings));
						else
							intent = new Intent(this, typeof(Social));
						intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
						StartActivity(intent);
					};
					TextView tv6;
					tv6 = FindViewById<TextView>(Resource.Id.textView12);
					tv6.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
					};
					break;
				// Layouts 2 and 8 set only the job badge anchor here; layout 2 gets no news badge
				// at the end, while layout 8 uses whatever nb already holds.
				case 2:
				case 8:
					ImageButton ib14;
					ib14 = FindViewById<ImageButton>(Resource.Id.imageButton1);
					Vacancies.ib = ib14;
					ib14.Click += (a,b) => {
						if (Vacancies.nAgency == 3065)
						{
							Intent intent = new Intent(this, typeof(payecalculator));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(joblist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib15;
					ib15 = FindViewById<ImageButton>(Resource.Id.imageButton2);
					ib15.Click += (a,b) => {
						if (Vacancies.nAgency == 3065)
						{
							// Agency 3065 shows a notice in dialog 1 instead of opening a screen.
							this.showCustomDialog("Coming Soon.");
						}
						else if (Vacancies.nAgency == 3022)
						{
							Intent intent = new Intent(this, typeof(availability));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib16;
					ib16 = FindViewById<ImageButton>(Resource.Id.btnMain2);
					ib16.Click += (a,b) => {
						if (Vacancies.nAgency == 3065)
						{
							Intent intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (Vacancies.nAgency == 3022)
						{
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib17;
					ib17 = FindViewById<ImageButton>(Resource.Id.btnMain3);
					ib17.Click += (a,b) => {
						if (Vacancies.nAgency == 3065)
						{
							Intent intent = new Intent(this, typeof(Expenses));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent  = null;
							if (Vacancies.signedin)
								intent = new Intent(this, typeof(profilesettings));
							else
								intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					break;
				// Layout 3 varies mostly by agency; the first tile opens IndustrySelection for the
				// listed agencies.
				case 3:
					ImageButton ib18;
					ib18 = FindViewById<ImageButton>(Resource.Id.imageButton1);
					Vacancies.ib = ib18;
					ib18.Click += (a,b) => {
						if (Vacancies.nAgency == 3004 || Vacancies.nAgency == 3108 || Vacancies.nAgency == 3086 || Vacancies.nAgency == 3090 || Vacancies.nAgency == 3008)
						{
							Intent intent = new Intent(this, typeof(IndustrySelection));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else if (CoolStorage.CSObject<JobCat>.All().CountFast > 1)
						{
							Intent intent = new Intent(this, typeof(joblist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(search));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib19;
					ib19 = FindViewById<ImageButton>(Resource.Id.imageButton2);
					// Second tile: the news rule for 3092, availability for 3090, and job
					// applications otherwise.
					ib19.Click += (a,b) => {
						if (Vacancies.nAgency == 3092)
						{
							if (CoolStorage.CSObject<NewCat>.All().CountFast > 1)
							{
								Intent intent = new Intent(this, typeof(newslist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
							else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
							{
								Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
								Intent intent = new Intent(this, typeof(storylist));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							}
						}
						else if (Vacancies.nAgency == 3090)
						{
							Intent intent = new Intent(this, typeof(availability));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
						else
						{
							Intent intent = new Intent(this, typeof(jobapps));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib20;
					ImageButton ib21;
					ib20 = FindViewById<ImageButton>(Resource.Id.btnMain2);
					ib21 = FindViewById<ImageButton>(Resource.Id.btnMain3);
					// Agency 3092 puts the news badge on the second tile, which is its news tile.
					if (Vacancies.nAgency == 3092)
						Vacancies.nb = ib19;
					// The third and fourth tiles differ by agency; the news badge moves to
					// whichever tile opens news in each branch.
					if (Vacancies.nAgency == 3038 || Vacancies.nAgency == 3035)
					{
						ib21.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(newslist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						};
						Vacancies.nb = ib21;
						ib20.Click += (a,b) => {
							Intent intent  = null;
							if (Vacancies.signedin)
								intent = new Intent(this, typeof(profilesettings));
							else
								intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						};
					}
					else if (Vacancies.nAgency == 3108)
					{
						// Agency 3108 opens a fixed web page from the third tile and profile or
						// sign-in from the fourth.
						ib20.Click += (a,b) => {
							string strLink = "http://blog-two.example/";
							var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
							StartActivity(intent);
						};
						ib21.Click += (a,b) => {
							Intent intent  = null;
							if (Vacancies.signedin)
								intent = new Intent(this, typeof(profilesettings));
							else
								intent = new Intent(this, typeof(Social));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						};
					}
					else if (Vacancies.nAgency == 3091 || Vacancies.nAgency == 3092)
					{
						ib20.Click += (a,b) => {
							Intent intent = new Intent(this, typeof(availability));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						};
						if (Vacancies.nAgency == 3092)
						{
							ib21.Click += (a,b) => {
								var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Refer a Colleague'").FirstItem;
								if (contact != null)
								{
									Vacancies.ContactID = contact.ContactID;
									StartActivity(typeof(ContactItem));
								}
							};
						}
						else
						{
							ib21.Click += (a,b) => {
								Intent intent  = null;
								if (Vacancies.signedin)
									intent = new Intent(this, typeof(profilesettings));
								else
									intent = new Intent(this, typeof(Social));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							};
						}
					}
					else
					{
						if (Vacancies.nAgency == 3098)
						{
							ib20.Click += (a,b) => {
								Intent intent = new Intent(this, typeof(NewsViews));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							};
						}
						else
						{
							ib20.Click += (a,b) => {
								if(CoolStorage.CSObject<NewCat>.All().CountFast > 1)
								{
									Intent intent = new Intent(this, typeof(newslist));
									intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
									StartActivity(intent);
								}
								else if (CoolStorage.CSObject<NewCat>.All().CountFast > 0)
								{
									Vacancies.NewsCatID = CoolStorage.CSObject<NewCat>.ReadFirst(string.Empty).CatID;
									Intent intent = new Intent(this, typeof(storylist));
									intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
									StartActivity(intent);
								}
							};
						}
						// In this fallback branch the third tile opens news, so it carries the
						// news badge.
						Vacancies.nb = ib20;
						if (Vacancies.nAgency == 3090)
						{
							ib21.Click += (a,b) => {
								var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Refer a Colleague'").FirstItem;
								if (contact != null)
								{
									Vacancies.ContactID = contact.ContactID;
									StartActivity(typeof(ContactItem));
								}
							};
						}
						else
						{
							ib21.Click += (a,b) => {
								Intent intent  = null;
								if (Vacancies.signedin)
									intent = new Intent(this, typeof(profilesettings));
								else
									intent = new Intent(this, typeof(Social));
								intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
								StartActivity(intent);
							};
						}
					}
					ImageButton ib22;
					ib22 = FindViewById<ImageButton>(Resource.Id.btnMain4);
					ib22.Click += (a,b) => {
						// For 3086 a signed-in user gets "Take" set to 0 before the picture screen
						// opens; otherwise dialog 9 asks them to log in and its OK opens Social.
						if (Vacancies.nAgency == 3086)
						{
							if (Vacancies.signedin)
							{
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
								var intent = new Intent(this, typeof(takepic));
                                StartActivity(intent);
							}
							else
							{
								this.showCustomDialog("Please Login to send a picture.", 9);
							}
						}
						else
						{
							Intent intent = new Intent(this, typeof(ContactCatlist));
							intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
							StartActivity(intent);
						}
					};
					ImageButton ib32;
					ib32 = FindViewById<ImageButton>(Resource.Id.btnMain5);
					// The first matching test wins: 3090 takes a picture, then V1 or 3004 show
					// "Follow Us", 3091 the refer contact, 3038 the phone number, bSocial "Follow
					// Us", and otherwise the Twitter page.
					ib32.Click += (a,b) => {
						if (Vacancies.nAgency == 3090)
						{
							if (Vacancies.signedin)
							{
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
								var intent = new Intent(this, typeof(takepic));
								StartActivity(intent);
							}
							else
							{
								this.showCustomDialog("Please Login to send a picture.", 9);
							}
						}
						else if (Vacancies.V1 || Vacancies.nAgency == 3004)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Follow Us'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
							else
							{
								string strLink = "https://twitter.com/"+ Vacancies.Twitter.Replace("from:", string.Empty);
								var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
								StartActivity(intent);
							}
						}
						else if (Vacancies.nAgency == 3091)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Refer a Candidate'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
						}
						else if (Vacancies.nAgency == 3038)
						{
							// Devices that IsPhone reports as not phones only see the number in
							// dialog 1; phones get dialog 3, whose Yes dials the first office.
							Agency agency = CoolStorage.CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
							if (!Vacancies.IsPhone(this))
								this.showCustomDialog("Please Ring "+agency.Offices[0].Telephone);
							else
								this.shownumber("Call "+agency.Offices[0].Telephone);
						}
						else if (Vacancies.bSocial)
						{
							var contact = CoolStorage.CSObject<Contact>.All().Where(@"Title ='Follow Us'").FirstItem;
							if (contact != null)
							{
								Vacancies.ContactID = contact.ContactID;
								StartActivity(typeof(ContactItem));
							}
						}
						else
						{
							string strLink = "https://twitter.com/"+ Vacancies.Twitter.Replace("from:", string.Empty);
							var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
							StartActivity(intent);
						}
					};
					break;
			}

			// The database file sits in the app's personal folder, and its absence marks a first
			// run.
			string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			string dbPath = System.IO.Path.Combine (path, "pol.db3");
			System.Console.WriteLine(path);
			//if dbfile doesn't exist then initialise it
			if (!File.Exists (dbPath))
			{
				// Without the file, an active connection triggers helper.download and clears
				// signedin; with no connection the exit dialog ends the app.
				ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
				NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
				if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
				{
						helper.download(this, dbPath);
						Vacancies.signedin = false;
				}
				else
				{
						this.showexit("The App needs an Initial Connection to the Internet.");
				}
			}
			else
			{
				// With the file present, CoolStorage opens it and the agency row keyed by nAgency
				// supplies the Twitter handle and the attribute count.
				CoolStorage.CSConfig.SetDB(dbPath);

				Agency ag = CoolStorage.CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
				Vacancies.Twitter = ag.Twitter;
				Vacancies.ats = ag.Attributes.CountFast;
				// The user row with key 1 holds sign-in state, GUID and citizenship; when it is
				// missing, the previous static values stay.
				User u = CoolStorage.CSObject<User, int>.ReadSafe(1);
				if ( u != null)
				{
					Vacancies.signedin = u.SignedIn;
					Vacancies.strGUID = u.GUID;
					Vacancies.strCitvalue = u.Citizenship;
				}
				// bSwitch triggers SelectVert and sets Bad; both are defined on Vacancies.
				if (Vacancies.bSwitch)
				{
					Vacancies.SelectVert();
					Vacancies.Bad = true;
				}
				// The job badge attaches to Vacancies.ib from the tile switch, uses the same
				// padding as OnResume, and is shown only for a count other than zero.
				Vacancies.GetBadge();
				string strBadge = string.Empty;
				Vacancies.bv = new BadgeView(this, Vacancies.ib, BadgeView.DEFAULT_BADGE_COLOR);
				strBadge = Vacancies.nBadge.ToString();
				if (Vacancies.nBadge < 10)
				{
					strBadge = " " + strBadge + " ";
				}
				Vacancies.bv.Text = strBadge;
				if (Vacancies.nBadge != 0)
					Vacancies.bv.show();
                // Layout 2 gets no news badge, matching the check in OnResume.
                if ((Vacancies.nLayout != 2))
				{
					Vacancies.nv = new BadgeView(this, Vacancies.nb, BadgeView.DEFAULT_BADGE_COLOR);
					strBadge = Vacancies.newBadge.ToString();
					if (Vacancies.newBadge < 10)
					{
						strBadge = " " + strBadge + " ";
					}
					Vacancies.nv.Text = strBadge;
					if (Vacancies.newBadge != 0)
						Vacancies.nv.show();
				}
			}
			GC.Collect();
			// A pending message is read from private preferences named after the package.
			ISharedPreferences preferences = GetSharedPreferences(this.PackageName, FileCreationMode.Private);
			string msg = preferences.GetString("last_msg", string.Empty);
			if (!String.IsNullOrEmpty(msg))
			{
				// The key is removed and committed before the dialog shows, so each message
				// appears only once.
				ISharedPreferencesEditor editor = preferences.Edit() ;
				editor.Remove("last_msg");
				editor.Commit();
				// The upper-case copy is used only for searching; ToUpper keeps the length, so an
				// index found in it also fits msg.
				string strMessage = msg.ToUpper();
				int i = strMessage.IndexOf("HTTP://");
				if (i == -1)
					i = strMessage.IndexOf("HTTPS://");
				if (i == -1)
				{
					 this.showCustomDialog(msg);
				}
				else
				{
					 // The link runs from the match to the first following space, or to the end:
					 // with "http" at index 5 and a space at index 15, strLink is the 10
					 // characters between them.
					 strLink = msg.Substring(i);
					 int j = strLink.IndexOf(" ");
					 if (j != -1)
						strLink = strLink.Substring(0, j);
					dialogMessage = msg;
				    this.ShowDialog(5);
				}	
			}
		}
    }
}
