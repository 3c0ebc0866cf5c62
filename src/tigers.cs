/*
 * Shows the contacts of the category titled '_Save Wild Tigers' as a list ordered with 'Date-',
 * captioned with that title without underscores. The category id goes into Vacancies.ContactCatID
 * before SetDB and is read back by id after it. A tapped row stores its ContactID and opens
 * ContactItem. Agency 3001 rows whose Body is 'a' open the 'Our Divisions' category in contactlist
 * instead.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using datamap;
using Vici.CoolStorage;
using Android.Text;
using belreria;

namespace belreria
{
	[Activity(Label = "")]			
	public class tigers : ActivityA
	{
		ContactItemListAdapter listAdapter;
		private Android.Views.ViewGroup view;

		public tigers() : base() { }

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			belreria.Vacancies.Menus (menu);

			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			belreria.Vacancies.DoMenu(this, item.ItemId, -1);
			Finish ();
			return true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			if (belreria.Vacancies.bImages && view != null) {
				view.SetBackgroundDrawable (null);
				view.SetBackgroundDrawable (Vacancies.background);
			}
			// listAdapter is built in OnCreate, which precedes every OnResume; notifying it
			// redraws the rows on each return.
			listAdapter.NotifyDataSetChanged ();
		}

		protected override void OnCreate (Bundle bundle)
		{
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
		        RequestWindowFeature (WindowFeatures.NoTitle);		        


			SetContentView (Resource.Layout.TigerTraining);

			// Finds the category by its exact stored title; if it is missing, tigersCat is null and the
			// next line throws.
			ContactCat tigersCat = CSObject<ContactCat, Int32>.All().Where("Title ='_Save Wild Tigers'").FirstOrDefault();
			Vacancies.ContactCatID = tigersCat.CatID;


			SetDB();

			// The category is read again after SetDB, so the list comes from the database in use
			// after that call.
			ContactCat cat = CSObject<ContactCat, int>.ReadSafe(Vacancies.ContactCatID);


			// '_Save Wild Tigers' gives the caption 'Save Wild Tigers'.
			Caption = cat.Title.Replace ("_", String.Empty);
			base.OnCreate (bundle);
			
			view = (ViewGroup)Window.PeekDecorView();

			listAdapter = new ContactItemListAdapter(this, cat.Contacts.OrderedBy("Date-"));
			ListView listView = FindViewById<ListView>(Resource.Id.tigers);
			if (Vacancies.bTableViews)
				listView.DividerHeight = 0;

			if (belreria.Vacancies.bImages) 
				view.SetBackgroundDrawable (Vacancies.background);
			else
				view.SetBackgroundColor (Vacancies.WindowColor);

			listView.Adapter = listAdapter;
			listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
		}

		private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Contact item = listAdapter.GetItemAtPosition(e.Position);
			Vacancies.ContactID = item.ContactID;
			if ((Vacancies.nAgency == 3001) && (item.Body == "a")) {
				// Unlike FirstOrDefault above, First throws when no category has this title.
				ContactCat cat = CSObject<ContactCat, Int32>.All().Where("Title ='Our Divisions'").First();
				Vacancies.ContactCatID = cat.CatID;
				StartActivity (typeof (contactlist));
			}
			else
				StartActivity (typeof (ContactItem));
		}

	}

}
