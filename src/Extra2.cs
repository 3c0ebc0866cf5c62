/*
 * Edits five free-text profile fields that are stored in NSUserDefaults under fixed keys. The
 * entry elements are static, so they are built and seeded from storage once, on first use of the
 * class, and shared by every instance. OnResume reloads them, and OnPause and OnStop write them
 * back. On a restore from a saved bundle, the agency number and the Vacancies colour scheme are
 * rebuilt before the root is built.
 */
using Android.App;
using Android.OS;
using MonoDroid.Dialog;
using Vici.CoolStorage;
using datamap;
using Android.Text;
using Android.Content;
using Android.Views;

namespace belreria
{
	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]					
	public class Extra2 : DialogActivity
	{
		
		public Extra2() : base()
		{}
		protected override void OnCreate (Bundle bundle)
		{
			if (bundle != null)
			{		
				// GetInt gives 0 when the bundle has no 'Agency' entry.
				Vacancies.nAgency = bundle.GetInt("Agency");
				Vacancies.TitleColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.AppBar));
				Vacancies.TintColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.TypeTint));
				Vacancies.WindowColorA = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.MainWindowColorA));
				Vacancies.MenuColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.Menu));
				Vacancies.WindowColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.MainWindowColor));
				Vacancies.TextColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.TextColor));
				Vacancies.HeadlineColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.HeadlineColor));
				Vacancies.ButtonColor = Android.Graphics.Color.ParseColor (this.Resources.GetString (Resource.Color.ButtonColor));
			}
			InitializeRoot();
			base.OnCreate (bundle);
		}

		/// <summary>
		/// Captions and keys differ: 'Current employer' is stored under Address1, 'Current salary'
		/// under Address2 and 'Previous employer' under PostCode, so a caption change must keep its
		/// key.
		/// </summary>
		private static EntryElement CurentJobTitle = new EntryElement ("Current job title", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
		private static EntryElement Address1 = new EntryElement ("Current employer", NSUserDefaults.StandardUserDefaults.StringForKey ("Address1"));
		private static EntryElement Address2 = new EntryElement ("Current salary", NSUserDefaults.StandardUserDefaults.StringForKey ("Address2"));
		private static EntryElement Town 	 = new EntryElement ("Town", NSUserDefaults.StandardUserDefaults.StringForKey ("Town"));
		private static EntryElement PostCode = new EntryElement ("Previous employer", NSUserDefaults.StandardUserDefaults.StringForKey (  "PostCode"));

		/// <summary>
		/// Each value is written under the same key it is read from in the initializers and
		/// OnResume; a different key would lose it.
		/// </summary>
		private void Save()
		{
			NSUserDefaults.StandardUserDefaults.SetString (CurentJobTitle.Value, "CJobTitle");
			NSUserDefaults.StandardUserDefaults.SetString (Address1.Value, "Address1");
			NSUserDefaults.StandardUserDefaults.SetString (Address2.Value, "Address2");
			NSUserDefaults.StandardUserDefaults.SetString (Town.Value, "Town");
			NSUserDefaults.StandardUserDefaults.SetString (PostCode.Value, "PostCode");
		}

		protected override void OnResume ()
		{
			// Reloading on resume makes the shared elements show the stored text, including values
			// an earlier OnPause wrote.
			if (CurentJobTitle != null){
				CurentJobTitle.Value = NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle");
				Address1.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Address1");
				Address2.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Address2");
				Town.Value = NSUserDefaults.StandardUserDefaults.StringForKey("Town");
				PostCode.Value = NSUserDefaults.StandardUserDefaults.StringForKey("PostCode");
			}
			base.OnResume ();
		}

		protected override void OnPause ()
		{
			Save();
			base.OnPause ();
		}

		protected override void OnStop ()
		{
			Save ();
			base.OnStop ();
		}


		private void InitializeRoot() 
		{
			// Each new instance places the same static element objects into its root.
			Root = new RootElement("Extra Details") {
			new Section (string.Empty) {
				CurentJobTitle, Address1, Address2, Town, PostCode
			}};
		}
    }
}
