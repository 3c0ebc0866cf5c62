/*
 * Opens vacancies from the job list and follows the page's links, which device commands click as
 * anchors. The tests check the page text, the intents sent out, the local lists and the server's
 * Application and Status rows. SignedIn restarts with the seeded candidate and refreshes, so her
 * applications are on the phone before a test starts, and Open reaches a job through its category
 * and job rows.
 */
using System.Net;
using Xunit;

namespace tests
{
	/// <summary>The vacancy page and its links, applications with a CV, favourites and similar jobs.</summary>
	[Collection("app")]
	public class VacancyTests
	{
		/// <summary>
		/// Link commands for the page's apply and cancel anchors.
		/// </summary>
		const string Apply = "link http://www.jobsapp.example/#apply", Cancel = "link http://www.jobsapp.example/#cancel";
		readonly Server server;

		public VacancyTests(Server server)
		{
			this.server = server;
		}

		/// <summary>The app started again with the seeded candidate signed in, after a refresh has brought her applications.</summary>
		static Phone SignedIn(params string[] sets)
		{
			Phone phone = Phone.SignedIn(sets);
			// The logo refresh brings down the signed-in candidate's applications.
			phone.Run("click imageView3");
			return phone;
		}

		/// <summary>Opens the job at row <paramref name="job"/> of category row <paramref name="cat"/> of the job list.</summary>
		static string Open(Phone phone, int cat, int job)
		{
			// imageButton1 opens the job list; the first row picks the category and the second the
			// job within it.
			return phone.Run("click imageButton1", "item listView1 " + cat, "item listView1 " + job);
		}

		[Fact]
		public void OpeningAVacancyShowsItWithTheAgencysButtonsAndMarksItSeen()
		{
			using (Phone phone = Phone.Home())
			{
				string page = Open(phone, 0, 1);
				Assert.Contains("WebView webView1 file:///android_asset \"Electrical Supervisor / London / £600 - £700/Week / Lead an electrical team on a substation upgrade. / [apply.png] / [callme.png] / [refer.png] / [tweet.png]\"", page);
				// Row 1 of the category is now marked as seen, and the badge on the home screen
				// drops from 5 to 4.
				Assert.Contains("[1] @bullet_03 | Electrical Supervisor", phone.Run("back"));
				Assert.Contains("BadgeView \" 4 \"", phone.Run("back", "back"));
			}
		}

		[Fact]
		public void ApplyingWithACvIsRecordedListedAndNotTakenTwice()
		{
			using (Phone phone = SignedIn())
			{
				Open(phone, 0, 0);
				// Apply first lists the candidate's CVs.
				Assert.Contains("[0] Jane Doe CV.txt", phone.Run(Apply));
				// Picking the first CV and confirming records the application, and the page then
				// offers cancel in place of apply.
				string page = phone.Run("item listView1 0", "dialog positive");
				Assert.Contains("dialog: Your job application has been received.", page);
				Assert.Contains("[cancel.png]", page);
				Assert.Equal("JCO!AIO,302701!AIO,302702!", server.Sql("SELECT Filters FROM Application WHERE JobID = 302701"));
				// Applying to row 1 of the same category is refused as already made.
				page = phone.Run("dialog positive", "back", "item listView1 1", Apply, "item listView1 0", "dialog positive");
				Assert.Contains("dialog: You have already applied for this job.", page);
				Assert.Contains("[2] @bullet_03 | Mechanical Engineer", phone.Run("dialog positive", "menu 4"));
			}
		}

		[Fact]
		public void ApplyingWhenTheServerCannotBeReachedSaysSo()
		{
			using (Phone phone = SignedIn())
			{
				Open(phone, 2, 0);
				// The CV is chosen before the proxy is broken, so only the confirmed submission
				// fails.
				phone.Run(Apply, "item listView1 0");
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
				try
				{
					Assert.Contains("dialog: Communication Error, Please try again.", phone.Run("dialog positive"));
				}
				finally
				{
					WebRequest.DefaultWebProxy = server.Proxy;
				}
			}
		}

		[Fact]
		public void ApplyingWhenNotSignedInAsksToSignIn()
		{
			using (Phone phone = Phone.Home())
			{
				Open(phone, 0, 1);
				string page = phone.Run(Apply);
				// Without a sign-in the page asks for one and stays open.
				Assert.Contains("dialog: Please Login to apply for this job.\n  positive: OK", page);
				Assert.Contains("screen: belreria.AgencyJobItem", page);
			}
		}

