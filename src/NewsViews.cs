using Android.App;

namespace belreria
{
	[Activity(Label = "News")]
	public class NewsViews : ActivityA
	{
	}
}
