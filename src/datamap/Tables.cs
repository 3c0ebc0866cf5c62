/*
 * Each class maps a table to a CoolStorage object, a CSObject of itself keyed by int, so rows are
 * read through the static List and ReadSafe calls. Child collections are properties that call List
 * again on every get, filtered by the parent's ID, so each read builds a new list rather than
 * returning a held one. Parent links go the other way: the getter reads the parent by its stored
 * ID, and the setter copies only that ID, with null storing 0. CatJobs and AttribJob link jobs to
 * categories and to attribute items by pairs of IDs.
 */
using System;
using Vici.CoolStorage;

namespace datamap
{
	// The tables of pol.db3 (see pol.sql). The first property of each class is its key.

	public class Agency : CSObject<Agency, int>
	{
		public int AgencyID { get; set; }
		public string Name { get; set; }
		public string Twitter { get; set; }
		/// <summary>
		/// joblist keeps a job only when (JobtypeSetting &amp; job.JobType) = job.JobType, so this
		/// is a bit mask of allowed job types. With setting 6 (binary 110), a job of type 2 passes;
		/// type 1 fails because 6 &amp; 1 = 0; and type 3 fails because 6 &amp; 3 = 2, which is not
		/// 3.
		/// </summary>
		public int JobtypeSetting { get; set; }
		public int TotalAt { get; set; }
		/// <summary>
		/// Every read of these properties runs a new List call on this agency's AgencyID, so keep
		/// the result in a local when it is used more than once.
		/// </summary>
		public CSList<Office> Offices { get { return Office.List("AgencyID = @AgencyID", "@AgencyID", AgencyID); } }
		public CSList<JobCat> JobCats { get { return JobCat.List("AgencyID = @AgencyID", "@AgencyID", AgencyID); } }
		public CSList<Attribute> Attributes { get { return Attribute.List("AgencyID = @AgencyID", "@AgencyID", AgencyID); } }
		public CSList<NewCat> NewCats { get { return NewCat.List("AgencyID = @AgencyID", "@AgencyID", AgencyID); } }
		public CSList<ContactCat> ContactCats { get { return ContactCat.List("AgencyID = @AgencyID", "@AgencyID", AgencyID); } }
	}

	public class Office : CSObject<Office, int>
	{
		public int OfficeID { get; set; }
		public int AgencyID { get; set; }
		public string Telephone { get; set; }
	}

	/// <summary>The candidate on this phone (row 1).</summary>
	public class User : CSObject<User, int>
	{
		public int UserID { get; set; }
		public bool SignedIn { get; set; }
		public string GUID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Nickname { get; set; }
		public string Email { get; set; }
		public string Password { get; set; }
		public string PhoneNo { get; set; }
		public string Citizenship { get; set; }
		public string Eligible { get; set; }
		public string Line1 { get; set; }
		public string Line2 { get; set; }
		public string City { get; set; }
		public string PostCode { get; set; }
	}

	/// <summary>The time of the last sync (row 1).</summary>
	public class Updates : CSObject<Updates, int>
	{
		public int ID { get; set; }
		public DateTime Updated { get; set; }
		public int Version { get; set; }
	}

	public class Job : CSObject<Job, int>
	{
		public int JobID { get; set; }
		public DateTime Date { get; set; }
		public string Title { get; set; }
		public string Body { get; set; }
		public decimal MinSalary { get; set; }
		public decimal MaxSalary { get; set; }
		public int SalaryType { get; set; }
		public int JobType { get; set; }
		public string Reference { get; set; }
		public string CurrCode { get; set; }
		public string Country { get; set; }
		public string Location { get; set; }
		public string Headline { get; set; }
		public decimal Longitude { get; set; }
		public decimal Latitude { get; set; }
		public decimal LocalMin { get; set; }
		public decimal LocalMax { get; set; }
		public DateTime Expires { get; set; }
		/// <summary>1 new, 0 seen.</summary>
		public int Viewed { get; set; }
		public bool Visible { get; set; }
		public bool Deleted { get; set; }
	}

