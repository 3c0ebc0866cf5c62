/*
 * Portrait start screen that shows a background image and turns taps on it into numbered hotspots.
 * OnCreate sets shared layout and colour state in Vacancies. It then downloads the database when
 * the file is missing, or opens it and loads the agency attribute count and the stored user's
 * sign-in data. Touch points are scaled back to a 640x960 grid with ratios set in OnCreate. A
 * released tap on hotspots 1 to 5 stores it in Vacancies.screen, reselects colours and brings
 * MainActivity forward.
 */
using System;
using System.Diagnostics;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using belreria;
using Android.Graphics;
using Android.Util;
using datamap;
using Vici.CoolStorage;
using Android.Content.PM;
using Android.Text;

namespace belreria
{
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class Cog : ActivityA
    {		
		private String strPrefix = "BZ";
		ImageView sv;
		private static double hRatio;
		private static double vRatio;	
	
		public Cog() : base() { }

		/// <summary>
		/// Works on grid coordinates: three x bands each hold two hotspots split at y 550, so x
		/// 300, y 400 gives 1 and x 300, y 700 gives 4. Any y below 200, or an x outside the bands
		/// such as 220, gives -1.
		/// </summary>
		public int getHotspotColor (int x, int y)
		{
			int hotspot = -1;
			int vert =0;
			if (y < 200) return -1;
			bool bDown = y < 550;

			if ((x > 87) && (x < 200)) {
				hotspot = 6;
				if (!bDown) 
					hotspot = 5;
			}
			if ((x > 260) && (x < 368)) {
				hotspot = 1;
				if (!bDown) 
					hotspot = 4;
			}
			if ((x > 430) && (x < 550)) {
				hotspot = 2;
				if (!bDown) 
					hotspot = 3;
			}

			System.Console.WriteLine(x.ToString()+" -- "+y.ToString());
			System.Console.WriteLine(hotspot);
			return  hotspot;
		}
		
		
		public override Boolean OnTouchEvent (MotionEvent e) {
			// On a 1080-pixel-wide screen hRatio is 1.6875, so a raw x of 506 maps to 299.
			int X = (int)(e.GetX() / hRatio);
			int Y = (int)(e.GetY () / vRatio);
			int hotspot = getHotspotColor(X, Y);

			if (hotspot != -1 && e.Action == MotionEventActions.Up) {
				if (hotspot == 6)
					return base.OnTouchEvent(e);

				Vacancies.bSwitch = true;
				Vacancies.screen = hotspot;
				Vacancies.SelectColors ();
				Intent intent = new Intent(this, typeof(MainActivity));
				// SingleTop reuses a MainActivity already at the top instead of stacking a new
				// one.
				intent.SetFlags (ActivityFlags.SingleTop | ActivityFlags.NewTask);
				StartActivity (intent);
			}

			return base.OnTouchEvent(e);
		}
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			belreria.Vacancies.Menus (menu);

			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)		
		{
			belreria.Vacancies.DoMenu(this, item.ItemId, 8);
			return true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			if (sv != null) {
				sv.SetBackgroundDrawable(null);
				sv.SetBackgroundDrawable(Vacancies.SelectBg);
			}
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			RequestWindowFeature (WindowFeatures.NoTitle);
			RequestedOrientation = ScreenOrientation.Portrait;
			base.OnCreate(bundle);

			Vacancies.nLayout = 1;
			Vacancies.bImages = false;

			// Screen 0 counts as unset and becomes 1.
			if (Vacancies.screen == 0)
				Vacancies.screen = 1;
			Vacancies.bSwitch = true;
			Vacancies.SelectColors ();
			Vacancies.bTableViews = false;

			String path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
		    string strFilename = System.IO.Path.Combine(path, "pol.db3");
			System.Console.WriteLine(path);

		    if (!System.IO.File.Exists(strFilename))
		    {
				helper.download(this, strFilename);
				Vacancies.signedin = false;
		    }
		    else
		    {	
				CSConfig.SetDB(strFilename);				
				
				// The agency record must exist, as its Attributes are read at once; a missing user
				// 1 leaves the sign-in state unchanged.
				Agency ag= CSObject<Agency, Int32>.ReadSafe(Vacancies.nAgency);
				Vacancies.ats   = ag.Attributes.CountFast;
				User us = CSObject<User, Int32>.ReadSafe(1);
				if (us != null) {
					Vacancies.signedin = us.SignedIn;
					Vacancies.strGUID = us.GUID;
					((Vacancies)Application).strCit = us.Citizenship;
				}
				if (Vacancies.bSwitch) {
					Vacancies.SelectVert();
					Vacancies.Bad=true;
				}
		    }	

			GC.Collect();
	
			
			strPrefix = "BZ";
			SetContentView(Resource.Layout.Bizz);				
			
			ImageView im = 	FindViewById<ImageView>(Resource.Id.image2);	

			DisplayMetrics metrics = Resources.DisplayMetrics;	

			// The design reference is 640x960. hRatio is built from the width and vRatio from the
			// height.
			hRatio = metrics.WidthPixels / 640.0;
			vRatio = metrics.HeightPixels/960.0;
			ImageButton hswitch = null;
			sv= 	FindViewById<ImageView>(Resource.Id.ss);
			// With strPrefix 'BZ' this loads 'BZmainBg.png'.
			sv.SetImageBitmap(helper.LayoutImage(this, strPrefix + "mainBg.png"));

			GC.Collect();
		}
    }
}
