/*
 * Lists the stories of one news category and opens JobItem for the tapped story. The category
 * comes from Vacancies.NewsCatID, restored from the saved bundle when the activity is recreated.
 * OnCreate calls SetDB before reading the category with ReadSafe, then sets the caption from its
 * title. It hands the whole NewCat to a NewsItemListAdapter. A tap marks an unread story as
 * viewed, saves it, and lowers the shared new-story badge. OnResume refreshes the adapter, so rows
 * are redrawn when the user returns.
 */
using System;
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
    [Activity(Label = "")]
    public class storylist : ActivityA
    {
        private NewsItemListAdapter listAdapter;
        private ViewGroup view;
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId, -1);
            this.Finish();
            return true;
        }
        protected override void OnResume()
        {
            base.OnResume();
            this.listAdapter.NotifyDataSetChanged();
            if (Vacancies.bImages && view != null)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Title bar doesnt work on most higher end phones
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.listViewScreen);
            // We will use Vacancies.NewsCatID if we had our defauld values reset
            if (bundle != null)
                Vacancies.NewsCatID = bundle.GetInt("NewsCatID");
            // The database has to be ready before the category read on the next line.
            this.SetDB();

            NewCat cat = CSObject<NewCat, int>.ReadSafe(Vacancies.NewsCatID);
            Caption = cat.Title;

            base.OnCreate(bundle);


            view = (ViewGroup)this.Window.PeekDecorView();


            this.listAdapter = new NewsItemListAdapter(this,cat);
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
            listView.Adapter = this.listAdapter;
            listView.ItemClick += new System.EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listView_ItemClick);

        }

        private void listView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            NewStory story = listAdapter.GetItemAtPosition(e.Position);
            // The badge drops only the first time a story is opened, because Viewed is saved. For
            // example, a badge of 3 becomes 2 on the first tap and stays 2 on later taps of the
            // same story.
            if (!story.Viewed)
            {
                Vacancies.newBadge--;
                story.Viewed = true;
                story.Save();
            }
            // The story reaches JobItem only through Vacancies.StoryID, not through the intent.
            Vacancies.StoryID = story.StoryID;
            // move on baby
            StartActivity(typeof(JobItem));
        }
    }
}
