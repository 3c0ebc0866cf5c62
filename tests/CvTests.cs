/*
 * Covers the candidate's CV list, which always starts with three action rows followed by one row
 * per stored CV. Each test registers a new candidate with Cvs, creates files in the phone's folder
 * with Put, and drives uploads from the phone, from Dropbox and from LinkedIn, as well as
 * deletion. Stored reads the server's cv rows for that candidate. One test swaps the default web
 * proxy to make an upload fail and then restores server.Proxy.
 */
using System.IO;
using System.Net;
using Xunit;

namespace tests
{
	/// <summary>The candidate's CVs: the list, upload from the phone, Dropbox, LinkedIn and delete.</summary>
	[Collection("app")]
	public class CvTests
	{
		/// <summary>
		/// The LinkedIn redirect back into the app, which completes the import.
		/// </summary>
		const string LinkedIn = "link http://www.jobsapp.example/linkedin.html?oauth_token=t&oauth_verifier=v1";
		readonly Server server;

		public CvTests(Server server)
		{
			this.server = server;
		}

		/// <summary>Registers a new candidate and opens her CV list from Profile.</summary>
		static string Cvs(Phone phone, string email)
		{
			AccountTests.Register(phone, email);
			return phone.Run("click cv");
		}

		/// <summary>The candidate's CVs on the server: their names, or another field.</summary>
		object Stored(string email, string field = "Name")
		{
			// Joins the field over all of the candidate's cv rows. ifnull turns "no rows" into ""
			// rather than null.
			return server.Sql("SELECT ifnull(group_concat(" + field + "), '') FROM Received WHERE Kind = 'cv' AND GUID = (SELECT GUID FROM Candidate WHERE EmailAddress = @p0)", email);
		}

		/// <summary>A file in the phone's storage, under sdcard for FileList.</summary>
		static string Put(Phone phone, string file, string text = "CV")
		{
			// Paths are relative to the phone's folder, and missing directories are created first.
			file = Path.Combine(phone.Folder, file);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
			return file;
		}

		[Fact]
		public void WithNoCvsTheListShowsTheThreeActionsOnly()
		{
			using (Phone phone = Phone.Home())
			{
				string list = Cvs(phone, "gil.hay@example.com");
				Assert.Contains("[0] @ic_action_new_document | Upload CV", list);
				Assert.Contains("[2] @ic_action_new_document | Authorise LinkedIn", list);
				// Rows 0 to 2 are the actions, and a row 3 would be a CV.
				Assert.DoesNotContain("[3]", list);
			}
		}

		[Fact]
		public void AFileOnThePhoneIsUploadedAndListed()
		{
			using (Phone phone = Phone.Home())
			{
				Cvs(phone, "hal.ivy@example.com");
				Put(phone, "sdcard/Docs/Hal CV.pdf", "Hal Ivy, welder");
				// Upload opens the file list, and the next two taps enter Docs and pick the file.
				Assert.Contains("dialog: Use File Hal CV.pdf as CV?", phone.Run("item listView1 0", "item list 0", "item list 1"));
				// With the server out of reach the upload fails and the file stays offered.
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
				try
				{
					Assert.DoesNotContain("crash", phone.Run("dialog positive"));
				}
				finally
				{
					// Restored in finally so that the later requests and the other tests reach the
					// server again.
					WebRequest.DefaultWebProxy = server.Proxy;
				}
				// Picking the file again uploads it, and it shows as row 3 with a delete icon.
				Assert.Contains("[3] @ic_action_collections_trash | Hal CV.pdf", phone.Run("item list 1", "dialog positive"));
				Assert.Equal("Hal Ivy, welder", Stored("hal.ivy@example.com", "CAST(Data AS TEXT)"));
			}
		}

		[Fact]
		public void ACvPickedInDropboxReachesTheServerAndIsListed()
		{
			using (Phone phone = Phone.Home())
			{
				Cvs(phone, "ivy.jay@example.com");
				Assert.Contains("intent out: com.dropbox.android.intent.action.GET_DIRECT", phone.Run("item listView1 1"));
				// A file returned from Dropbox is uploaded and listed straight away.
				Assert.Contains("[3] @ic_action_collections_trash | Ivy CV.rtf", phone.Run("result ok " + Put(phone, "Ivy CV.rtf", "Ivy Jay, nurse")));
				Assert.Equal("Ivy Jay, nurse", Stored("ivy.jay@example.com", "CAST(Data AS TEXT)"));
			}
		}

