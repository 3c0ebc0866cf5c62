using Android.App;

namespace belreria
{
	[Activity(Label = "Availability")]
	public class availability : ActivityA
	{
	}
}
