using Android.App;

namespace belreria
{
	[Activity(Label = "Filters")]
	public class catfilterlist : ActivityA
	{
	}
}
