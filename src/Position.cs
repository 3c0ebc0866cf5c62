/*
 * Edits the candidate's position details kept in NSUserDefaults. OnCreate fills the four text
 * fields from the settings and, for every agency but 3121, hides the title, location and date
 * rows. The title and date are saved as soon as they are picked; the job and location fields are
 * typed in, so OnPause writes them back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace belreria
{
	/// <summary>
	/// The candidate's position (3032) or, for 3121, preferred sector, title, location and date of birth: kept
	/// in the settings CJobTitle, Title, Location and Date, which Profile shows and sends when it registers.
	/// </summary>
	[Activity (Label = "Position")]
	public class Position : ActivityA
	{
		TableRow LocationRow;
		TableRow DateRow;
		TableRow TitleRow;

		/// <summary>
		/// The date is stored in its long form, the same text the field shows.
		/// </summary>
		void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e) {
			NSUserDefaults.StandardUserDefaults.SetString (e.Date.ToLongDateString (), "Date");
			(FindViewById (Resource.Id.date) as TextView).Text = e.Date.ToLongDateString ();
		}
		protected override void OnCreate (Bundle bundle)
		{
			SetContentView (Resource.Layout.position);
			Caption = "Position";
			base.OnCreate (bundle);
			ViewGroup view = (ViewGroup)Window.PeekDecorView ();
			if (Vacancies.bImages) {
				view.SetBackgroundDrawable (Vacancies.background);
			} else {
				view.SetBackgroundColor (Vacancies.WindowColor);
			}
			(FindViewById (Resource.Id.job) as TextView).Text = NSUserDefaults.StandardUserDefaults.StringForKey ("CJobTitle");
			(FindViewById (Resource.Id.title) as TextView).Text = NSUserDefaults.StandardUserDefaults.StringForKey ("Title");
			(FindViewById (Resource.Id.location) as TextView).Text = NSUserDefaults.StandardUserDefaults.StringForKey ("Location");
			(FindViewById (Resource.Id.date) as TextView).Text = NSUserDefaults.StandardUserDefaults.StringForKey ("Date");
			TitleRow = FindViewById<TableRow> (Resource.Id.TitleRow);
			LocationRow = FindViewById<TableRow> (Resource.Id.LocationRow);
			DateRow = FindViewById<TableRow> (Resource.Id.DateRow);
			// Only 3121 relabels the job field and keeps the other rows visible.
			if (Vacancies.nAgency == 3121) {
				(FindViewById (Resource.Id.jobTitle) as TextView).Text = "Preferred Sector";
			} else {
				TitleRow.Visibility = ViewStates.Gone;
				LocationRow.Visibility = ViewStates.Gone;
				DateRow.Visibility = ViewStates.Gone;
			}
			string[] titles = { "Mr", "Mrs", "Miss", "Ms", "Dr" };
			TitleRow.Click += delegate {
				new AlertDialog.Builder (this).SetItems (titles, (a, b) => {
					// b.Which is the index of the chosen item in titles.
					NSUserDefaults.StandardUserDefaults.SetString (titles [b.Which], "Title");
					(FindViewById (Resource.Id.title) as TextView).Text = titles [b.Which];
				}).Show ();
			};
			DateRow.Click += delegate {
				DateTime today = DateTime.Today;
				// DatePickerDialog counts months from 0, hence Month - 1; it opens at today, not
				// at the stored date.
				new DatePickerDialog (this, OnDateSet, today.Year, today.Month - 1, today.Day).Show ();
			};
		}
		protected override void OnPause ()
		{
			// Saved on each pause so typed text survives leaving the screen; Title and Date were
			// saved when picked.
			NSUserDefaults.StandardUserDefaults.SetString ((FindViewById (Resource.Id.job) as TextView).Text, "CJobTitle");
			NSUserDefaults.StandardUserDefaults.SetString ((FindViewById (Resource.Id.location) as TextView).Text, "Location");
			base.OnPause ();
		}
	}
}
