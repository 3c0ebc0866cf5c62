using Android.App;

namespace belreria
{
	[Activity(Label = "Job")]
	public class AgencyJobItem : ActivityA
	{
	}
}
