using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace belreria
{
	/// <summary>
	/// A small count shown beside a view, such as the number of new jobs on the jobs button. It sits
	/// next to its target in the target's parent (not attached where there is no target) and stays
	/// hidden until show().
	/// </summary>
	public class BadgeView : TextView
	{
		public static Color DEFAULT_BADGE_COLOR { get; set; } = Color.ParseColor("#CCFF0000");

		public BadgeView(Context context, View target, Color badgeColor) : base(context)
		{
			SetBackgroundColor(badgeColor);
			SetTextColor(Color.White);
			Visibility = ViewStates.Gone;
			if (target != null)
				((ViewGroup)target.Parent).AddView(this);
		}

		public void show()
		{
			Visibility = ViewStates.Visible;
		}

		public void hide()
		{
			Visibility = ViewStates.Gone;
		}
	}
}
