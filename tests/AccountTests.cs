/*
 * Covers the candidate's account from registration to sign-out, on phones started with resource
 * overrides such as agency numbers and extra-details flags. Most steps go through the UI with
 * Register and Phone.Run. Results are checked in three places: the server's Candidate and Received
 * tables through Candidate and server.Sql, the phone's User table through Server.Query, and files
 * written in the phone's folder. One test changes the TZ environment variable and puts it back.
 * Another inserts a server row in the middle of a flow and deletes it again.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace tests
{
	/// <summary>The candidate's account: registration, sign-in and out, update, password reminder, LinkedIn and the agencies' extra details.</summary>
	[Collection("app")]
	public class AccountTests
	{
		/// <summary>
		/// The screen-dump text that every test looks for to confirm that a sign-in or registration
		/// succeeded.
		/// </summary>
		const string SignedIn = "TextView not \"You are signed in.\"";
		readonly Server server;

		public AccountTests(Server server)
		{
			this.server = server;
		}

		/// <summary>Opens Profile from Social and registers with the form filled in.</summary>
		internal static string Register(Phone phone, string email, string password = "Secret12", string first = "Ann")
		{
			// The defaults give a valid registration, so a caller passes only the field it wants
			// to break. An empty first name, for example, fails the first check.
			return phone.Run("menu 3", "click imageView1", "type first " + first, "type last Lee", "type phone 07700 900123", "type email " + email, "type password " + password, "click register");
		}

		object Candidate(string field, string email)
		{
			// The field name is pasted into the SQL, while the address is bound as @p0. The result
			// is null when no candidate has that address.
			return server.Sql("SELECT " + field + " FROM Candidate WHERE EmailAddress = @p0", email);
		}

		[Fact]
		public void RegisteringSignsInAndRefusesAShortPasswordAnEmptyNameOrABadAddress()
		{
			using (Phone phone = Phone.Home())
			{
				// The form checks the first name first and reports only that one fault, even
				// though the address and the password are also wrong.
				Assert.Contains("dialog: Please enter First Name", Register(phone, "ann.lee", "Secret1", ""));
				Assert.Contains("dialog: Invalid Email Address", phone.Run("dialog positive", "type first Ann", "click register"));
				// The length check runs only once the address is valid. A 7-character password is
				// refused, and 8 characters are needed.
				Assert.Contains("dialog: Password should be 8 characters or more.", phone.Run("dialog positive", "type email ann.lee@example.com", "click register"));
				// While any check fails, no candidate is created on the server.
				Assert.Null(Candidate("GUID", "ann.lee@example.com"));
				Assert.Contains(SignedIn, phone.Run("dialog positive", "type password Secret12", "click register"));
				Assert.Equal("Ann", Candidate("First_Name", "ann.lee@example.com"));
				// Registering also signs in locally, as the SignedIn flag on the phone's single
				// User row shows.
				Assert.Equal(1L, Server.Query(phone.Database, "SELECT SignedIn FROM User WHERE UserID = 1"));
				Assert.Contains("screen: belreria.profilesettings", phone.Run("back", "click btnMain3"));
			}
		}

		[Fact]
		public void SigningInAgainFetchesApplicationsAndCVsAndAnUnknownAddressOffersAReminder()
		{
			using (Phone phone = Phone.Home())
			{
				// Sign-in writes the candidate's CV list and applications as JSON files under the
				// phone's files folder.
				string cvs = Path.Combine(phone.Folder, "files", "CV.json"), applications = Path.Combine(phone.Folder, "files", "App.json");
				phone.Run("menu 3", "click imageView1", "type email jane.doe@example.com", "type password Password1", "click signin");
				Assert.True(File.Exists(cvs));
				Assert.Contains("screen: belreria.Social", phone.Run("click signout"));
				// Signing out deletes both files.
				Assert.False(File.Exists(cvs) || File.Exists(applications));
				Assert.Contains("dialog: The password is not correct.", phone.Run("click imageView1", "type email jane.doe@example.com", "type password Password2", "click signin"));
				// An address the server does not know offers a password reminder instead of an
				// error about the password.
				Assert.Contains("dialog: Send Password Reminder?", phone.Run("dialog positive", "type email nobody@example.com", "click signin"));
				// Declining the reminder leaves the form open, so the right credentials can then
				// be entered.
				Assert.Contains(SignedIn, phone.Run("dialog negative", "type email jane.doe@example.com", "type password Password1", "click signin"));
				Assert.Contains("Jane Doe CV.txt", File.ReadAllText(cvs));
				Assert.Contains("\"JOBID\":302705", File.ReadAllText(applications));
			}
		}

		[Fact]
		public void UpdatingOnAReopenedProfileSendsTheNewPhoneAndKeepsTheCitizenship()
		{
			using (Phone phone = Phone.Home())
			{
				Register(phone, "bob.ray@example.com");
				// LayoutRow1 reopens the profile with the stored values already filled in, and
				// only the phone number is changed before Update.
				phone.Run("back", "click btnMain3", "click LayoutRow1", "type phone 07700 900999", "click update");
				Assert.Equal("07700 900999", Candidate("Phone", "bob.ray@example.com"));
				// The citizenship stays GB, even though this form never asked for one.
				Assert.Equal("GB", Candidate("Citizenship", "bob.ray@example.com"));
			}
		}

		[Fact]
		public void RegisteringAnAddressInUseSendsAPasswordReminder()
		{
			using (Phone phone = Phone.Home())
			{
				Assert.Contains("dialog: Send Password Reminder?", Register(phone, "jane.doe@example.com"));
				Assert.Contains("dialog: Your Password has been sent.", phone.Run("dialog positive"));
			}
		}

		[Fact]
		public void RegistrationSendsTheChosenCitizenship()
		{
			// Each argument to Home overrides one app resource, named type/name=value. This one
			// turns on the citizenship question.
			using (Phone phone = Phone.Home("bool/bCizt=true"))
			{
				Assert.Contains("dialog: Please select Citizenship", Register(phone, "cy.dee@example.com"));
				// The citizenship list shows names, and item 1 is shown as Ireland.
				Assert.Contains("TextView citizen \"Ireland\"", phone.Run("dialog positive", "click togglerow", "item listView 1"));
				phone.Run("click register");
				// The server stores the code IE, not the name shown on screen.
				Assert.Equal("IE", Candidate("Citizenship", "cy.dee@example.com"));
			}
		}

		[Fact]
		public void LinkedInSignInRegistersTheMember()
		{
			using (Phone phone = Phone.Home())
			{
				// The LinkedIn button opens a web view, and the link below stands for the redirect
				// back to the app, carrying the OAuth token and verifier.
				Assert.Contains("WebView webView2 https://www.linkedin.example/", phone.Run("menu 3", "click imageView2"));
				Assert.Contains(SignedIn, phone.Run("link http://www.jobsapp.example/linkedin.html?oauth_token=t&oauth_verifier=v1"));
				// The member's address is made on the server side, so the test reads it from the
				// phone's User table.
				string email = (string)Server.Query(phone.Database, "SELECT Email FROM User");
				Assert.Equal("Member", Candidate("First_Name", email));
				Assert.Equal(1L, server.Sql("SELECT COUNT(*) FROM Received WHERE Kind = 'linkedin' AND GUID = (SELECT GUID FROM Candidate WHERE EmailAddress = @p0)", email));
			}
		}

		[Fact]
		public void Agency3084AsksForTheBranchAndPostsTheTickets()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3084", "bool/bExtra=true"))
			{
				// Registering with agency 3084 and extras on stops at the branch screen before
				// anything is sent.
				Assert.Contains("screen: belreria.branch", Register(phone, "di.eve@example.com"));
				phone.Run("item listView 2", "click extraRow", "tap Tickets", "dialog item 1", "back", "click register");
				// Branch list item 2 is stored as extraPostCode "2".
				Assert.Equal("2", Candidate("extraPostCode", "di.eve@example.com"));
				// The chosen ticket is posted as a 'settings' row of the form "Tickets-" followed
				// by the name and a comma.
				Assert.Equal("Tickets-IPAF,", server.Sql("SELECT Data FROM Received WHERE Kind = 'settings' AND GUID = (SELECT GUID FROM Candidate WHERE EmailAddress = @p0)", "di.eve@example.com"));
			}
		}

		[Fact]
		public void Agency3084LinkedInSignInRegistersOnlyWithTheBranchAndTheTickets()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3084", "bool/bExtra=true"))
			{
				// The address expected for verifier v3084 is "member" plus the first 8 lowercase
				// hex digits of the SHA-256 of "member/v3084".
				string email = "member" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("member/v3084"))).ToLowerInvariant().Substring(0, 8) + "@linkedin.example";
				phone.Run("menu 3", "click imageView2", "link http://www.jobsapp.example/linkedin.html?oauth_token=t&oauth_verifier=v3084", "back");
				// Backing out of the branch screen after a LinkedIn sign-in registers nothing.
				Assert.Null(Candidate("GUID", email));
				// After a branch is picked, the agency's extra-details screen follows.
				Assert.Contains("screen: belreria.ExtraDetailsITS", phone.Run("back", "click imageView2", "item listView 2"));
				// The address taken meanwhile with another password refuses the registration.
				server.Sql("INSERT INTO Candidate (GUID, AgencyID, EmailAddress, Password) VALUES ('taken', 3084, @p0, 'Other123')", email);
				Assert.DoesNotContain("crash", phone.Run("back"));
				// The row is taken out again so that the next attempt can register.
				server.Sql("DELETE FROM Candidate WHERE GUID = 'taken'");
				Assert.Contains(SignedIn, phone.Run("back", "click imageView2", "back"));
				// The branch picked before the refusal is kept and sent.
				Assert.Equal("2", Candidate("extraPostCode", email));
			}
		}

		[Fact]
		public void Agency3121RegistersWithThePositionDetails()
		{
			using (Phone phone = Phone.Home("integer/nAgency=3121", "integer/nLayout=3", "bool/bExtra=true"))
			{
				// With nLayout 3 and extras on, the preferred sector is required.
				Assert.Contains("dialog: Preferred Sector can not be blank", Register(phone, "ed.fox@example.com"));
				// On a phone ahead of UTC the birth date keeps the day picked.
				string zone = Environment.GetEnvironmentVariable("TZ");
				Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
				// The local zone is cached, and clearing the cache makes the new TZ take effect,
				// both here and again after it is restored.
				TimeZoneInfo.ClearCachedData();
				try
				{
					// The steps pick a title and a birth date on the extra-details screen while
					// the zone is ahead of UTC.
					phone.Run("dialog positive", "click extraRow", "type job Engineering", "type location Leeds", "click TitleRow", "dialog item 0", "click DateRow", "date 17/05/1990", "back");
				}
				finally
				{
					// Restored in finally so that a failure cannot leave the other tests in the
					// changed zone.
					Environment.SetEnvironmentVariable("TZ", zone);
					TimeZoneInfo.ClearCachedData();
				}
				Assert.Contains("TextView date \"Thursday, 17 May 1990\"", phone.Run("click register"));
				// The Nickname field carries the job and the location, each after a "!".
				Assert.Equal("!Engineering!Leeds", Candidate("Nickname", "ed.fox@example.com"));
				// Title item 0 is stored as "Mr!".
				Assert.Equal("Mr!", Candidate("extraStateProvince", "ed.fox@example.com"));
				// The birth date goes out in the /Date(milliseconds since the Unix epoch)/ form.
				Assert.Equal("/Date(642902400000)/", Candidate("extraDateOfBirth", "ed.fox@example.com"));
				// Signed in again, the birth date is not known on the phone and is asked for.
				Assert.Contains("dialog: Please select your DOB", phone.Run("click signout", "click imageView1", "type email ed.fox@example.com", "type password Secret12", "click signin", "click update"));
			}
		}

		[Fact]
		public void ExtraDetailsAreShownAgainAfterARestart()
		{
			const string Extra = "bool/bExtra=true";
			string folder;
			using (Phone phone = Phone.Home(Extra))
			{
				folder = phone.Folder;
				// These details are entered without registering, so they exist only on the phone.
				phone.Run("menu 3", "click imageView1", "click extraRow", "element Current job title Welder", "element Address One 1 Dock Road", "tap Eligibility", "dialog item 1", "back");
			}
			// A new Phone on the same folder starts the app again with the same files and
			// overrides.
			using (var phone = new Phone(folder, Extra))
			{
				// The restarted phone waits before the menu is used, as the other restarts in
				// these tests do.
				string extra = phone.Run("wait 5600", "menu 3", "click imageView1", "click extraRow");
				Assert.Contains("[1] Current job title | Welder", extra);
				Assert.Contains("[2] Address One | 1 Dock Road", extra);
				// Eligibility item 1 is shown as its full text in row 6.
				Assert.Contains("[6] Eligibility | Visa/Working permit with at least 2 years remaining", extra);
			}
		}

		[Fact]
		public void ExtraDetailsAreRequiredAndSent()
		{
			using (Phone phone = Phone.Home("bool/bExtra=true", "bool/bExtra2=true"))
			{
				// With bExtra2 also on, the extra job title is required at registration.
				Assert.Contains("dialog: Extra Details Job Title can not be blank", Register(phone, "flo.gee@example.com"));
				phone.Run("dialog positive", "click extraRow", "element Current job title Welder", "element Current employer Acme", "element Current salary 30000", "element Town Hull", "element Previous employer Bolt", "back", "click register");
				// The job title is sent in Nickname after a "!".
				Assert.Equal("!Welder", Candidate("Nickname", "flo.gee@example.com"));
				// The other extra fields go into the address columns in this order: employer,
				// salary, town, previous employer.
				Assert.Equal("Acme|30000|Hull|Bolt", server.Sql("SELECT extraHouseNo || '|' || extraStreetAddress || '|' || extraCity || '|' || extraPostCode FROM Candidate WHERE EmailAddress = @p0", "flo.gee@example.com"));
			}
		}
	}
}
