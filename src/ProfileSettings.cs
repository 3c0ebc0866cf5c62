/*
 * Shows the Profile & Settings menu screen, whose rows open the profile, the vacancy filter list
 * and, for one agency, the job applications. OnCreate picks the layout and row texts by
 * Vacancies.nAgency, tints the row icons, sets the background and wires each row's click to start
 * its activity. The options menu is shared through Vacancies.Menus and Vacancies.DoMenu, and
 * OnResume re-applies the shared background image.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Linq;
using Android.Graphics;
using Android.Webkit;

using belreria;

using datamap;

namespace belreria
{
    [Activity (Label = "Profile & Settings")]
    public class profilesettings : ActivityA
    {
      /// <summary>
      /// True when Vacancies.IsPhone reports a phone; setCustomText reads it, so it is set in
      /// OnCreate before setCustomText is first called.
      /// </summary>
      bool bPhone;
			ViewGroup view;
      public override bool OnCreateOptionsMenu(IMenu menu)
      {
          Vacancies.Menus(menu);
          return true;
      }
      public override bool OnOptionsItemSelected(IMenuItem item)
      {
          // The screen closes after the shared menu handler acts on the item.
          Vacancies.DoMenu(this,item.ItemId,-1);
          Finish();
          return true;
      }
      /// <summary>
      /// Sets view i's text to string resource a in the app text colour; ids that are missing or
      /// not a TextView are skipped, and on non-phone devices the text size is raised to 22.
      /// </summary>
      private void setCustomText(ViewGroup layout,int i,int a )
      {
      	if ((layout.FindViewById (i) is TextView))
            {
              TextView t = (layout.FindViewById(i) as TextView);
              if (!bPhone)
              	t.TextSize = 22;
              t.SetText(a);
              t.SetTextColor(Vacancies.TextColor);
          }
     	}
          protected override void OnResume() {
              base.OnResume();
			  if (Vacancies.bImages) {
					// Setting null first makes the next call a real change, so this view takes
					// back the shared background drawable that other activities also use.
					view.SetBackgroundDrawable (null);
					view.SetBackgroundDrawable (Vacancies.background);
				}
          }
		protected override void OnCreate (Bundle bundle)
        {
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
				RequestWindowFeature (WindowFeatures.NoTitle);
				// Agency 3049 uses its own layout, with an extra job applications row wired up at
				// the end of this method.
				if (Vacancies.nAgency==3049)
			SetContentView(Resource.Layout.Setting3049);
			else
			SetContentView(Resource.Layout.Setting);
			// The content view and Caption are set before ActivityA's OnCreate runs.
			Caption = "Profile & Settings";
		   
             base.OnCreate(bundle);
			   view =  (ViewGroup)Window.PeekDecorView ();
 			bPhone= Vacancies.IsPhone(this); 
         ImageView im = FindViewById<ImageView>(Resource.Id.imageView1);
         im.SetImageResource(Resource.Drawable.selectall);
         // Icons are tinted with TintColor by multiplying, but only when Vacancies.screen is
         // non-zero.
         if (Vacancies.screen!=0)
              im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
        im = FindViewById<ImageView>(Resource.Id.imageView2);
        im.SetImageResource(Resource.Drawable.selectall);
				if (Vacancies.screen!=0)
              im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
        im = FindViewById<ImageView>(Resource.Id.imageView3);
        im.SetImageResource(Resource.Drawable.iphb);
				if (Vacancies.screen!=0)
              im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
        
       im = FindViewById<ImageView>(Resource.Id.imageView4);
       im.SetImageResource(Resource.Drawable.ipmail);
				if (Vacancies.screen!=0)
              im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);
			} else {
				view.SetBackgroundColor(Vacancies.WindowColor);
			}
			if (Vacancies.nAgency==3049)
			{
					setCustomText(view,Resource.Id.myprofile,Resource.String.screenTitleYourProfileRig);
        setCustomText(view,Resource.Id.viewapplications,Resource.String.screenTitleVacancyFiltersRig);
        }
        else
        {
        setCustomText(view,Resource.Id.myprofile,Resource.String.screenTitleYourProfile);
        setCustomText(view,Resource.Id.viewapplications,Resource.String.screenTitleVacancyFilters);
        }

      TableRow profileRow= this.FindViewById<TableRow>(Resource.Id.LayoutRow1);
      profileRow.Click += delegate
            {
              Intent intent = new Intent (this, typeof(Profile));
				// ClearTop with NewTask brings back an existing instance of the target activity
				// and closes the activities above it, instead of stacking a new copy.
				intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
                this.StartActivity (intent);
            };
            
       TableRow filterRow= this.FindViewById<TableRow>(Resource.Id.LayoutRow2);
      filterRow.Click += delegate
            {
              Intent intent = new Intent (this, typeof(catfilterlist));
				intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
                this.StartActivity (intent);
            };
			// Agencies 3079 and 3082 hide the filter row; its click handler stays attached.
			if ((Vacancies.nAgency==3079)||(Vacancies.nAgency==3082))
				filterRow.Visibility = ViewStates.Gone;
				
				
				if (Vacancies.nAgency==3049)
			{
				// Unlike the other icons, the imageView10 icon is not tinted.
				im = FindViewById<ImageView>(Resource.Id.imageView10);
			       im.SetImageResource(Resource.Drawable.selectall);
			       	setCustomText(view,Resource.Id.menu_settings,Resource.String.screenTitleJobApplications);
        
       TableRow applicationsRow= this.FindViewById<TableRow>(Resource.Id.LayoutRow3);
      applicationsRow.Click += delegate
            {
              Intent intent = new Intent (this, typeof(jobapps));
				intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
                this.StartActivity (intent);
            }; 
				im = FindViewById<ImageView>(Resource.Id.imageView11);
			       im.SetImageResource(Resource.Drawable.cv);
       				if (Vacancies.screen!=0)
              			im.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
			}
        }

    }
}
