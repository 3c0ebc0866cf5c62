/*
 * Launcher screen that loads the app's build configuration from resources into static Vacancies
 * fields, registers for push messages, shows a splash layout, and opens the next screen when a
 * timer fires. For nAgency 3073 it plays a frame animation and moves to MainActivity after 3.5
 * seconds. For other values it waits 5.5 seconds (1 second for 3049) and then picks Cog, Selector
 * or MainActivity by nAgency. NoHistory keeps the splash off the back stack, so going back from
 * the next screen does not show it again.
 */
namespace belreria
{
	using Android.App;
	using System.Timers;
	using Android.Content.PM;
	using Android.Content;
	using Android.Widget;

	[Activity(Theme = "@style/Theme.Splash", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true, MainLauncher=true)]
	public class SplashActivity : Activity
	{
		System.Timers.Timer timer;
		Android.Graphics.Drawables.AnimationDrawable animation;

		public override void OnWindowFocusChanged(bool hasFocus)
		{	
			// The animation starts here rather than in OnCreate because an AnimationDrawable needs
			// its window attached. It runs only for nAgency 3073, whose splash2 layout the cast
			// expects to hold one.
			if (hasFocus == true && Vacancies.nAgency == 3073)
			{
				ImageView img = FindViewById<ImageView>(Resource.Id.splash);
				animation = (Android.Graphics.Drawables.AnimationDrawable)img.Drawable;
				animation.Start();
			}
		}

		/// <summary>
		/// Elapsed runs on a thread-pool thread, and the timer repeats by default, so it is stopped
		/// here before the next screen starts.
		/// </summary>
		private void OnTimeEvent(object source, ElapsedEventArgs e)
		{	
			Intent intent = new Intent(this, typeof(MainActivity));
			if (animation != null)
				animation.Stop();
			timer.Stop();
			StartActivity(intent);
		}

		private void OnTimeEvent2(object source, ElapsedEventArgs e)
		{	
			Intent intent = null;

			if (Vacancies.nAgency == 3061)
			{
				intent = new Intent(this, typeof(Cog));
			}
			else if (Vacancies.nAgency == 3023 || Vacancies.nAgency == 3079)
			{
				intent = new Intent(this, typeof(Selector));
			}
			else
			{
				intent = new Intent(this, typeof(MainActivity));
			}

			// ClearTop removes any activities above the target when the target is already in the
			// task.
			intent.AddFlags(ActivityFlags.ClearTop);

			timer.Stop();
			StartActivity(intent);
		}

