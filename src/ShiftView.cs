/*
 * Shows a shift form with description, title, start and end times and an alert choice; the tree is
 * built before base.OnCreate, after which the header is tinted and the Save button is shown.
 */
using System;

using MonoDroid.Dialog;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using datamap;
using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Net;

namespace belreria
{
	[Activity (Label="", WindowSoftInputMode = SoftInput.AdjustPan)]
	public class ShiftView : DialogActivity
	{
		public static EntryElement shiftDescription = new EntryElement ("Description", string.Empty, Resource.Layout.multilinelistitem);
		public static EntryElement shiftTitle = new EntryElement ("Title", string.Empty);
		/// <summary>
		/// dtStart and dtEnd have no initializer, so they still hold default(DateTime) when the
		/// time elements below are created in declaration order.
		/// </summary>
		static DateTime dtStart;
		static DateTime dtEnd;
		public static TimeElement startTime = new TimeElement ("Start Time", dtStart);
		public static TimeElement endTime = new TimeElement ("End Time", dtEnd);
		/// <summary>
		/// The radio group "xdesert" starts at the index stored under the "alert" key; the radio
		/// elements in MakeRoot join it through that group name.
		/// </summary>
		static RadioGroup alert = new RadioGroup ("xdesert", NSUserDefaults.StandardUserDefaults.IntForKey ("alert"));

		private void MakeRoot ()
		{
			Root = new RootElement (Title) {
				new Section (string.Empty) {
					shiftDescription,
					shiftTitle,
					startTime,
					endTime,
					new RootElement ("Alert", alert) {
						new Section () {
							// The order of the options gives each choice its index, from None at 0
							// to On start time at 8.
							new RadioElement ("None", "xdesert"),
							new RadioElement ("5 minutes before", "xdesert"),
							new RadioElement ("15 minutes before", "xdesert"),
							new RadioElement ("30 minutes before", "xdesert"),
							new RadioElement ("1 hour before", "xdesert"),
							new RadioElement ("2 hours before", "xdesert"),
							new RadioElement ("1 day before", "xdesert"),
							new RadioElement ("2 days before", "xdesert"),
							new RadioElement ("On start time", "xdesert"),
						}
					}
				}
			};
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			MakeRoot ();
			Caption = "Edit Shift";
			base.OnCreate (bundle);

			View layoutheader = FindViewById<View> (Resource.Id.viewheadbg);
			layoutheader.SetBackgroundColor (Vacancies.TintColor);
			Button btnSave = FindViewById<Button> (Resource.Id.shiftcommit);
			btnSave.SetTextSize (ComplexUnitType.Pt, 6);
			helper.ButtonColor (btnSave);
			btnSave.Visibility = ViewStates.Visible;
			btnSave.Click += (a, b) => {

			};
		}
	}
}
