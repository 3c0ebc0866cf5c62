using Android.App;

namespace belreria
{
	[Activity(Label = "Position")]
	public class Position : ActivityA
	{
	}
}
