/*
 * Lists countries from a bundled asset and lets the user pick a citizenship. Each asset line gives
 * a code and a name, and the entry whose code equals vx.strCit starts marked. A tap moves the
 * mark, stores the chosen title and value in Vacancies and closes the screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;

namespace belreria
{
    [Activity (Label = "Citizenship")]
    public class citizen : ActivityA
    {
        CitizenListAdapter listAdapter;
        /// <summary>
        /// The entry currently marked, kept so that a tap can clear its mark; it is null when no
        /// code matched.
        /// </summary>
        citizenship last;
        ViewGroup view;
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this,item.ItemId,-1);
            Finish();
            return true;
        }

        protected override void OnCreate (Bundle bundle)
        {
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
				RequestWindowFeature (WindowFeatures.NoTitle);

      SetContentView(Resource.Layout.citview);
      Caption = "Citizenship";
      base.OnCreate(bundle);
      ListView listView = FindViewById<ListView>(Resource.Id.listView);
			view = (ViewGroup)Window.PeekDecorView ();
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);
			} else {
				view.SetBackgroundColor(Vacancies.WindowColor);
			}

			citizenship item = null;
    	List<citizenship> items = new List<citizenship> ();
      StreamReader sr = new StreamReader(Assets.Open("ISO-3166-alpha2.en.json"));
      string strLine = string.Empty;
      while (!sr.EndOfStream)
      {
      	strLine = sr.ReadLine();
      	// Each line needs a colon. The trimmed text before the first colon is the code and
      	// everything after it is the name, so "AB:Name" gives code "AB" and name "Name".
      	var iPos = strLine.IndexOf(":");
      	String strCode = strLine.Substring(0,iPos).Trim();
      	item = new citizenship(strLine.Substring(iPos+1),strCode,(strCode==vx.strCit));
      	if (strCode==vx.strCit)
      	 last = item;
      	items.Add(item); 
      }
      sr.Close();
      listAdapter = new CitizenListAdapter(this,items);
      listView.Adapter = listAdapter;
      listView.ItemClick += listView_ItemClick;
    }
    private void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
    {
      var position = e.Position;
      var listItem = listAdapter.GetItemAtPosition(position);
      if (last!=null)
      last.bOn = false;
			// The chosen entry's title and value are stored in Vacancies before the screen closes.
			Vacancies.strCitizen = listItem.title;
			Vacancies.strCitvalue = listItem.value;
      listItem.bOn = true;
      last = listItem;
      listAdapter.NotifyDataSetChanged();
    	Finish();
    }

  }
}
