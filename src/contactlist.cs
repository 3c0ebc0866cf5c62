using System;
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
    [Activity(Label = "")]
    public class contactlist : ActivityA
    {
        private ContactItemListAdapter listAdapter;
        private ViewGroup view;
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Passing -1 to DoMenu differs from the 6 used by newslist; its meaning is not visible
            // here.
            Vacancies.DoMenu(this, item.ItemId, -1);
            this.Finish();
            return true;
        }
        protected override void OnResume()
        {
            base.OnResume();
            if (Vacancies.bImages && view != null)
            {
                view.SetBackgroundDrawable(null);
                view.SetBackgroundDrawable(Vacancies.background);
            }
            // Rebinds rows when returning from a contact or a nested contact list.
            this.listAdapter.NotifyDataSetChanged();
        }
        protected override void OnCreate(Bundle bundle)
        {
            // Title bar doesnt work on most higher end phones
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }


            SetContentView(Resource.Layout.listViewScreen);


            // Restores the category after the process is recreated, because the static Vacancies
            // value may have been reset.
            if (bundle != null)
                Vacancies.ContactCatID = bundle.GetInt("ContactCatID");
            // SetDB has to run before the ReadSafe below so that the database is available. cat is
            // used without a null check.
            this.SetDB();


            ContactCat cat = CSObject<ContactCat, int>.ReadSafe(Vacancies.ContactCatID);
            Caption = cat.Title;


            base.OnCreate(bundle);

            view = (ViewGroup)this.Window.PeekDecorView();

            // Contacts are shown newest first.
            this.listAdapter = new ContactItemListAdapter(this, cat.Contacts.OrderedBy("Date-"));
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
            Contact contact = listAdapter.GetItemAtPosition(e.Position);
            Vacancies.ContactID = contact.ContactID;
            // Hack to get about us working by saying a is the first one in each world
            if (Vacancies.nAgency == 3001 && contact.Body=="a")
            {
                // move on baby
                Vacancies.ContactCatID = CSObject<ContactCat>.All().Where("Title ='Our Divisions'").First().CatID;
                // Each hop pushes another contactlist instance onto the back stack.
                StartActivity(typeof(contactlist));
            }
            else
            {
                // move on baby
                StartActivity(typeof(ContactItem));
            }
        }
    }
}