	public class JobCat : CSObject<JobCat, int>
	{
		public int CatID { get; set; }
		public int AgencyID { get; set; }
		public int IndustryID { get; set; }
		public string Title { get; set; }
		public DateTime Date { get; set; }
		/// <summary>
		/// joblist.Show overwrites both counts before listing the categories. NewOnes gets the
		/// number of this category's jobs that pass the filters, and Jobs gets how many of those
		/// have Viewed 1.
		/// </summary>
		public int Jobs { get; set; }
		public int NewOnes { get; set; }
		/// <summary>
		/// joblist lists only this agency's categories with Visible = 1, and only those of one
		/// industry when an IndustryID is set.
		/// </summary>
		public bool Visible { get; set; }
		public bool Deleted { get; set; }
	}

	public class CatJobs : CSObject<CatJobs, int>
	{
		public int ID { get; set; }
		/// <summary>
		/// joblist finds a category's jobs through this table joined to attribjob on JobID, so a
		/// job without a row here, or without any attribute item, never appears under the category.
		/// </summary>
		public int CatID { get; set; }
		public int JobID { get; set; }
	}

	public class Industry : CSObject<Industry, int>
	{
		public int IndustryID { get; set; }
		public string Title { get; set; }
		public bool Visible { get; set; }
		public CSList<JobCat> JobCats { get { return JobCat.List("IndustryID = @IndustryID", "@IndustryID", IndustryID); } }
	}

	public class Attribute : CSObject<Attribute, int>
	{
		public int AttributeID { get; set; }
		public int AgencyID { get; set; }
		public int CatID { get; set; }
		public string Title { get; set; }
		public CSList<AttributeItem> AttributeItems { get { return AttributeItem.List("AttributeID = @AttributeID", "@AttributeID", AttributeID); } }
	}

	public class AttributeItem : CSObject<AttributeItem, int>
	{
		public int AttributeItemID { get; set; }
		public int AttributeID { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// joblist counts only visible items, and a job must have visible items from as many
		/// distinct attributes as Vacancies.ats. Hiding an item can therefore drop every job that
		/// relied on it for its attribute.
		/// </summary>
		public bool Visible { get; set; }

		public Attribute Attribute
		{
			get { return Attribute.ReadSafe(AttributeID); }
			// Assigning stores just the item's AttributeID; null stores 0.
			set { AttributeID = value == null ? 0 : value.AttributeID; }
		}
	}

	public class AttribJob : CSObject<AttribJob, int>
	{
		public int ID { get; set; }
		public int AttributeItemID { get; set; }
		public int JobID { get; set; }
	}

	public class NewCat : CSObject<NewCat, int>
	{
		public int CatID { get; set; }
		public int AgencyID { get; set; }
		public string Title { get; set; }
		public DateTime Date { get; set; }
		public bool Visible { get; set; }
		public bool Deleted { get; set; }
		public CSList<NewStory> NewStories { get { return NewStory.List("CatID = @CatID", "@CatID", CatID); } }

		public Agency Agency
		{
			get { return Agency.ReadSafe(AgencyID); }
			set { AgencyID = value == null ? 0 : value.AgencyID; }
		}
	}

	public class NewStory : CSObject<NewStory, int>
	{
		public int StoryID { get; set; }
		public int CatID { get; set; }
		public string Title { get; set; }
		public string Body { get; set; }
		public DateTime Date { get; set; }
		public bool Viewed { get; set; }
		public bool Interested { get; set; }
		public bool Deleted { get; set; }
	}

	public class ContactCat : CSObject<ContactCat, int>
	{
		public int CatID { get; set; }
		public int AgencyID { get; set; }
		public string Title { get; set; }
		public DateTime Date { get; set; }
		public bool Deleted { get; set; }
		public CSList<Contact> Contacts { get { return Contact.List("CatID = @CatID", "@CatID", CatID); } }

		public Agency Agency
		{
			get { return Agency.ReadSafe(AgencyID); }
			set { AgencyID = value == null ? 0 : value.AgencyID; }
		}
	}

	public class Contact : CSObject<Contact, int>
	{
		public int ContactID { get; set; }
		public int CatID { get; set; }
		public string Title { get; set; }
		public string Body { get; set; }
		public DateTime Date { get; set; }
		public bool CallMe { get; set; }
		public bool Deleted { get; set; }
	}
}
