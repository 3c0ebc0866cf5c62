/*
 * Binds a CoolStorage list of Contact records to an Android list, one row per contact showing its
 * title between a bullet and an arrow. Row styling comes from static Vacancies settings read on
 * each draw: striped backgrounds, bullet tint, text color, and a larger title on devices that are
 * not phones. GetItem and GetItemId return only the position, so callers get the record through
 * GetItemAtPosition.
 */
namespace belreria
{
	using System;

	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Graphics;
	using datamap;

	using Newtonsoft.Json;

	public class ContactItemListAdapter : BaseAdapter
	{
		
		Activity context;
		public Vici.CoolStorage.CSList<datamap.Contact> items;
		/// <summary>
		/// Set once in the constructor; when false, titles are enlarged to 22.
		/// </summary>
		bool bPhone;

		public ContactItemListAdapter(Activity context, Vici.CoolStorage.CSList<datamap.Contact> it) 
		{
			this.context = context;
			this.items = it;
			bPhone = Vacancies.IsPhone(context);
		}

		public override int Count
		{
			// CountFast gives the number of rows the list view asks for, so items must be set
			// before the list is shown.
			get { return items.CountFast; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			datamap.Contact contact = items[position];

			// A recycled row is reused as it stands, so each styled property below is set again
			// for the new position.
			View view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.contacts, parent, false)) as RelativeLayout;

			if (Vacancies.bTableViews)
			{
				if (position % 2 == 0)
				{
					view.SetBackgroundColor (Vacancies.WindowColorA);
				}
				else
				{
					view.SetBackgroundColor (Vacancies.WindowColor);
				}
			}

			ImageView iv = view.FindViewById<ImageView>(Resource.Id.imageView1);
			TextView tv = view.FindViewById<TextView>(Resource.Id.textView1);
			ImageView ivg = view.FindViewById<ImageView>(Resource.Id.imageView3);
		
			iv.SetImageResource (Resource.Drawable.bullet_02);

			if (Vacancies.screen != 0)
			{
				iv.SetColorFilter (Vacancies.TintColor, Android.Graphics.PorterDuff.Mode.Multiply);
			}

			tv.SetText(contact.Title, Android.Widget.TextView.BufferType.Normal);
			tv.SetTextColor (Vacancies.TextColor);
			tv.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

			if (!bPhone)
			{
				tv.TextSize = 22f;
			}

			ivg.SetImageResource (Resource.Drawable.arrow);

			return view;
		}



		public datamap.Contact GetItemAtPosition(int position)
		{
			return items[position];
		}

	
	}
}
