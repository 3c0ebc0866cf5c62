/*
 * Base activity that the other screens in this document derive from. It keeps the app's shared
 * settings, which live in static fields on the Vacancies application class, alive across activity
 * recreation: it writes them into the instance-state Bundle and reads them back. When a screen is
 * recreated, it also reloads the resource-driven feature flags and colours. Subclasses set Caption
 * and call SetContentView before base.OnCreate, so that the database gets configured and the title
 * bar can find its views.
 */
using Android.App;
using Android.Widget;
using System;

namespace belreria
{
	/// <summary>
	/// Portrait is fixed here in the manifest attribute and again at runtime in OnCreate.
	/// </summary>
	[Activity (Label = "ActivityA", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
	public class ActivityA : Activity
	{
		/// <summary>
		/// The application object, cast to Vacancies in OnCreate; it is null until OnCreate has
		/// run.
		/// </summary>
		protected Vacancies vx;
 		/// <summary>
 		/// Left empty, OnCreate skips SetDB and Regen and SetTitle does nothing; subclasses assign
 		/// it before calling base.OnCreate.
 		/// </summary>
 		protected string Caption = string.Empty;
		
		public ActivityA()
		{
		}
	    public override void OnLowMemory()
        {
			base.OnLowMemory();
			Console.WriteLine("Memory Low");
		}
		/// <summary>
		/// Each key written here must match the key read in OnRestoreInstanceState and OnCreate, or
		/// the value comes back as the Bundle default (false, 0, 0.0 or null).
		/// </summary>
		protected override void OnSaveInstanceState (Android.OS.Bundle outState)
		{
			outState.PutBoolean("LinkedReg", Vacancies.bLinkedReg);
			outState.PutInt ("Screen", Vacancies.screen);
			outState.PutInt ("Layout", Vacancies.nLayout);
			outState.PutInt ("Agency", Vacancies.nAgency);
			outState.PutBoolean ("Images", Vacancies.bImages);
			outState.PutBoolean ("WebImages", Vacancies.bWebImages);
			outState.PutBoolean ("TableViews", Vacancies.bTableViews);
			outState.PutInt ("ats", Vacancies.ats);
			outState.PutInt ("JobID", Vacancies.JobID);
			outState.PutBoolean ("cancancel", Vacancies.cancancel);
			outState.PutBoolean ("cancelled", Vacancies.cancelled);		
			outState.PutBoolean ("V1", Vacancies.V1);
			outState.PutBoolean ("bTemp", Vacancies.bTemp);
			outState.PutBoolean ("bTypes", Vacancies.bTypes);
			outState.PutBoolean ("bSocial", Vacancies.bSocial);
			outState.PutBoolean ("bNeg", Vacancies.bNeg);
			outState.PutInt ("CatID", Vacancies.CatID);					
			outState.PutInt ("StoryID", Vacancies.StoryID);	
			outState.PutInt ("NewsCatID", Vacancies.NewsCatID);	
			outState.PutInt ("ContactCatID", Vacancies.ContactCatID);	
			outState.PutInt ("ContactID", Vacancies.ContactID);	
			outState.PutInt ("ExpenseCatID", Vacancies.ExpenseCatID);	
			outState.PutInt ("IndustryID", Vacancies.IndustryID);
			outState.PutDouble ("maxRange", Vacancies.maxRange);
			outState.PutDouble ("maxValue", Vacancies.maxValue);
			outState.PutDouble ("minValue", Vacancies.minValue);
			outState.PutString ("Twitter", Vacancies.Twitter);
			outState.PutInt ("Branch", Vacancies.nBranch);
			outState.PutString ("Token", Vacancies.Token);
			outState.PutBoolean ("Allowed", Vacancies.ballowed);
			base.OnSaveInstanceState (outState);			
		}
		/// <summary>
		/// Runs after OnCreate on recreation and overwrites the static fields again from the same
		/// keys; absent keys yield Bundle defaults rather than failing.
		/// </summary>
		protected override void OnRestoreInstanceState (Android.OS.Bundle savedState)
		{
			base.OnRestoreInstanceState(savedState);
			Vacancies.bLinkedReg = savedState.GetBoolean("LinkedReg");
			Vacancies.screen = savedState.GetInt ("Screen");
			Vacancies.nLayout = savedState.GetInt ("Layout");
			Vacancies.nAgency = savedState.GetInt ("Agency");
			Vacancies.bImages = savedState.GetBoolean ("Images");
			Vacancies.bWebImages = savedState.GetBoolean ("WebImages");
			Vacancies.bTableViews = savedState.GetBoolean ("TableViews");
			Vacancies.ats = savedState.GetInt ("ats");
			Vacancies.JobID = savedState.GetInt ("JobID");
			Vacancies.cancancel = savedState.GetBoolean ("cancancel");
			Vacancies.cancelled = savedState.GetBoolean ("cancelled");
			Vacancies.ballowed = savedState.GetBoolean ("Allowed");
			Vacancies.CatID = savedState.GetInt ("CatID");
			Vacancies.StoryID = savedState.GetInt ("StoryID");	
			Vacancies.NewsCatID= savedState.GetInt ("NewsCatID");	
			Vacancies.ContactCatID = savedState.GetInt ("ContactCatID");	
			Vacancies.ContactID = savedState.GetInt ("ContactID");	
			Vacancies.ExpenseCatID = savedState.GetInt ("ExpenseCatID");	
			Vacancies.maxRange = savedState.GetDouble ("maxRange");
			Vacancies.maxValue = savedState.GetDouble ("maxValue");
			Vacancies.minValue = savedState.GetDouble ("minValue");
			Vacancies.Twitter= savedState.GetString ("Twitter");
			Vacancies.V1 = savedState.GetBoolean ("V1");
			Vacancies.bTemp = savedState.GetBoolean ("bTemp");
			Vacancies.bTypes = savedState.GetBoolean ("bTypes");
			Vacancies.bSocial = savedState.GetBoolean ("bSocial");
			Vacancies.IndustryID = savedState.GetInt ("IndustryID");
			Vacancies.nBranch  = savedState.GetInt ("Branch");
			Vacancies.Token= savedState.GetString ("Token");
		}	
		/// <summary>
		/// Points CoolStorage at pol.db3 under Vacancies.strPath; it must run before any CSObject
		/// or CSDatabase call, which is why subclasses call it before reading records.
		/// </summary>
		protected void SetDB()
		{
			string dbName = "pol.db3";				
			string path = System.IO.Path.Combine (Vacancies.strPath, dbName);
			Vici.CoolStorage.CSConfig.SetDB (path);
		}
		/// <summary>
		/// The order matters: the ActionBar is styled first, then vx is set, then the database is
		/// configured and Regen runs for captioned screens. Saved and resource state is restored
		/// next, and finally the title is set and BuildB runs.
		/// </summary>
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			// ActionBar only exists from Honeycomb (API 11) on, so older devices skip the black
			// background.
			if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Honeycomb)
			{
				if (ActionBar!=null)
				ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable (Android.Graphics.Color.ParseColor("#000000")));
			}
			RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			vx = (Vacancies)Application;
			// Only screens that set a Caption open the database and call Regen here.
			if (!string.IsNullOrEmpty(Caption))
			{
				SetDB();
				vx.Regen(this);
			}
			// bundle is non-null only when the activity is being recreated, so this whole block is
			// skipped on a first launch.
			if (bundle!=null)
			{
				Vacancies.screen = bundle.GetInt("Screen");
				Vacancies.nLayout = bundle.GetInt("Layout");
				Vacancies.nAgency = bundle.GetInt("Agency");
				Vacancies.bImages = bundle.GetBoolean("Images");
				Vacancies.bWebImages = bundle.GetBoolean("WebImages");
				Vacancies.bTableViews = bundle.GetBoolean("TableViews");
				Vacancies.ats = bundle.GetInt("ats");
				Vacancies.JobID = bundle.GetInt("JobID");
				Vacancies.cancancel = bundle.GetBoolean("cancancel");
				Vacancies.cancelled = bundle.GetBoolean("cancelled");
				Vacancies.CatID = bundle.GetInt("CatID");
				Vacancies.StoryID = bundle.GetInt("StoryID");	
				Vacancies.NewsCatID= bundle.GetInt("NewsCatID");	
				Vacancies.ContactCatID = bundle.GetInt("ContactCatID");	
				Vacancies.ContactID = bundle.GetInt("ContactID");	
				Vacancies.maxRange = bundle.GetDouble ("maxRange");
				Vacancies.maxValue = bundle.GetDouble ("maxValue");
				Vacancies.minValue = bundle.GetDouble ("minValue");
				Vacancies.Twitter= bundle.GetString ("Twitter");
				Vacancies.V1 = bundle.GetBoolean ("V1");
				Vacancies.bTemp = bundle.GetBoolean ("bTemp");
				Vacancies.bTypes = bundle.GetBoolean ("bTypes");
				Vacancies.bSocial = bundle.GetBoolean ("bSocial");
				Vacancies.bNeg = bundle.GetBoolean ("bNeg");
				Vacancies.nBranch  = bundle.GetInt ("Branch");
				// The button flags come from boolean resources rather than the Bundle, so they are
				// re-read from the app's resources on every recreation.
				Vacancies.bSalary = this.Resources.GetBoolean (Resource.Boolean.SalButton);
				Vacancies.callus = this.Resources.GetBoolean (Resource.Boolean.CallButton);
				Vacancies.bCallme = this.Resources.GetBoolean (Resource.Boolean.MeButton);
				Vacancies.bRefer = this.Resources.GetBoolean (Resource.Boolean.ReferButton);
				Vacancies.bEmail = this.Resources.GetBoolean (Resource.Boolean.EmailButton);
				Vacancies.bTweet = this.Resources.GetBoolean (Resource.Boolean.TweetButton);
				Vacancies.bSimilar = this.Resources.GetBoolean (Resource.Boolean.SimilarButton);
				
				Vacancies.bForceApply = this.Resources.GetBoolean (Resource.Boolean.ApplyButton);
				// Color.ParseColor throws on a colour string it cannot parse, so each of these
				// resource strings must hold a valid colour.
				Vacancies.TitleColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TitleColor));
				Vacancies.TintColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TintColor));
				Vacancies.WindowColorA=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.BodyColor));
				Vacancies.MenuColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.MenuColor));
				Vacancies.WindowColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.WindowColor));
				Vacancies.TextColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.TextColor));
				Vacancies.HeadlineColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.HeadlineColor));
				Vacancies.ButtonColor=Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.ButtonColor));

				Vacancies.bDiag = this.Resources.GetBoolean (Resource.Boolean.DiagButton);
				Vacancies.bSlider = this.Resources.GetBoolean (Resource.Boolean.SliderButton);
				Vacancies.bAvailable = this.Resources.GetBoolean (Resource.Boolean.AvailButton);
				Vacancies.bExtra = this.Resources.GetBoolean (Resource.Boolean.extraButton);
				Vacancies.bExtra2 = this.Resources.GetBoolean (Resource.Boolean.extraButton2);
				Vacancies.bNick = this.Resources.GetBoolean (Resource.Boolean.nickButton);
				Vacancies.bCitz = this.Resources.GetBoolean (Resource.Boolean.citzButton);
				Vacancies.bNews = this.Resources.GetBoolean (Resource.Boolean.newsButton);
				
				Vacancies.dropboxAppKey = this.Resources.GetString (Resource.String.dropboxAppKey);
				// SelectColors is only called when a non-zero screen value was restored.
				if (Vacancies.screen!=0)
					Vacancies.SelectColors();
			
			}
			SetTitle();
			Vacancies.BuildB(this);
		}
		/// <summary>
		/// Requires the current layout to contain myTextView1 and imageView1. SetContentView must
		/// therefore come before base.OnCreate, otherwise FindViewById returns null here.
		/// </summary>
		public void SetTitle()
		{
			if (!string.IsNullOrEmpty(Caption))
			{
				var title = Window.FindViewById<TextView>(Resource.Id.myTextView1);
				title.SetBackgroundColor( Vacancies.TintColor);
				title.Text = Caption;
				title.SetTextColor(Android.Graphics.Color.White);
				
				title.Gravity = Android.Views.GravityFlags.Center;
				title.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
				// Devices for which Vacancies.IsPhone is false get a 22-unit title font; phones
				// keep the layout's size.
				if (!Vacancies.IsPhone(this))
					title.TextSize = 22;
				var imageview = Window.FindViewById(Resource.Id.imageView1);
                imageview.SetBackgroundColor(Android.Graphics.Color.Transparent);
			}
		}
	}
}
