/*
 * Lists every contact of the category titled '_Internal' as a brochure element in one
 * hidden-header section, and builds the dialog root before the base OnCreate. A tap opens the
 * contact screen through Vacancies.ContactID. When the element value holds a link between 'hpdf-'
 * and '-hpdf', the tap passes that link to the system viewer instead. Any options item is handled
 * by Vacancies.DoMenu, and the screen then closes.
 */
using System;
using System.Linq;
using Android.App;
using MonoDroid.Dialog;
using Vici.CoolStorage;
using datamap;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;

namespace belreria
{
	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]					
    public class Brochures : DialogActivity
	{
		public Brochures()
		{}
		
	    protected override void OnCreate (Bundle bundle)
				{
					MakeRoot();
			base.OnCreate (bundle);
		}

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
    	void MakeRoot()
		{
			var root = new RootElement ("Brochures");
			Section sec = new Section(String.Empty) { Hidden = true };
			// With no such category, cat is null and the loop below throws.
			ContactCat cat = CSObject<ContactCat>.All().Where("Title ='_Internal'").FirstOrDefault();
			foreach (Contact x in cat.Contacts)
			{
				BrochureElement be = null;
				be = new BrochureElement(x.Title, x.Body, delegate {
					string strCaption = be.Value;
					if (strCaption.IndexOf("hpdf-") == -1) {
						// The contact is looked up again by its caption, and only the first
						// contact with that title is used.
						Contact con = CSObject<Contact>.List("Title = @Title", "@Title", be.Caption).FirstOrDefault();
						Vacancies.ContactID = con.ContactID;
						StartActivity (typeof (ContactItem));
					}
					else {
						int nStart = strCaption.IndexOf("hpdf-");
						int nEnd =strCaption.IndexOf("-hpdf");
						// The text between the markers is taken, so 5 is the marker length. For
						// "xhpdf-ABC-hpdf", nStart is 1, nEnd is 9 and the result is "ABC".
						string strLink = strCaption.Substring(nStart+5, nEnd - nStart-5);
						var uri = Android.Net.Uri.Parse (strLink);
						var intent = new Intent (Intent.ActionView, uri);
						StartActivity (intent);
					}
					return;
				});
				sec.Add(be);
			}
			root.Add(sec);
			Root = root;
		}
	}
}
