/*
 * Drives the About, News and QR screens of agency 3027 through command strings given to Phone, and
 * reads each result back from the screen dump that Run returns. Where a screen sends data, the
 * test reads it from the server's Received table or from the phone's own database. Each test opens
 * a new phone, either at home or already signed in, and disposes of it at the end.
 */
using belreria;
using Xunit;
using ZXing;

namespace tests
{
	/// <summary>About and contacts, referring a colleague, news and the QR code (agency 3027).</summary>
	[Collection("app")]
	public class AboutTests
	{
		/// <summary>
		/// The server shared by the tests of the "app" collection; Sql reads what the app posted to
		/// it and returns null when no row matches.
		/// </summary>
		readonly Server server;

		public AboutTests(Server server)
		{
			this.server = server;
		}

		[Fact]
		public void AboutShowsTheCategoriesAndAContactPageSendsItsLinksOut()
		{
			using (Phone phone = Phone.Home())
			{
				string screen = phone.Run("menu 10");
				Assert.Contains("[0] @newsunread | Our Divisions | @ic_action_new_document\n  [1] @newsunread | General-Refer and Follow | @ic_action_new_document\n  [2] @newsunread | General-Contact Us | @ic_action_new_document\n", screen);
				// No fourth row, so About lists exactly these three categories.
				Assert.DoesNotContain("[3] ", screen);
				Assert.Contains("[1] @bullet_02 | Head Office | @arrow", phone.Run("item listView 2"));
				// Item 1 of the General-Contact Us list is the Head Office row seen in the
				// previous dump, and it opens as a local web page.
				Assert.Contains("WebView webView1 file:///android_asset \"Harbour Street Recruitment, 1 Harbour Street", phone.Run("item listView 1"));
				// A mailto link leaves the app as a chooser wrapping a plain-text SEND intent,
				// with the contact's title as the subject.
				Assert.Contains("intent out: android.intent.action.CHOOSER android.intent.extra.INTENT=[android.intent.action.SEND type=text/plain android.intent.extra.SUBJECT=Head Office android.intent.extra.EMAIL=info@jobsapp.example]", phone.Run("link mailto:info@jobsapp.example"));
				Assert.Contains("intent out: android.intent.action.VIEW https://www.google.co.uk/maps?q=M1+1AA&dg=brw", phone.Run("link https://www.google.co.uk/maps?q=M1+1AA&dg=brw"));
				Assert.Contains("intent out: android.intent.action.VIEW https://twitter.com/harbourstreetjobs", phone.Run("link https://twitter.com/harbourstreetjobs"));
			}
		}

		[Fact]
		public void ASignedInCandidateRefersAColleague()
		{
			using (Phone phone = Phone.SignedIn())
			{
				// These steps go About, Refer and Follow, then through the page's refer link to
				// the form, and fill in every field but the phone number.
				phone.Run("menu 10", "item listView 1", "item listView 2", "link http://www.prilara.co.uk/#candrefer", "element First Name Ann", "element Last Name Lee", "element Email Address ann@example.com");
				Assert.Contains("dialog: Please enter Phone No", phone.Run("click btn"));
				// The missing phone number is caught on the phone, so nothing is posted yet.
				Assert.Null(server.Sql("SELECT ID FROM Received WHERE CAST(Data AS TEXT) LIKE 'Ann<br/>Lee<br/>%'"));
				Assert.Contains("dialog: Thank you for Referring.", phone.Run("dialog positive", "element Phone No 0161 555 0101", "tap Job Type", "dialog item 1", "click btn"));
				// The payload is the form's fields joined with <br/>, and the empty fields between
				// the phone number and the job type still leave their separators. Job Type item 1
				// arrives as "Contract".
				Assert.Equal("Ann<br/>Lee<br/>ann@example.com<br/>0161 555 0101<br/><br/><br/>Contract<br/>", server.Sql("SELECT CAST(Data AS TEXT) FROM Received WHERE Kind = 'RefCol' AND GUID = '00000000-0000-4000-8000-000000003027' AND CAST(Data AS TEXT) LIKE 'Ann<br/>Lee<br/>%'"));
				Assert.Contains("screen: belreria.ContactItem", phone.Run("dialog positive"));
			}
		}

		[Fact]
		public void ReferringWithoutSigningInLeadsToSignIn()
		{
			using (Phone phone = Phone.Home())
			{
				// Signed out, the same link gives only a Close button instead of opening the form.
				Assert.Contains("dialog: Please register or login to refer a Colleague.\n  negative: Close", phone.Run("menu 10", "item listView 1", "item listView 0", "link http://www.prilara.co.uk/#candrefer"));
			}
		}

		[Fact]
		public void AStoryReadShowsReadInItsList()
		{
			using (Phone phone = Phone.Home())
			{
				Assert.Contains("[2] @newsunread | Offers", phone.Run("menu 6"));
				Assert.Contains("[0] @newsunread | Summer shutdown work |", phone.Run("item listView 0"));
				// Item 0 of the category list opens its first story.
				string story = phone.Run("item listView 0");
				Assert.Contains("WebView webView1 file:///android_asset \"We need contractors for the summer shutdowns.", story);
				// The Interested button is hidden here because this phone is not signed in.
				Assert.Contains("Button btnInterested \"\" hidden", story);
				// Going back redraws the list, and the story's icon has turned from unread to
				// read.
				Assert.Contains("[0] @newsread | Summer shutdown work |", phone.Run("back"));
				Assert.Contains("[1] @newsunread | New office in Aberdeen |", phone.Screen);
				// The read mark is stored on the phone as Viewed in the NewStory row.
				Assert.Equal(1L, Server.Query(phone.Database, "SELECT Viewed FROM NewStory WHERE StoryID = 302702"));
			}
		}

		[Fact]
		public void ASignedInCandidateIsInterestedInAStory()
		{
			using (Phone phone = Phone.SignedIn())
			{
				Assert.Contains("toast: Your Interest has been noted.", phone.Run("menu 6", "item listView 0", "item listView 0", "click btnInterested"));
				// The interest is posted as one Received row of kind 'interested', named by the
				// story's id.
				Assert.Equal(1L, server.Sql("SELECT COUNT(*) FROM Received WHERE Kind = 'interested' AND Name = '302702' AND GUID = '00000000-0000-4000-8000-000000003027'"));
			}
		}

		[Fact]
		public void TheQrCodeHoldsTheAgencysAppLink()
		{
			using (Phone phone = Phone.Home())
			{
				Assert.Contains("ImageView imageView image 248x248", phone.Run("menu 5"));
				// The bitmap is reached through dynamic, and GetPixel gives each pixel as a packed
				// ARGB int.
				dynamic bitmap = phone.Top.FindViewById(Resource.Id.imageView).Drawable.Bitmap;
				var gray = new byte[248 * 248];
				for (int i = 0; i < gray.Length; i++)
					gray[i] = (byte)(int)bitmap.GetPixel(i % 248, i / 248);
				// PureBarcode tells ZXing that the image holds only the code, with nothing around
				// it.
				var reader = new BarcodeReaderGeneric { Options = { PureBarcode = true } };
				Assert.Equal(Vacancies.strApp + "3027", reader.Decode(new RGBLuminanceSource(gray, 248, 248, RGBLuminanceSource.BitmapFormat.Gray8)).Text);
			}
		}
	}
}
