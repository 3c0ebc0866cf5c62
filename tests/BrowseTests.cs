/*
 * Covers the vacancy list, the filters that hide categories, attribute items, job types and
 * salaries, and keyword search, all seen through screen dumps and the phone's database. Switch
 * walks a path of filter rows and backs out to home, so each call toggles one setting and returns
 * the home screen with its badge. Two tests bypass the UI. They point CoolStorage at the phone's
 * database and call Vacancies.SendFilters and Vacancies.Salary in-process, changing Visible flags
 * or job rates with SQL first.
 */
using belreria;
using Vici.CoolStorage;
using Xunit;

namespace tests
{
	/// <summary>The job list, the vacancy filters, keyword search and industry selection.</summary>
	[Collection("app")]
	public class BrowseTests
	{
		/// <summary>Taps the rows of the path from the filters (the last one switches), then goes back home.</summary>
		static string Switch(Phone phone, params int[] rows)
		{
			// Menu 2 opens the filters, and each row in rows opens the next level down. The last
			// tap toggles that row.
			phone.Run("menu 2");
			foreach (int row in rows)
				phone.Run("item listView1 " + row);
			// There is one back for each row tapped, which returns to home.
			foreach (int row in rows)
				phone.Run("back");
			return phone.Screen;
		}

		[Fact]
		public void TheJobListShowsTheVacanciesByCategoryAndOpensOne()
		{
			using (Phone phone = Phone.Home())
			{
				// The category row counts its entries and the unread ones among them.
				Assert.Contains("[0] @bullet_02 | Electrical | 2 Entries 2 unread | @arrow", phone.Run("click imageButton1"));
				string jobs = phone.Run("item listView1 0");
				Assert.Contains("TextView myTextView1 \"Electrical\"", jobs);
				Assert.Contains("[0] @bullet_02 | Mechanical Engineer | ", jobs);
				Assert.Contains("| Aberdeen | £45k - £55k/Year | ", jobs);
				Assert.Contains("[1] @bullet_02 | Electrical Supervisor | ", jobs);
				Assert.Contains("screen: belreria.AgencyJobItem", phone.Run("item listView1 1"));
				// Static reads Vacancies.JobID inside the running app, which opening the job has
				// set.
				Assert.Equal(302704, phone.Static("belreria.Vacancies", "JobID"));
				Assert.Contains("[4] @bullet_02 | Wind & Solar", phone.Run("back", "back"));
			}
		}

		[Fact]
		public void SwitchingOffACategoryAnItemOrAJobTypeTakesItsJobsOutOfTheListAndTheBadge()
		{
			using (Phone phone = Phone.Home())
			{
				Assert.Contains("BadgeView \" 4 \"", Switch(phone, 0, 3, 0));
				// The switch is stored on the phone as Visible 0 on the category's row.
				Assert.Equal(0L, Server.Query(phone.Database, "SELECT Visible FROM JobCat WHERE CatID = 302703"));
				Assert.DoesNotContain("Wind & Solar", phone.Run("click imageButton1"));
				// Repeating the same path turns the row back on.
				Assert.Contains("BadgeView \" 5 \"", Switch(phone, 0, 3, 0));
				Assert.Contains("BadgeView \" 3 \"", Switch(phone, 1, 0));
				string jobs = phone.Run("click imageButton1");
				Assert.Contains("Smart Technology | 0 Entries 0 unread", jobs);
				Assert.Contains("Wind & Solar | 1 Entries 1 unread", jobs);
				// With a category and an item off, job 1's two categories give it four rows for two attributes.
				Assert.Contains("BadgeView \" 1 \"", Switch(phone, 0, 3, 0));
				Switch(phone, 0, 3, 0);
				// This turns the item back on, with the category still off.
				Assert.Contains("BadgeView \" 5 \"", Switch(phone, 1, 0));
				Assert.Contains("BadgeView \" 3 \"", Switch(phone, 3, 1));
				// Path 3, 1 switches a job type, and that is stored as JobtypeSetting on the
				// Agency row.
				Assert.Equal(1L, Server.Query(phone.Database, "SELECT JobtypeSetting FROM Agency"));
				Assert.DoesNotContain("Rig Crew | 1", phone.Run("click imageButton1"));
			}
		}

		[Fact]
		public void NarrowingTheSalaryRangeTakesTheJobsOutsideItOut()
		{
			using (Phone phone = Phone.Home())
			{
				// Filter row 4 opens the salary range, and the first pick shows a list of bounds
				// that ends with £150k+.
				Assert.Contains("[10] £150k+", phone.Run("menu 2", "item listView1 4", "dialog item 5"));
				Assert.Contains("Salary £50k - £80k", phone.Run("dialog item 3"));
				// The narrower range takes one job off the badge count.
				Assert.Contains("BadgeView \" 3 \"", phone.Run("back"));
				string jobs = phone.Run("click imageButton1", "item listView1 0");
				Assert.Contains("Mechanical Engineer", jobs);
				Assert.DoesNotContain("Electrical Supervisor", jobs);
			}
		}