		protected override void OnDestroy()
		{
			// Stopping the timer here keeps it from starting another screen after this one is
			// destroyed.
			timer.Stop();
			base.OnDestroy();
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			RequestedOrientation = ScreenOrientation.Portrait;

			base.OnCreate (bundle);

			// These reads have to come before anything that branches on nAgency or the colors,
			// including the timer choice below and the list adapters' row styling.
			Vacancies.nAgency = Resources.GetInteger(Resource.Integer.nAgency);
			Vacancies.bImages = Resources.GetBoolean(Resource.Boolean.bImages);
			Vacancies.nLayout = Resources.GetInteger(Resource.Integer.nLayout);

			Vacancies.bWebImages = Resources.GetBoolean(Resource.Boolean.bWebImages);
			Vacancies.bTableViews = Resources.GetBoolean(Resource.Boolean.bTableViews);
			Vacancies.V1 = Resources.GetBoolean(Resource.Boolean.bV1);
			Vacancies.bSocial = Resources.GetBoolean(Resource.Boolean.bSocial);
			Vacancies.restart  = false;
			Vacancies.bTemp = Resources.GetBoolean(Resource.Boolean.bTemp);

			Vacancies.bTypes = Resources.GetBoolean(Resource.Boolean.bTypes);
			
			Vacancies.maxRange = Resources.GetInteger(Resource.Integer.maxDistance2);
			// maxRange and maxValue both start at the maxDistance2 resource value.
			Vacancies.maxValue = Vacancies.maxRange;

			Vacancies.callus = Resources.GetBoolean(Resource.Boolean.bCallus);
			Vacancies.bCallme = Resources.GetBoolean (Resource.Boolean.bCallme);
			Vacancies.bRefer = Resources.GetBoolean (Resource.Boolean.bRefer);
	
			// Each color string must be in a form Color.ParseColor accepts, such as "#RRGGBB", or
			// startup throws.
			Vacancies.TitleColor = Android.Graphics.Color.ParseColor(Resources.GetString (Resource.String.TitleColor));
			Vacancies.TintColor = Android.Graphics.Color.ParseColor(Resources.GetString (Resource.String.TintColor));
			Vacancies.WindowColorA = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.WindowColorA));
			Vacancies.MenuColor = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.MenuColor));
			Vacancies.WindowColor = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.WindowColor));
			Vacancies.TextColor = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.TextColor));
			Vacancies.HeadlineColor = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.HeadlineColor));
			Vacancies.ButtonColor = Android.Graphics.Color.ParseColor (Resources.GetString (Resource.String.ButtonColor));

			Vacancies.bDiag = Resources.GetBoolean(Resource.Boolean.bDiag);
			Vacancies.bNeg = Resources.GetBoolean (Resource.Boolean.bNeg);
			Vacancies.bSlider = Resources.GetBoolean (Resource.Boolean.bSlider);
			Vacancies.bAvailable = Resources.GetBoolean (Resource.Boolean.bAvailable);
			Vacancies.bEmail = Resources.GetBoolean (Resource.Boolean.bEmail);
			Vacancies.bTweet = Resources.GetBoolean (Resource.Boolean.bTweet);

			Vacancies.bSimilar = Resources.GetBoolean(Resource.Boolean.bSimilar);
			Vacancies.bForceApply = Resources.GetBoolean(Resource.Boolean.bForceApply);
			Vacancies.bExtra = Resources.GetBoolean(Resource.Boolean.bExtra);

			Vacancies.bExtra2 = Resources.GetBoolean(Resource.Boolean.bExtra2);

			Vacancies.bCitz = Resources.GetBoolean(Resource.Boolean.bCizt);
			Vacancies.bNick = Resources.GetBoolean(Resource.Boolean.bNick);

			Vacancies.bNews = Resources.GetBoolean(Resource.Boolean.bNews);
			Vacancies.bSalary = Resources.GetBoolean(Resource.Boolean.bSalary);

			Vacancies.dropboxAppKey = Resources.GetString(Resource.String.dropboxAppKey);

			if (Resources.GetBoolean(Resource.Boolean.bSimple))
			{
				Vacancies.ExpenseClaim = datamap.DefaultExpenses.Get ();
			}

			if (Vacancies.nAgency == 3049)
			{
				BadgeView.DEFAULT_BADGE_COLOR = Vacancies.TintColor;
			}

			ISharedPreferences prefs = GetSharedPreferences(this.PackageName, FileCreationMode.Private);
			// The token saved under "lasttoken", or an empty string when none is stored.
			Vacancies.Token = prefs.GetString ("lasttoken", string.Empty);

			Gcm.Client.GcmClient.Register(this, (GcmBroadcastReceiver.SENDER_IDS));

			// Web images are turned off on Android 4.0.3, a version that JobItem also handles
			// separately when styling its web view.
			if (Android.OS.Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.IceCreamSandwichMr1)
			{
				Vacancies.bWebImages = false;
			}

			if (Vacancies.nAgency == 3073)
			{
				SetContentView (Resource.Layout.splash2);

				timer = new System.Timers.Timer(3500);
				timer.Elapsed += OnTimeEvent;
				timer.Interval = 3500;

				timer.Enabled = true;
				timer.Start();
			}
			else
			{
				SetContentView (Resource.Layout.splash);

				// The wait is 5.5 seconds by default and 1 second for nAgency 3049.
				int timed = 5500;

				if (Vacancies.nAgency == 3049)
				{
					timed = 1000; 
				}

				timer = new System.Timers.Timer(timed);
				timer.Elapsed += OnTimeEvent2;
				timer.Interval = timed;

				timer.Enabled = true;
				timer.Start();
			}
		}
	}
}
