namespace belreria
{
	/// <summary>A time the candidate is available to work, kept in the app file "availability".</summary>
	public class Time
	{
	}
}
