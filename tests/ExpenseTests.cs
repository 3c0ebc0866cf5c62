/*
 * Drives the expenses part of the app for agency 3065 through Phone, whose Run sends device
 * commands and returns the printed screen. The tests check that screen, the app's files in the
 * phone folder and the server's store. Expenses opens the calendar, Touch turns a date into a tap
 * on its cell, and Receipt adds a receipt and reads its file name back. The Server fixture is
 * shared across the "app" collection, so tests that change its store or the process-wide proxy put
 * them back in finally blocks.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace tests
{
	/// <summary>Agency 3065's expenses: the calendar, the claim by category, one expense with VAT and receipts, mileage, sending the claim.</summary>
	[Collection("app")]
	public class ExpenseTests
	{
		/// <summary>
		/// The seeded candidate's GUID for agency 3065, in the same form Phone.SignedIn inserts,
		/// used to find this candidate's rows on the server.
		/// </summary>
		const string Guid = "00000000-0000-4000-8000-000000003065";
		static readonly string Photo = Path.Combine(AppContext.BaseDirectory, "Assets", "btnMain0.png");
		/// <summary>
		/// Formatted with the current culture, the same way the claim list prints an expense's
		/// date.
		/// </summary>
		static readonly string Today = DateTime.Today.ToString("ddd dd MMM");
		readonly Server server;

		public ExpenseTests(Server server)
		{
			this.server = server;
		}

		/// <summary>A phone of agency 3065 on the expenses calendar, signed in as the seeded candidate if asked.</summary>
		static Phone Expenses(bool signedIn = false)
		{
			// SignedIn restarts the app on a folder that holds a signed-in User row; Home is a
			// fresh install past the splash.
			Phone phone = signedIn ? Phone.SignedIn("integer/nAgency=3065") : Phone.Home("integer/nAgency=3065");
			phone.Run("click btnMain3");
			return phone;
		}

		/// <summary>The command that touches the day's cell on the calendar (7 cells of 102 pixels a row, under the month's name).</summary>
		static string Touch(DateTime day)
		{
			// Cells run Monday first: DayOfWeek counts Sunday as 0, so adding 6 mod 7 makes Monday
			// 0 and Sunday 6. For a month starting on a Wednesday (3), day 10 is cell 2 + 9 = 11.
			int cell = ((int)new DateTime(day.Year, day.Month, 1).DayOfWeek + 6) % 7 + day.Day - 1;
			// Cell 11 is column 4, row 1, so x = 4 × 102 + 50 = 458 and y = 1 × 102 + 152 = 254.
			return "touch " + (cell % 7 * 102 + 50) + " " + (cell / 7 * 102 + 152);
		}

		static string Receipt(Phone phone)
		{
			// Takes the dialog's positive choices with the test picture as the result, then picks
			// out the first .png name on the screen made of 36 hex digits and dashes, which is how
			// the form lists the receipt.
			return Regex.Match(phone.Run("tap New Receipt", "dialog positive", "result ok " + Photo, "dialog positive"), @"[0-9a-f-]{36}\.png").Value;
		}

		[Fact]
		public void AnExpenseGetsItsVatAndShowsInTheClaimAndOnTheCalendarAfterARestart()
		{
			string folder;
			using (Phone phone = Expenses())
			{
				folder = phone.Folder;
				string form = phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2", "element Description Taxi", "element Price 12.50", "element Qty 2", "tap Calculate Vat");
				Assert.Contains("Claim Amount | 25.00", form);
				// 4.17 is 25.00 / 6 rounded to the penny, the VAT inside a gross of net plus a
				// fifth.
				Assert.Contains("Vat Amount | 4.17", form);
				Assert.Contains("[2.0] " + Today + " | Taxi", phone.Run("click shiftcommit"));
			}
			// A second phone on the same folder is the app started again with fresh static state,
			// so what follows comes from storage alone.
			using (var phone = new Phone(folder, "integer/nAgency=3065"))
			{
				// 6500 ms runs past the splash; Run keeps waiting in 250 ms steps while the splash
				// is still up.
				string screen = phone.Run("wait 6500", "click btnMain3");
				// The calendar pads the day number to two characters and marks a day that holds an
				// expense with an asterisk.
				Assert.Contains(">" + DateTime.Today.Day.ToString().PadLeft(2) + "*", screen);
				Assert.Contains("[0] @ic_action_new_document | Taxi", screen);
			}
		}

		[Fact]
		public void TypedVatIsKeptUpToAFifthOfTheNetUntilWorkedOutAgain()
		{
			using (Phone phone = Expenses())
			{
				phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2", "element Price 60");
				// At a price of 60 the VAT can be at most 60 / 6 = 10, a fifth of the net 50, so a
				// typed 15 is cut to 10.0.
				Assert.Contains("Vat Amount | 10.0\n", phone.Run("element Vat Amount 15"));
				// 8 is under the cap and stays as typed, even though a quantity of 2 changes the
				// gross.
				Assert.Contains("Vat Amount | 8\n", phone.Run("element Vat Amount 8", "element Qty 2"));
				// Working it out again uses the new gross of 120: 120 / 6 = 20.
				Assert.Contains("Vat Amount | 20\n", phone.Run("tap Calculate Vat"));
			}
		}

		[Fact]
		public void AnExpenseIsEditedAndDeleted()
		{
			using (Phone phone = Expenses())
			{
				string picked = Path.Combine(phone.Folder, "picked.png");
				// The receipt comes from a copy inside the phone's folder, so the test owns the
				// file whose survival it checks.
				File.Copy(Photo, picked);
				// Unlike Receipt, this takes the dialog's negative choice and returns the copied
				// file as the result.
				phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2", "element Description Taxi", "element Price 12", "tap New Receipt", "dialog negative", "result ok " + picked, "dialog positive", "click shiftcommit");
				// Editing row 0 and committing rewrites it in place: it is still [2.0], now as
				// Train.
				Assert.Contains("[2.0] " + Today + " | Train", phone.Run("child elvExpandable 2 0", "element Description Train", "click shiftcommit"));
				Assert.DoesNotContain("[2.0]", phone.Run("child elvExpandable 2 0", "click sd_shift_delete", "dialog positive"));
				// The claim is kept in files/expense under the phone's folder, and the deleted row
				// is gone from it.
				Assert.DoesNotContain("Train", File.ReadAllText(Path.Combine(phone.Folder, "files", "expense")));
				// The picture picked as the receipt is the user's own and stays.
				Assert.True(File.Exists(picked));
			}
		}

		[Fact]
		public void AReceiptFromTheCameraIsShownAndDeleted()
		{
			using (Phone phone = Expenses())
			{
				phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2");
				string receipt = Receipt(phone);
				// Tapping the receipt's name opens the picture, and the screen prints its size.
				Assert.Contains("ImageView imageView1 image 1x1", phone.Run("tap " + receipt));
				Assert.DoesNotContain(receipt, phone.Run("click DeleteBut"));
				// The rebuilt form still works the price out on Enter.
				Assert.Contains("Claim Amount | 12.50", phone.Run("element Price 12.50"));
			}
		}

		[Fact]
		public void MileageIsSavedOnlyWithAVehicle()
		{
			using (Phone phone = Expenses())
			{
				// Group 1 takes miles, and committing it with no vehicle set opens the vehicle
				// details screen instead of saving.
				Assert.Contains("screen: belreria.vehicledetails", phone.Run("click Exp_ButtonExpenses", "group elvExpandable 1", "element Description Site visit", "element Miles 42", "click shiftcommit"));
				// A cleared milometer is not taken.
				Assert.Contains("screen: belreria.vehicledetails", phone.Run("element Make Ford", "element Model Focus", "element Engine CC 1600", "element Registration No AB12 CDE", "element Milometer", "click Done1"));
				// Zero is taken where an empty milometer was not.
				phone.Run("element Milometer 0", "click Done1");
				// Only now does the commit save the mileage, as row 0 of group 1.
				Assert.Contains("[1.0] " + Today + " | Site visit", phone.Run("click shiftcommit"));
			}
		}

		[Fact]
		public void TheClaimAndItsReceiptsReachTheServerAndANewClaimBegins()
		{
			using (Phone phone = Expenses(true))
			{
				// The vehicle is set from the mileage form, and that form is then cancelled, so
				// the claim holds a vehicle but no mileage row.
				phone.Run("click Exp_ButtonExpenses", "group elvExpandable 1", "tap Vehicle", "element Make Ford", "element Model Focus", "element Engine CC 1600", "element Registration No AB12 CDE", "click Done1", "click shiftcancel");
				phone.Run("group elvExpandable 2", "element Description Taxi", "element Price 12");
				string receipt = Receipt(phone);
				Assert.Contains("dialog: Please confirm your claim details", phone.Run("click shiftcommit", "back", "click Exp_ButtonSend"));
				phone.Run("dialog positive", "element Job Title Welder", "element Worksite Dock 4", "tap Tick to confirm these details", "click Done1");
				Assert.Contains("dialog: I declare", phone.Run("click Exp_ButtonSend"));
				Assert.Contains("dialog: Your expense claim has been submitted.", phone.Run("dialog positive"));
				// ExecuteScalar returns the first column of the first row; the receipt was
				// uploaded as its own row of kind expenseimage2, named after its file.
				Assert.Equal(1L, server.Sql("SELECT COUNT(*) FROM Received WHERE GUID = @p0 AND Kind = 'expenseimage2' AND Name = @p1", Guid, receipt));
				// ORDER BY ID DESC makes the first row the latest expense upload, whose data names
				// the receipt.
				Assert.Contains(receipt, (string)server.Sql("SELECT Data FROM Received WHERE GUID = @p0 AND Kind = 'expense' ORDER BY ID DESC", Guid));
				Assert.DoesNotContain("[2.0]", phone.Run("dialog positive", "click Exp_ButtonExpenses"));
				// The new, empty claim still carries the confirmed job title and the vehicle in
				// its local file.
				string claim = File.ReadAllText(Path.Combine(phone.Folder, "files", "expense"));
				Assert.Contains("\"strTitle\":\"Welder\"", claim);
				Assert.Contains("\"strMake\":\"Ford\"", claim);
			}
		}

		[Fact]
		public void SendingNeedsASignInAndTheServersAllowance()
		{
			using (Phone phone = Expenses())
				Assert.Contains("dialog: Please Login to send your claim.", phone.Run("click Exp_ButtonSend"));
			// Allowed is put back in finally, because the Server fixture is shared by every test
			// in the collection.
			server.Sql("UPDATE Candidate SET Allowed = 0 WHERE GUID = @p0", Guid);
			try
			{
				using (Phone phone = Expenses(true))
				{
					Assert.Contains("dialog: Sorry, you have not yet been approved. Ring us", phone.Run("click Exp_ButtonSend"));
					Assert.Contains("intent out: android.intent.action.CALL tel:0161 496 0065", phone.Run("dialog positive"));
				}
			}
			finally
			{
				server.Sql("UPDATE Candidate SET Allowed = 1 WHERE GUID = @p0", Guid);
			}
			// With the server out of reach, neither the allowance nor the claim goes through, and the app says so.
			using (Phone phone = Expenses(true))
			{
				// Details are confirmed first, so the sends below go on past the details dialog.
				phone.Run("click Exp_ButtonSend", "dialog positive", "element Job Title Welder", "element Worksite Dock 4", "tap Tick to confirm these details", "click Done1");
				try
				{
					// DefaultWebProxy is process-wide, so the app's requests now go to a loopback
					// port that is not the server's, and the allowance check fails.
					WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
					Assert.Contains("dialog: Claim Submit Failed. Please try again.", phone.Run("click Exp_ButtonSend"));
					// With the proxy back, sending again passes the allowance check; the proxy is
					// broken again before the next positive choice, so the claim itself then fails
					// to submit.
					WebRequest.DefaultWebProxy = server.Proxy;
					phone.Run("dialog positive", "click Exp_ButtonSend");
					WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
					Assert.Contains("dialog: Claim Submit Failed. Please try again.", phone.Run("dialog positive"));
				}
				finally
				{
					// Restored whatever happens, for the tests that follow.
					WebRequest.DefaultWebProxy = server.Proxy;
				}
			}
		}

		[Fact]
		public void ADayChosenOnTheCalendarDatesNewExpensesAndTheDayViewEditsItsOwn()
		{
			DateTime day = DateTime.Today.AddDays(-1);
			// True only on the 1st of the month, when yesterday falls in the previous month.
			bool before = day.Month != DateTime.Today.Month;
			using (Phone phone = Expenses())
			{
				phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2", "element Description Taxi", "element Price 10", "click shiftcommit", "back");
				// Another month on the calendar leaves the list on the chosen day.
				Assert.Contains("[0] @ic_action_new_document | Taxi\n", phone.Run("touch 50 50"));
				// 650 50 undoes the month change that 50 50 made.
				phone.Run("touch 650 50");
				// The screen command only reprints, so both branches run two commands; the chosen
				// day then shows a ">" before its number.
				Assert.Contains(">" + day.Day.ToString().PadLeft(2), phone.Run(before ? "touch 50 50" : "screen", Touch(day)));
				string list = phone.Run("click Exp_ButtonExpenses", "group elvExpandable 2", "element Description Parking", "element Price 3", "click shiftcommit");
				// The new expense takes the chosen day, and the list runs in date order, with
				// yesterday's Parking before today's Taxi.
				Assert.Contains("[2.0] " + day.ToString("ddd dd MMM") + " | Parking\n    [2.1] " + Today + " | Taxi", list);
				// Back on the calendar, the chosen day's list shows only that day's expense.
				Assert.Contains("[0] @ic_action_new_document | Parking\n", phone.Run("back"));
				phone.Run(before ? "touch 650 50" : "screen", Touch(DateTime.Today), "click Exp_ButtonExpenses");
				// Row 2 0 of the claim is the earlier Parking, dated yesterday.
				Assert.Contains("Date | " + day.ToString("dd/MM/yyyy"), phone.Run("child elvExpandable 2 0"));
				// After cancelling that form and pressing Done, row 2 0 of the view now shown is
				// today's Taxi.
				Assert.Contains("Description | Taxi", phone.Run("click shiftcancel", "click Done", "child elvExpandable 2 0"));
			}
		}
	}
}
