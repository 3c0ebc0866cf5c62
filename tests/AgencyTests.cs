/*
 * Exercises screens that only some agencies' builds show, each chosen by overriding nAgency, and
 * sometimes nLayout, when the phone starts. The photo test restarts the app on one folder and
 * signs it in by writing straight into the phone's pol.db3, then checks the uploads on the server.
 * The industry tests check which JobCat rows stay visible, what the job badge counts and the
 * colour of the title bar. The rest check the pages and intents that menu entries open.
 */
using System.IO;
using belreria;
using Xunit;

namespace tests
{
	/// <summary>The screens of single agencies' builds: photo upload, the industry selectors, tigers, brochures and timesheets.</summary>
	[Collection("app")]
	public class AgencyTests
	{
		/// <summary>
		/// Agency 3086 is the build with the photo button, and layout 3 is the home layout that
		/// shows it.
		/// </summary>
		const string Photo = "integer/nAgency=3086", Layout3 = "integer/nLayout=3";
		readonly Server server;

		public AgencyTests(Server server)
		{
			this.server = server;
		}

		/// <summary>The colour of the title bar of the screen on top.</summary>
		static int Title(Phone phone)
		{
			// Reads the background colour of the title view as an ARGB int, which the test then
			// compares with a fixed value.
			return phone.Top.FindViewById(Resource.Id.myTextView1).Background.Color.ToArgb();
		}

