using System;

namespace belreria
{
	/// <summary>A time the candidate is available to work, from when to when; kept in the app file "availability".</summary>
	public class Time
	{
		public DateTime From { get; set; }
		public DateTime To { get; set; }
	}
}