		[Fact]
		public void SearchTriesThePhraseThenAllWordsThenAnyWord()
		{
			using (Phone phone = Phone.Home())
			{
				// One word that appears as a phrase in a single job gives one hit.
				string hits = phone.Run("menu 1", "type searcheditText turbine", "click searchbutton");
				Assert.Contains("[0] @bullet_02 | Wind Turbine Technician", hits);
				Assert.DoesNotContain("[1]", hits);
				// When the phrase has no match, a job holding all of the words is the single hit.
				hits = phone.Run("type searcheditText smart software", "key searcheditText enter");
				Assert.Contains("[0] @bullet_02 | Smart Meter Developer", hits);
				Assert.DoesNotContain("[1]", hits);
				// When no job holds all of the words, any word matches, which here gives two jobs.
				hits = phone.Run("type searcheditText derrickman supervisor", "key searcheditText enter");
				Assert.Contains("[0] @bullet_02 | Derrickman", hits);
				Assert.Contains("[1] @bullet_02 | Electrical Supervisor", hits);
				Assert.DoesNotContain("[0]", phone.Run("type searcheditText zebra", "click searchbutton"));
				// An empty search lists every job, so a fifth row exists.
				Assert.Contains("[4]", phone.Run("type searcheditText", "click searchbutton"));
				Assert.Contains("screen: belreria.AgencyJobItem", phone.Run("item searchlistView1 2"));
				Assert.Equal(302705, phone.Static("belreria.Vacancies", "JobID"));
			}
		}

		[Fact]
		public void ChoosingAnIndustryListsOnlyItsVacancies()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3004"))
			{
				// Agency 3004's industry list counts the entries, and the new ones among them, for
				// each industry.
				Assert.Contains("[2] Power | 2 entries 2 new entries", phone.Run("menu 8"));
				string jobs = phone.Run("item listView 0");
				Assert.Contains("[0] @bullet_02 | Rig Crew | 1 Entries 1 unread", jobs);
				Assert.DoesNotContain("[1]", jobs);
				jobs = phone.Run("item listView1 0");
				Assert.Contains("[0] @bullet_02 | Derrickman", jobs);
				Assert.DoesNotContain("[1]", jobs);
			}
		}

		[Fact]
		public void SendFiltersNamesTheFewerOfTheHiddenAndTheVisibleRows()
		{
			using (Phone phone = Phone.Home())
			{
				// Points CoolStorage at the phone's database so that Vacancies reads the same data
				// in-process.
				CSConfig.SetDB(phone.Database);
				// With everything visible, the category part names no ids.
				Assert.Equal("JCO!AIO,302701!AIO,302702!", Vacancies.SendFilters());
				Server.Query(phone.Database, "UPDATE JobCat SET Visible = 0 WHERE CatID = 302703");
				Server.Query(phone.Database, "UPDATE AttributeItem SET Visible = 0 WHERE AttributeItemID = 302701");
				// With one category hidden, the string names that single hidden one.
				Assert.Equal("JCF,302703!AIF,302701,302701!AIO,302702!", Vacancies.SendFilters());
				Server.Query(phone.Database, "UPDATE JobCat SET Visible = 0 WHERE CatID > 302702");
				Server.Query(phone.Database, "UPDATE AttributeItem SET Visible = 0 WHERE AttributeItemID = 302702");
				// With more categories hidden than visible, it switches to naming the two visible
				// ones.
				Assert.Equal("JCO,302701,302702!AIO,302701,302703!AIO,302702!", Vacancies.SendFilters());
			}
		}

		[Fact]
		public void SalaryKeepsJobsTouchingTheRangeAndWithoutARateAndLeavesTheTopOpen()
		{
			using (Phone phone = Phone.Home())
			{
				// Job 2 is given no minimum rate, and job 5 a range above every pick.
				Server.Query(phone.Database, "UPDATE Job SET LocalMin = 0 WHERE JobID = 302702");
				Server.Query(phone.Database, "UPDATE Job SET LocalMin = 200, LocalMax = 300 WHERE JobID = 302705");
				System.Func<double, double, object> jobs = (min, max) =>
				{
					Vacancies.minValue = min;
					Vacancies.maxValue = max;
					// Salary returns a WHERE fragment that needs an expression after it, so "1"
					// completes it. JobID % 100 keeps the job's last two digits.
					return Server.Query(phone.Database, "SELECT group_concat(JobID % 100) FROM (SELECT JobID FROM Job WHERE" + Vacancies.Salary() + "1 ORDER BY JobID)");
				};
				// Job 2, which has no rate, is kept by every range.
				Assert.Equal("2,3,4", jobs(30, 40));
				// A one-value range keeps the jobs whose range touches it.
				Assert.Equal("1,2", jobs(45, 45));
				Assert.Equal("2", jobs(140, 140));
				// Choosing maxRange as the top leaves the range open upward, so job 5 at 200 to
				// 300 is included.
				Assert.Equal("2,5", jobs(140, Vacancies.maxRange));
			}
		}
	}
}
