using Android.App;

namespace belreria
{
	[Activity(Label = "Jobs")]
	public class joblist : ActivityA
	{
	}
}
