/*
 * Lists the current agency's news categories and opens storylist for the tapped one, passing the
 * choice through Vacancies.NewsCatID. OnCreate first picks a caption from the agency number. It
 * then loads categories that have stories, and for agencies 3079 and 3023 it may filter them by
 * industry. Agency 3032 finally swaps in every category. The adapter is created last, after the
 * list view and background are set. OnResume refreshes that adapter and reapplies the shared
 * background, so it relies on OnCreate having stored both.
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
    [Activity(Label = "News & Offers")]
    public class newslist : ActivityA
    {
        /// <summary>
        /// Created at the end of OnCreate. OnResume refreshes it.
        /// </summary>
        private NewsCatListAdapter listAdapter;
        private ViewGroup view;
        protected override void OnResume()
        {
            base.OnResume();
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
        /// Menu choices go to Vacancies.DoMenu with 6 here, where the sibling list screens pass -1.
        /// The screen then finishes.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId, 6);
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
            // Caption by agency: 3105 gets "Insight", 3004 "Blog", 3001 "News" and 3032 "Talent".
            // Any other agency gets "News & Offers".
            if (Vacancies.nAgency == 3105)
            {
                Caption = "Insight";
            }
            else
            {
                 if (Vacancies.nAgency == 3004)
                {
                    Caption = "Blog";
                }
                 else
                {
                    if (Vacancies.nAgency == 3001)
                    {
                        Caption = "News";
                    }
                    else
                    {
                        if (Vacancies.nAgency == 3032)
                        {
                            Caption = "Talent";
                        }
                        else
                        {
                            Caption = "News & Offers";
                        }
                    }
                }
            }

            // This runs after the cascade above, so agency 3040 replaces the "News & Offers"
            // caption it was given there.
            if (Vacancies.nAgency == 3040)
            {
                Caption = "Sales Training & Recruitment";
            }
            
            SetContentView(Resource.Layout.listViewScreen);

            base.OnCreate(bundle);

            view = (ViewGroup)this.Window.PeekDecorView();


            CSList<NewCat> display = null;
            Agency item = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
            // If the agency row is missing or has no categories, display stays null and the
            // adapter is built with null.
            if (item != null && item.NewCats.CountFast != 0)
            {
                // Only categories with at least one story are kept. They are ordered by "Date"
                // without the minus that the other lists use.
                display = item.NewCats.Where(p => p.NewStories.CountFast > 0).OrderedBy("Date");
                if (Vacancies.nAgency == 3079 || Vacancies.nAgency == 3023)
                {
                    // As in ContactCatlist, a screen of 0 means no industry filter.
                    if (Vacancies.screen != 0)// 1 means general full list, 2 specifc, 3 Go back and 4 contractors back
                    {
                        // The one-based screen indexes strIndustry, so screen 1 searches
                        // strIndustry[0]. Unlike ContactCatlist, the exact title "General" is
                        // kept, not titles containing "General-".
                        string strFind = Vacancies.strIndustry[Vacancies.screen - 1];
                        // Iterating backwards keeps indexes that are still unvisited valid while
                        // entries are removed.
                        for (int c = display.Count - 1; c >= 0; c--)
                        {
                            NewCat nc = display[c];
                            if (!nc.Title.Contains(strFind) && nc.Title != "General")
                            {
                                display.Remove(nc);
                            }
                        }
                    }
                }
            }
            var listView = FindViewById<ListView>(Resource.Id.listView);

            //this creates a lot of flickering so we only do it if bTableViews
            if (Vacancies.bTableViews)
                listView.DividerHeight = 0; //just removes by default underline
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
                view.SetBackgroundColor(Vacancies.WindowColor);
            // For agency 3032 the filtered list is replaced by all categories in "Date-" order,
            // including ones with no stories. The tap handler's story check covers those.
            if (Vacancies.nAgency == 3032 && item != null)
            {
                display = item.NewCats.OrderedBy("Date-");
            }
            // Passed by ref, so the adapter is able to reassign this local variable.
            this.listAdapter = new NewsCatListAdapter(this, ref display);
            listView.Adapter = this.listAdapter;
            listView.ItemClick += new System.EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);

        }

        private void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            NewCat cat = listAdapter.GetItemAtPosition(e.Position);
            Vacancies.NewsCatID = cat.CatID;
            // Tapping a category with no stories stores its CatID but opens nothing.
            if (cat.NewStories.Count != 0)   //at least 1 story to view
                // move on baby
                StartActivity(typeof(storylist));
        }
    }
}