		[Fact]
		public void TheLinkedInCvIsImportedAndListed()
		{
			using (Phone phone = Phone.Home())
			{
				Cvs(phone, "jo.kay@example.com");
				// Authorise LinkedIn goes through the authdrop screen before the redirect.
				Assert.Contains("screen: belreria.authdrop", phone.Run("item listView1 2"));
				Assert.Contains("[3] @ic_action_collections_trash | LinkedIn Profile", phone.Run(LinkedIn));
				Assert.Equal("LinkedIn Profile", Stored("jo.kay@example.com"));
			}
		}

		[Fact]
		public void ADeletedCvLeavesTheServerAndTheList()
		{
			using (Phone phone = Phone.Home())
			{
				AccountTests.Register(phone, "kim.lou@example.com");
				// The CV is inserted straight into the server, so the list shows it without any
				// upload.
				server.Sql("INSERT INTO Received (AgencyID, GUID, Kind, Name, Data) SELECT AgencyID, GUID, 'cv', 'Kim CV.doc', 'Kim' FROM Candidate WHERE EmailAddress = @p0", "kim.lou@example.com");
				Assert.Contains("dialog: Delete CV Kim CV.doc?", phone.Run("click cv", "item listView1 3"));
				Assert.DoesNotContain("Kim CV.doc", phone.Run("dialog positive"));
				// Once deleted, the candidate has no cv rows, so Stored gives "".
				Assert.Equal("", Stored("kim.lou@example.com"));
			}
		}

		[Fact]
		public void SignedOutProfileHidesTheListsRow()
		{
			using (Phone phone = Phone.Home())
			{
				// Signed out, menu 3 opens Social and its e-mail sign-in Profile, where the "Your CVs" row is gone.
				string profile = phone.Run("menu 3", "click imageView1");
				Assert.StartsWith("screen: belreria.Profile", profile);
				Assert.Contains("TableRow cv hidden", profile);
				string tapped = phone.Run("click cv");
				Assert.StartsWith("screen: belreria.Profile", tapped);
				// Phone reports a click on a hidden view as an error, and the screen stays where
				// it was.
				Assert.Contains("error: cv is hidden", tapped);
			}
		}

		[Fact]
		public void AFailedDropboxUploadOrARepeatedLinkedInImportListsNoCvTwice()
		{
			using (Phone phone = Phone.Home())
			{
				Cvs(phone, "lee.may@example.com");
				// The steps import from LinkedIn, return a Dropbox result for a file that does not
				// exist, and then authorise LinkedIn again.
				phone.Run("item listView1 2", LinkedIn, "item listView1 1", "result ok " + Path.Combine(phone.Folder, "none.pdf"));
				// Still only one CV row follows the three actions.
				Assert.DoesNotContain("[4]", phone.Run("item listView1 2"));
				Assert.Equal("LinkedIn Profile", Stored("lee.may@example.com"));
			}
		}

		[Fact]
		public void TheFileListShowsFoldersAndDocumentsOnlyAndHelpWhereTheContactExists()
		{
			using (Phone phone = Phone.Home())
			{
				Cvs(phone, "mo.ned@example.com");
				Put(phone, "sdcard/Docs/c.rtf");
				Put(phone, "sdcard/a.txt");
				Put(phone, "sdcard/notes");
				Put(phone, "sdcard/photo.jpg");
				Put(phone, "sdcard/b.P");
				string files = phone.Run("item listView1 0");
				// The file list shows the Docs folder and a.txt, and "File Size: 2" is the length
				// of the default text "CV".
				Assert.Contains("[0] @ic_action_collections_collection | Docs | Folder\n  [1] @ic_action_document | a.txt | File Size: 2\n", files);
				// The files with no extension, a .jpg extension or a .P extension are left out.
				Assert.DoesNotContain("[2]", files);
				// Inside a folder, the first row leads back to the parent.
				Assert.Contains("[0] @ic_action_collections_collection | .. | Parent Directory", phone.Run("item list 0"));
				// The help button shows the text of the _CVHelp_A contact.
				Assert.Contains("Two pages are enough.", phone.Run("click title_bar_right_menu"));
				Server.Query(phone.Database, "DELETE FROM Contact WHERE Title = '_CVHelp_A'");
				// Without that contact, the help button is hidden.
				Assert.Contains("Button title_bar_right_menu \"\" hidden", phone.Run("back", "back", "item listView1 0"));
			}
		}
	}
}
