using System;
using System.Linq;
using Android.Content;
using Android.Widget;

namespace belreria
{
	/// <summary>
	/// A month of days. Redraw asks the owner about each day: whether it can be picked, is marked and
	/// holds an expense. Days that cannot be picked show "-", days with an expense "*".
	/// </summary>
	public class CalendarMonthView : TextView
	{
		DateTime month = DateTime.Today;

		public CalendarMonthView(Context context) : base(context)
		{
		}

		public DateTime SelectedDate { get; private set; } = DateTime.Today;
		public Action<DateTime> OnDateSelect { get; set; }
		public Action<DateTime> OnMonthChanged { get; set; }
		public Func<DateTime, bool> IsDateAvailable { get; set; }
		public Func<DateTime, bool> IsDateMarked { get; set; }
		public Func<DateTime, bool> IsDateExpense { get; set; }

		public void SetDate(DateTime date, bool select)
		{
			DateTime first = new DateTime(date.Year, date.Month, 1);
			bool changed = first != month;
			month = first;
			if (select)
				SelectedDate = date.Date;
			if (changed && OnMonthChanged != null)
				OnMonthChanged(month);
			Redraw();
		}

		public void Redraw()
		{
			Text = month.ToString("MMMM yyyy") + ":" + string.Concat(Enumerable.Range(0, DateTime.DaysInMonth(month.Year, month.Month)).Select(d => month.AddDays(d)).Select(day =>
				" " + day.Day + (IsDateAvailable != null && !IsDateAvailable(day) ? "-" : "") + (IsDateMarked != null && IsDateMarked(day) && IsDateExpense != null && IsDateExpense(day) ? "*" : "")));
		}
	}
}
