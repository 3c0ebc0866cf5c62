using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace belreria
{
	/// <summary>
	/// A month of days: its name, then a line a week from Monday in cells a seventh of the screen wide and as high.
	/// Redraw asks the owner about each day: whether it can be picked, is marked and holds an expense. Days that
	/// cannot be picked show "-", days with an expense "*", the selected day ">". A touch on a day that can be
	/// picked selects it; on the name's line it turns to the month before (left half) or after (right half).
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

		/// <summary>Cells before the 1st in its week.</summary>
		int Offset { get { return ((int)month.DayOfWeek + 6) % 7; } }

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
			Text = month.ToString("MMMM yyyy") + string.Concat(Enumerable.Range(-Offset, Offset + DateTime.DaysInMonth(month.Year, month.Month)).Select(d => month.AddDays(d)).Select((day, i) =>
				(i % 7 == 0 ? "\n" : "") + (day < month ? "    " : (day == SelectedDate ? ">" : " ") + day.Day.ToString().PadLeft(2)
				+ (IsDateAvailable != null && !IsDateAvailable(day) ? "-" : IsDateMarked != null && IsDateMarked(day) && IsDateExpense != null && IsDateExpense(day) ? "*" : " "))));
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			int cell = Resources.DisplayMetrics.WidthPixels / 7;
			int column = (int)e.GetX() / cell, row = (int)e.GetY() / cell;
			DateTime day = month.AddDays(row * 7 - 7 + column - Offset);
			if (e.Action != MotionEventActions.Up || column > 6)
				return true;
			if (row == 0)
				SetDate(month.AddMonths(column < 3 ? -1 : column > 3 ? 1 : 0), false);
			else if (day.Month == month.Month && (IsDateAvailable == null || IsDateAvailable(day)))
			{
				SelectedDate = day;
				Redraw();
				if (OnDateSelect != null)
					OnDateSelect(day);
			}
			return true;
		}
	}
}