		[Fact]
		public void CancellingAnApplicationFromJobAppsMarksItCancelled()
		{
			using (Phone phone = SignedIn())
			{
				Assert.Contains("[cancel.png]", phone.Run("menu 4", "item joblistView1 0"));
				string page = phone.Run(Cancel);
				Assert.Contains("dialog: Your application has been cancelled.", page);
				Assert.DoesNotContain("[cancel.png]", page);
				// Cancelling adds exactly one Status row for the application on the server.
				Assert.Equal(1L, server.Sql("SELECT COUNT(*) FROM Status WHERE ApplicationID = 302701 AND Status = 8"));
				page = phone.Run("dialog positive", "back", "item joblistView1 0");
				Assert.DoesNotContain("[cancel.png]", page);
				// Reopened, the page offers neither cancel nor apply.
				Assert.DoesNotContain("[apply.png]", page);
			}
		}

		[Fact]
		public void AnAgencyThatForcesApplyOffersItForAnApplication()
		{
			// With bForceApply set, row 1 of the applications offers apply.
			using (Phone phone = SignedIn("bool/bForceApply=true"))
				Assert.Contains("[apply.png]", phone.Run("menu 4", "item joblistView1 1"));
		}

		[Fact]
		public void CallMeReferEmailAndTweetSendTheVacancyOut()
		{
			using (Phone phone = Phone.Home("bool/bEmail=true"))
			{
				// bEmail adds an email button to the page.
				Assert.Contains("[email.png]", Open(phone, 0, 1));
				Assert.Contains("dialog: Call 0161 496 0027\n  positive: Yes Please\n  negative: No Thanks", phone.Run("link http://www.jobsapp.example/#callme"));
				Assert.Contains("intent out: android.intent.action.CALL tel:0161 496 0027", phone.Run("dialog positive"));
				// Refer and email send the same text intent through a chooser, and only its title
				// differs.
				string send = "[android.intent.action.SEND type=text/plain android.intent.extra.SUBJECT=Electrical Supervisor android.intent.extra.TEXT=Electrical Supervisor, London (R3027-4): http://www.jobsapp.example/app.aspx?refNumber=3027] android.intent.extra.TITLE=";
				Assert.Contains("intent out: android.intent.action.CHOOSER android.intent.extra.INTENT=" + send + "Refer a Friend", phone.Run("link http://www.jobsapp.example/#refer"));
				Assert.Contains(send + "Send Email", phone.Run("link http://www.jobsapp.example/#email"));
				// The tweet link sends the title, place and reference URL-encoded.
				Assert.Contains("intent out: android.intent.action.VIEW https://twitter.com/intent/tweet?text=Electrical%20Supervisor%2C%20London%20%28R3027-4%29", phone.Run("link http://www.jobsapp.example/#tweet"));
			}
		}

		[Fact]
		public void ASavedVacancyIsListedInFavouritesUntilRemoved()
		{
			using (Phone phone = Phone.Home())
			{
				Open(phone, 0, 1);
				Assert.Contains("ImageButton btnFav @favorited3", phone.Run("click btnFav"));
				string saved = phone.Run("back", "back", "back", "menu 7");
				Assert.Contains("[0] @bullet_01 | Electrical Supervisor", saved);
				// Only the saved vacancy is listed.
				Assert.DoesNotContain("[1]", saved);
				Assert.Contains("ImageButton btnFav @star_off", phone.Run("item myListView1 0", "click btnFav"));
				// Unstarred, the vacancy leaves the favourites list.
				Assert.DoesNotContain("[0]", phone.Run("back"));
			}
		}

		[Fact]
		public void SimilarListsTheOtherJobsOfTheVacancysCategories()
		{
			using (Phone phone = Phone.Home("bool/bSimilar=true"))
			{
				Assert.Contains("[similar.png]", Open(phone, 0, 1));
				string similar = phone.Run("link http://www.jobsapp.example/#similar");
				// This is the only other job that shares the vacancy's categories.
				Assert.Contains("[0] @bullet_02 | Mechanical Engineer", similar);
				Assert.DoesNotContain("[1]", similar);
				Assert.Contains("\"Mechanical Engineer / Aberdeen", phone.Run("item listView1 0"));
				// Row 0 of category 2 gets no similar button.
				Assert.DoesNotContain("[similar.png]", phone.Run("back", "back", "back", "item listView1 2", "item listView1 0"));
			}
		}

		[Fact]
		public void SimilarKeepsItsVacancysListThroughTheJobsOpenedFromIt()
		{
			using (Phone phone = Phone.Home("bool/bSimilar=true"))
			{
				Open(phone, 0, 1);
				string similar = phone.Run("link http://www.jobsapp.example/#similar", "item listView1 0", "back");
				// Coming back from a job opened from Similar shows the same list, with that job
				// now marked as seen.
				Assert.Contains("[0] @bullet_03 | Mechanical Engineer", similar);
				Assert.DoesNotContain("Electrical Supervisor", similar);
				similar = phone.Run("item listView1 0", "menu 1", "item searchlistView1 2", "back", "back");
				// Even after going through search and back, the Similar screen keeps its list.
				Assert.Contains("screen: belreria.Similar", similar);
				Assert.Contains("[0] @bullet_03 | Mechanical Engineer", similar);
			}
		}
	}
}
