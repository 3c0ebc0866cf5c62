/*
 * Plain property classes that JSON answers and CSDatabase.RunQuery rows are filled into by
 * property name. The answer classes carry an int errorCode; most also carry a data payload, whose
 * shape is given by a nested or separate class, and some an errorMessage.
 */
using System.Collections.Generic;

namespace datamap
{
	// The JSON answers of the agency server and the rows of the app's own queries.

	/// <summary>The candidate's record, as register and sign-in answer.</summary>
	public class dataresult
	{
		public int errorCode { get; set; }
		public string errorMessage { get; set; }
		public Candidate data { get; set; }

		public class Candidate
		{
			public string GUID { get; set; }
			public string First_Name { get; set; }
			public string Last_Name { get; set; }
			public string EmailAddress { get; set; }
			public string Nickname { get; set; }
			public string Password { get; set; }
			public string Phone { get; set; }
			public string Citizenship { get; set; }
			public string extraStateProvince { get; set; }
			/// <summary>
			/// The address parts arrive as an array of entries rather than as fields of the
			/// candidate itself, so the array must be read to get them.
			/// </summary>
			public ExtraDetail[] ExtraDetail { get; set; }
		}

		public class ExtraDetail
		{
			public string extraHouseNo { get; set; }
			public string extraStreetAddress { get; set; }
			public string extraCity { get; set; }
			public string extraPostCode { get; set; }
			public string extraStateProvince { get; set; }
		}
	}

	public class deviceresult
	{
		public int errorCode { get; set; }
		public string errorMessage { get; set; }
		public Device data { get; set; }

		public class Device
		{
			public string Phone { get; set; }
		}
	}

	/// <summary>The candidate's applications (jobstatus).</summary>
	public class statusresult
	{
		public int errorCode { get; set; }
		public List<retap> data { get; set; }
	}

	public class retap
	{
		public int JOBID { get; set; }
		public long APPLICATIONID { get; set; }
		public IEnumerable<stats> statuses { get; set; }
	}

	public class stats
	{
		public int status { get; set; }
	}

	public class statusresult1
	{
		public int errorCode { get; set; }
		public string errorMessage { get; set; }
	}

	public class cvresult
	{
		public int errorCode { get; set; }
		public List<CV> data { get; set; }
	}

	public class CV
	{
		public int ID { get; set; }
		public string name { get; set; }
	}

	public class QueryResult
	{
		/// <summary>
		/// RunQuery matches the selected columns to these properties by name: joblist's query
		/// selects job.JobID and job.Viewed, and counts a row as unread when Viewed is 1.
		/// </summary>
		public int JobID { get; set; }
		public int Viewed { get; set; }
	}

	public class doubleResult
	{
		public int view { get; set; }
		public int total { get; set; }
	}

	/// <summary>A row of the filter lists: type 0 an Industry, 1 an Attribute in item.</summary>
	public class filter
	{
		public int type { get; set; }
		public object item { get; set; }
		public string title { get; set; }
	}
}
