/*
 * Starts the app for agency 3027 on fresh and reused phone folders and checks the home screen, the
 * local job database, refreshes from the server, the menu and push messages. A Phone built on an
 * existing folder is the app started again, so tests open a second phone on the first one's folder
 * to see what survives. A broken proxy is put back in finally.
 */
using System.IO;
using System.Net;
using Xunit;

namespace tests
{
	/// <summary>Start and first-run setup, refresh, the menu and push messages (agency 3027, layout 2).</summary>
	[Collection("app")]
	public class StartTests
	{
		readonly Server server;

		public StartTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void FirstStartSetsUpTheDataAndASecondStartKeepsIt()
		{
			string folder;
			using (Phone phone = Phone.Home())
			{
				folder = phone.Folder;
				Assert.Contains("screen: belreria.MainActivity \"Home\"", phone.Screen);
				// The badge counts the five jobs seeded into the local database.
				Assert.Contains("BadgeView \" 5 \"", phone.Screen);
				Assert.Equal(5L, Server.Query(phone.Database, "SELECT COUNT(*) FROM Job"));
				// Changed locally so the second start can show it keeps the data rather than
				// setting it up again.
				Server.Query(phone.Database, "UPDATE Job SET Title = 'kept' WHERE JobID = 302701");
			}
			using (var phone = new Phone(folder))
			{
				// The constructor reads the screen before any command, so a restart is seen on the
				// splash.
				Assert.Contains("screen: belreria.SplashActivity", phone.Screen);
				Assert.Contains("screen: belreria.MainActivity", phone.Run("wait 5600"));
				Assert.Equal("kept", Server.Query(phone.Database, "SELECT Title FROM Job WHERE JobID = 302701"));
			}
		}

		/// <summary>Starts a fresh phone past the splash to home, then the app again on it, and returns the second home.</summary>
		static string StartAgain(params string[] sets)
		{
			string folder;
			using (Phone phone = Phone.Home(sets))
			{
				folder = phone.Folder;
				Assert.Contains("screen: belreria.MainActivity \"Home\"", phone.Screen);
			}
			using (var phone = new Phone(folder, sets))
				return phone.Run("wait 5600");
		}

		[Theory]
		[InlineData("3121", "9")]
		[InlineData("3027", "8")]
		public void AHomeWithoutANewsBadgeStartsAgain(string agency, string layout)
		{
			string home = StartAgain("integer/nAgency=" + agency, "integer/nLayout=" + layout);
			Assert.Contains("ImageButton imageButton1 image", home);
			Assert.Contains("ImageButton btnMain3 image", home);
			Assert.Contains("BadgeView \" 5 \"", home);
		}

		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(5)]
		[InlineData(6)]
		[InlineData(7)]
		[InlineData(10)]
		public void EveryHomeLayoutStartsOnAFreshPhoneAndAgain(int layout)
		{
			string home = StartAgain("integer/nLayout=" + layout);
			Assert.Contains("screen: belreria.MainActivity \"Home\"", home);
			// imageView3 is the logo that another test taps to refresh.
			Assert.Contains("ImageView imageView3", home);
		}

		[Fact]
		public void FirstStartWithoutTheServerEndsTheApp()
		{
			// The proxy points away from the server, so first-run setup cannot reach it; finally
			// puts the proxy back.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
			try
			{
				using (Phone phone = Phone.Home())
				{
					Assert.Contains("process killed", phone.Screen);
					Assert.True(phone.Ended);
					// The app ends before writing its database.
					Assert.False(File.Exists(phone.Database));
				}
			}
			finally
			{
				WebRequest.DefaultWebProxy = server.Proxy;
			}
		}

		[Fact]
		public void TappingTheLogoBringsNewAndRemovedJobs()
		{
			using (Phone phone = Phone.Home())
			{
				// A job for the refresh to bring down, tied on the server to a category and two
				// attributes.
				server.Sql("INSERT INTO Job (JobID, AgencyID, Date, Title, JobType, LocalMin, LocalMax, Expires) VALUES (302799, 3027, strftime('%Y-%m-%d 09:00:00.000', 'now'), 'Crane Operator', 1, 20, 25, '2099-01-01 00:00:00.000')");
				server.Sql("INSERT INTO CatJobs (ID, AgencyID, CatID, JobID) VALUES (302799, 3027, 302701, 302799)");
				server.Sql("INSERT INTO AttribJob (ID, AgencyID, AttributeItemID, JobID) VALUES (302798, 3027, 302701, 302799), (302799, 3027, 302704, 302799)");
				// Tapping the logo refreshes: the badge grows to six, and the job reaches the
				// local database.
				Assert.Contains("BadgeView \" 6 \"", phone.Run("click imageView3"));
				Assert.Equal("Crane Operator", Server.Query(phone.Database, "SELECT Title FROM Job WHERE JobID = 302799"));

				server.Sql("DELETE FROM Job WHERE JobID = 302799");
				Assert.Contains("BadgeView \" 5 \"", phone.Run("click imageView3"));
				// ExecuteScalar gives null when no row matches, so the refresh removed the job
				// that was deleted on the server.
				Assert.Null(Server.Query(phone.Database, "SELECT Title FROM Job WHERE JobID = 302799"));
			}
		}

		[Fact]
		public void TheMenuOpensTheScreens()
		{
			using (Phone phone = Phone.Home())
			{
				string menu = phone.Run("menu");
				foreach (string item in new[] { "0 Home", "1 Search", "2 Filter", "3 Profile", "4 Job Applications", "5 QRCode", "6 News", "7 Favourites", "8 Jobs", "10 About", "11 Availability" })
					Assert.Contains("menu: " + item + "\n", menu);
				// Menu item 9 is not offered.
				Assert.DoesNotContain("menu: 9 ", menu);
				Assert.Contains("screen: belreria.joblist", phone.Run("menu 8"));
				Assert.Contains("screen: belreria.MainActivity", phone.Run("back"));
				Assert.Contains("screen: belreria.availability", phone.Run("menu 11"));
			}
		}

		[Fact]
		public void APushMessageShowsOnTheNextStart()
		{
			string folder;
			using (Phone phone = Phone.Home())
			{
				folder = phone.Folder;
				// A push is shown on the app's next start, not at once.
				phone.Run("push Interviews this week");
			}
			using (var phone = new Phone(folder))
			{
				Assert.Contains("dialog: Interviews this week", phone.Run("wait 5600"));
				phone.Run("dialog positive", "push New jobs at http://www.jobsapp.example/new today");
			}
			using (var phone = new Phone(folder))
			{
				Assert.Contains("dialog: New jobs at http://www.jobsapp.example/new today", phone.Run("wait 5600"));
				// The positive choice opens the link inside the message as a view intent.
				Assert.Contains("intent out: android.intent.action.VIEW http://www.jobsapp.example/new", phone.Run("dialog positive"));
			}
		}
	}
}
