/*
 * Presents the sign-in choices: one image opens Profile, and the other marks a linked registration
 * in Vacancies and opens authdrop. When Vacancies.nAgency is 3085, the screen gets a different
 * caption and heading, plus an extra button that opens a registration page in the browser. For any
 * other agency, the heading carries the agency's name read from the database. Each time the screen
 * resumes, it closes itself if Vacancies.signedin is set, so coming back from a completed sign-in
 * leaves this screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using System;

namespace belreria
{
  // sign in with for regular or linked actions
  [Activity (Label = "Sign In With")]		
  public class Social : ActivityA 
  {
    Android.Views.ViewGroup view;  
  #region overrides
    public override bool OnCreateOptionsMenu(IMenu menu) 
    {
      Vacancies.Menus(menu);
      return  true;
    }
    protected override void OnResume()
    {
      base.OnResume();
      if(Vacancies.signedin)
        Finish();
    }
    public override bool OnOptionsItemSelected(IMenuItem item)
    {      
      Vacancies.DoMenu(this, item.ItemId);
      Finish();
      return true;
    }
    #endregion overrides
    // set a compound text label - heading + notes 
    void setCustomText( Android.Views.ViewGroup layout, int i, int  a, string strExtra)
    {
      if(layout.FindViewById(i) is TextView)
      {
        TextView tvHead=( layout.FindViewById(i) as TextView);
        tvHead.TextSize = 16;
        if(!Vacancies.bPhone)
          tvHead.TextSize = 22;
        tvHead.SetText(GetString(a)+"\n"+strExtra,TextView.BufferType.Normal);     
        tvHead.SetTextColor(Vacancies.TextColor);
      }
    }
    // set a text label
    void setCustomText( Android.Views.ViewGroup layout, int i, int  a)
    {
      if(layout.FindViewById(i) is TextView)
      {
        TextView tvHead=( layout.FindViewById(i) as TextView);
        if(!Vacancies.bPhone)
          tvHead.TextSize = 22;
        tvHead.SetText(a);     
        tvHead.SetTextColor(Vacancies.TextColor);
      }
    }

    protected override void OnCreate (Bundle bundle)
    {
      if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
        RequestWindowFeature( WindowFeatures.NoTitle);
      SetContentView (Resource.Layout.sociallinks);
      if(Vacancies.nAgency==3085)
        Caption = "Log in with";
      else
        Caption=GetString(Resource.String.sociallinks);
      base.OnCreate (bundle);      
      view= (Android.Views.ViewGroup)Window.PeekDecorView();
      if(Vacancies.bImages)
        view.SetBackgroundDrawable(Vacancies.background);
      else
        view.SetBackgroundColor(Vacancies.WindowColor);  
      // ReadSafe fetches the agency by Vacancies.nAgency; its Name is used only for the heading in
      // the else branch.
      datamap.Agency agency =Vici.CoolStorage.CSObject<datamap.Agency,System.Int32>.ReadSafe(Vacancies.nAgency);
      if(Vacancies.nAgency==3085)
      {
        setCustomText( view,  Resource.Id.brandname , Resource.String.sociallinkstxt1, string.Empty);
        Button   buttonreg = FindViewById<Button>(Resource.Id.buttonreg);
        buttonreg.Visibility=ViewStates.Visible;
        // A Button is a TextView, so the helper's type check passes and the button gets the
        // register-link text and the shared text colour.
        setCustomText( view, Resource.Id.buttonreg, Resource.String.sociallinksreglink);
        helper.ButtonColor(buttonreg);
        buttonreg.Click+=delegate  
        {
          Android.Net.Uri uri=Android.Net.Uri.Parse("http://www.recruiter.example/register/");
          StartActivity( new Intent(Intent.ActionView, uri));
        };      
       }
      else
        setCustomText( view, Resource.Id.textViewname , Resource.String.sociallinkstxt, agency.Name);
      ImageView img=FindViewById<ImageView> (Resource.Id.imageView1);
      img.Click+=delegate  
      {
        Intent intent = new Intent(this, typeof(Profile));
        intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
        StartActivity(intent);
      };
      ImageView img2=FindViewById<ImageView> (Resource.Id.imageView2);
      img2.Click+=delegate  
      {
        Vacancies.bLinkedReg = true;
        Intent intent = new Intent(this, typeof(authdrop));
        intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
        StartActivity(intent);
      };
    }
	}
}
