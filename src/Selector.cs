using Android.App;

namespace belreria
{
	[Activity(Label = "Select")]
	public class Selector : ActivityA
	{
	}
}
