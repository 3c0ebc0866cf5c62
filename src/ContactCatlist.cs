/*
 * Shows the current agency's contact categories as a list and opens contactlist for the tapped
 * one. OnCreate reads the Agency row for Vacancies.nAgency and hides certain titles depending on
 * the agency number. It can also narrow the list to one industry by Vacancies.screen. It orders
 * the rest with the "Date-" order string and hands them to a ContactCatListAdapter. The chosen
 * category reaches the next screen only through Vacancies.ContactCatID. OnResume uses the adapter
 * and decor view that OnCreate stored, so it depends on OnCreate having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using System.Timers;
using Android.Util;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
    [Activity(Label = "About & Contacts")]
    // clone of categories but just has AboutUs {body(v) Image Link} and cateogry {Title bar}
    public class ContactCatlist : ActivityA
    {
        /// <summary>
        /// Built once in OnCreate. OnResume only asks it to refresh.
        /// </summary>
        private ContactCatListAdapter listAdapter;
        /// <summary>
        /// Window decor view taken after base.OnCreate. It stays null until then, which is why
        /// OnResume checks it.
        /// </summary>
        private ViewGroup view;
        protected override void OnResume()
        {
            base.OnResume();
            // Clearing the background before setting it again makes the shared drawable apply even
            // when it is the same object as before.
            if (Vacancies.bImages && view != null)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }
            this.listAdapter.NotifyDataSetChanged();

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        /// <summary>
        /// Every menu choice goes to Vacancies.DoMenu with -1, then this screen finishes so it is
        /// not left behind on the back stack.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId, -1);
            this.Finish();
            return true;
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();

        }
        protected override void OnCreate(Bundle bundle)
        {
            // Title bar doesnt work on most higher end phones
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }


            // RequestWindowFeature has to come before SetContentView, which is why the title check
            // sits above it.
            SetContentView(Resource.Layout.listViewScreen);

            Caption = "About & Contacts";

            base.OnCreate(bundle);

            view = (ViewGroup)this.Window.PeekDecorView();


            // Stays null when the agency row is missing or has no categories, and the adapter is
            // then given null.
            CSList<ContactCat> display = null;
            Agency item = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
            if (item != null && item.ContactCats.CountFast != 0)
            {
                // Hidden titles depend on the agency. 3001 hides 'Our Divisions', which
                // contactlist opens through its "a" contact. 3064 hides '_Internal', and every
                // other agency hides both '_Internal' and '_Save Wild Tigers'.
                if (Vacancies.nAgency == 3001)
                {
                    display = item.ContactCats.Where("Title <>'Our Divisions'").OrderedBy("Date-");
                }else
                {
                     if (Vacancies.nAgency == 3064)
                    {
                        display = item.ContactCats.Where("Title <>'_Internal'").OrderedBy("Date-");
                     }else
                     {
                        display = item.ContactCats.Where("Title <>'_Internal' and Title <>'_Save Wild Tigers'").OrderedBy("Date-");
                     }
                }
                if (Vacancies.screen != 0)// 1 means general full list, 2 specifc, 3 Go back and 4 contractors back
                {
                    // Vacancies.screen is one-based here, so a screen of 2 searches for
                    // strIndustry[1]. Titles containing that text or "General-" are kept.
                    string strFind = Vacancies.strIndustry[Vacancies.screen-1];
                    // Walking backwards means a removal only shifts entries that have already been
                    // checked. For example, removing index 3 of 5 leaves indexes 0–2 untouched.
                    for (int c = display.Count - 1; c>=0;c--)
                    {
                        ContactCat nc = display[c];
                        if (!nc.Title.Contains(strFind) && !nc.Title.Contains("General-"))
                        {
                            display.Remove(nc);
                        }
                    }
                }

            }
            this.listAdapter = new ContactCatListAdapter(this, display);
            var listView = FindViewById<ListView>(Resource.Id.listView);
            listView.Adapter = this.listAdapter;
            //this creates a lot of flickering so we only do it if bTableViews
            if (Vacancies.bTableViews)
                listView.DividerHeight = 0; //just removes by default underline
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            listView.ItemClick += new System.EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);

        }

        /// <summary>
        /// The tapped category's CatID is stored globally, and contactlist reads it from
        /// Vacancies.ContactCatID.
        /// </summary>
        private void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ContactCat cat = listAdapter.GetItemAtPosition(e.Position);
            Vacancies.ContactCatID = cat.CatID;
             // move on baby
            StartActivity(typeof(contactlist));
        }
    }
}
