using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace belreria
{
	/// <summary>
	/// The days the candidate can work. A tap on a day of the calendar adds the day, or takes it away
	/// again; the days are kept in the app file "availability" at once and Send gives them to the
	/// agency. Vacancies.m_Hoursy keeps the days as last sent, and bSend tells the home screen there
	/// are changes not sent yet.
	/// </summary>
	[Activity(Label = "Availability")]
	public class availability : ActivityA
	{
		CalendarMonthView calendar;

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 11);
			Finish();
			return true;
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.availability);
			Caption = "Availability";
			base.OnCreate(bundle);
			// Reads the saved days into m_Hoursx.
			List<Time> days = Vacancies.m_Hours;
			if (!Vacancies.bSend)
				Vacancies.m_Hoursy = JsonConvert.DeserializeObject<List<Time>[]>(JsonConvert.SerializeObject(Vacancies.m_Hoursx));
			calendar = FindViewById<CalendarMonthView>(Resource.Id.calendarView2);
			calendar.IsDateAvailable = date => date.Date >= DateTime.Today;
			calendar.IsDateMarked = date => true;
			calendar.IsDateExpense = date => Day(date) != null;
			calendar.OnDateSelect = date =>
			{
				if (Day(date) != null)
					Vacancies.Remove(Day(date));
				else
					Vacancies.Add(new Time { From = date.Date, To = date.Date.AddDays(1) });
				Vacancies.bSend = true;
				calendar.Redraw();
			};
			calendar.SetDate(DateTime.Today, true);
			FindViewById<Button>(Resource.Id.btnSend).Click += (s, e) => Send();
		}

		static Time Day(DateTime date)
		{
			return Vacancies.m_Hoursx[0].FirstOrDefault(t => t.From == date.Date);
		}

		void Send()
		{
			if (!Vacancies.signedin)
			{
				Vacancies.bFromAvailable = true;
				Vacancies.bFromAvail = true;
				StartActivity(typeof(Social));
				return;
			}
			string result = Vacancies.uploadWeb2(Vacancies.strAvailBasic, new string[] { "Agency", "GUID", "Availability" },
				new string[] { Vacancies.nAgency.ToString(), Vacancies.strGUID, JsonConvert.SerializeObject(Vacancies.m_Hoursx[0]) });
			if (result != "OK")
			{
				Toast.MakeText(this, "Your availability could not be sent.", ToastLength.Long).Show();
				return;
			}
			Vacancies.m_Hoursy = JsonConvert.DeserializeObject<List<Time>[]>(JsonConvert.SerializeObject(Vacancies.m_Hoursx));
			Vacancies.bSend = false;
			Toast.MakeText(this, "Your availability has been sent.", ToastLength.Long).Show();
		}
	}
}