		[Fact]
		public void ASignedInCandidateSendsAPhotoTakenOrPicked()
		{
			string folder;
			using (Phone phone = Phone.Home(Photo, Layout3))
				folder = phone.Folder;
			using (var phone = new Phone(folder, Photo, Layout3))
				Assert.Contains("dialog: Please Login to send a picture.", phone.Run("wait 5600", "click btnMain4"));
			// Putting a signed-in User row with the agency's GUID into the phone's database signs
			// the next start in without going through the UI.
			Server.Query(Path.Combine(folder, "files", "pol.db3"), "INSERT INTO [User] (UserID, SignedIn, GUID) VALUES (1, 1, '00000000-0000-4000-8000-000000003086')");
			string file = Path.Combine(folder, "photo.png");
			// Writes a four-byte file, and the final count matches uploads by that length.
			File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71 });
			using (var phone = new Phone(folder, Photo, Layout3))
			{
				// The positive answer asks for a camera capture, with its output path under the
				// phone's sdcard Pictures folder.
				Assert.Contains("intent out: android.media.action.IMAGE_CAPTURE output=file://" + folder + "/sdcard/Pictures/Snapshot Staffing/", phone.Run("wait 5600", "click btnMain4", "dialog positive"));
				Assert.Contains("dialog: Your Image has been sent.", phone.Run("result ok " + file));
				// The negative answer opens a chooser to pick an existing image instead.
				Assert.Contains("intent out: android.intent.action.CHOOSER", phone.Run("dialog positive", "click btnMain4", "dialog negative"));
				Assert.Contains("dialog: Your Image has been sent.", phone.Run("result ok " + file));
				// A result with no file is reported as not found, so only the two earlier sends
				// reach the server.
				Assert.Contains("dialog: File Not Found.", phone.Run("dialog positive", "click btnMain4", "dialog negative", "result ok"));
				Assert.Equal(2L, server.Sql("SELECT COUNT(*) FROM Received WHERE Kind = 'SendImage' AND GUID = '00000000-0000-4000-8000-000000003086' AND length(Data) = 4"));
			}
		}

		[Fact]
		public void CogSetsUpTheDataAndATouchOnAnIndustryOpensItsHome()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3061"))
			{
				// Agency 3061 starts with a single category visible.
				Assert.Equal("306101", Server.Query(phone.Database, "SELECT group_concat(CatID) FROM JobCat WHERE Visible = 1"));
				Assert.Contains("screen: belreria.Cog", phone.Run("touch 150 400", "touch 300 100"));
				// The touch picks an industry on the Cog screen and leaves one job counted on the
				// badge.
				Assert.Contains("BadgeView \" 1 \"", phone.Run("touch 551 933"));
				// Picking the industry swaps which category is visible.
				Assert.Equal("306103", Server.Query(phone.Database, "SELECT group_concat(CatID) FROM JobCat WHERE Visible = 1"));
				phone.Run("menu 10");
				// The About screen's title bar takes the chosen industry's colour.
				Assert.Equal(unchecked((int)0xFF6CB33F), Title(phone));
			}
		}

		[Fact]
		public void TheSelectorChoosesTheIndustryOfHomeAndNews()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3079"))
			{
				Assert.Contains("[10] Talent", phone.Screen);
				// Tapping an industry in the selector leaves that industry's category visible and
				// one job on the badge.
				Assert.Contains("BadgeView \" 1 \"", phone.Run("tap Oil & Gas"));
				Assert.Equal("307901", Server.Query(phone.Database, "SELECT group_concat(CatID) FROM JobCat WHERE Visible = 1"));
				string news = phone.Run("menu 6");
				// News now shows the general category and that industry's category only.
				Assert.Contains("[0] @newsunread | General | @ic_action_new_document\n  [1] @newsunread | Oil & Gas News |", news);
				Assert.DoesNotContain("[2]", news);
				Assert.Contains("screen: belreria.Selector", phone.Run("back", "menu 9"));
				Assert.Contains("BadgeView \" 0 \" hidden", phone.Run("tap Marine"));
				// An industry with no categories hides every category, so the query finds no row
				// and the badge reads 0 and is hidden.
				Assert.Null(Server.Query(phone.Database, "SELECT CatID FROM JobCat WHERE Visible = 1"));
				phone.Run("menu 10");
				Assert.Equal(unchecked((int)0xFF4B5AE0), Title(phone));
			}
		}

		[Fact]
		public void TigersListsItsContactsAndOpensOne()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3079"))
			{
				// Tapping Drilling first selects an industry, and then menu 12 lists the tigers
				// contacts.
				Assert.Contains("TextView myTextView1 \"Save Wild Tigers\"\nListView tigers\n  [0] @bullet_02 | Save Wild Tigers | @arrow\n", phone.Run("tap Drilling", "menu 12"));
				Assert.Contains("WebView webView1 file:///android_asset \"Every placement we make helps to protect wild tigers.\"", phone.Run("item tigers 0"));
			}
		}

		[Fact]
		public void BrochuresOpenInTheBrowserOrAsAPageAndTheNewsShowsEveryStory()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3098", Layout3))
			{
				Assert.Contains("[0] Company Brochure\n  [1] _CVHelp_A\n", phone.Run("menu 9"));
				// A brochure with a link leaves the app as a VIEW intent.
				Assert.Contains("intent out: android.intent.action.VIEW http://www.jobsapp.example/brochure.pdf", phone.Run("tap Company Brochure"));
				// A brochure without one opens as a local page.
				Assert.Contains("WebView webView1 file:///android_asset \"Add your CV from your phone", phone.Run("tap _CVHelp_A"));
				string news = phone.Run("back", "back", "click btnMain2");
				Assert.Contains("[0] @newsunread | Refer a friend bonus |", news);
				// This build's news lists every story flat, from row 0 to row 3.
				Assert.Contains("[3] @newsunread | North Sea outlook |", news);
				Assert.Contains("WebView webView1 file:///android_asset \"We need contractors", phone.Run("item listView 1"));
				// The opened story shows as read when the list comes back.
				Assert.Contains("[1] @newsread | Summer shutdown work |", phone.Run("back"));
			}
		}

		[Fact]
		public void TheTimesheetsMenuOpensItsPage()
		{
			// Menu 9 leads straight to the Timesheets page.
			using (Phone phone = Phone.Home("integer/nAgency=3090"))
				Assert.Contains("TextView myTextView1 \"Timesheets\"\nWebView webView1 file:///android_asset \"Send your signed timesheet", phone.Run("menu 9"));
		}
	}
}
