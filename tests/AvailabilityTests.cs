/*
 * Checks availability on next month's calendar, which each test reaches signed in through
 * SignedIn. Days are chosen with screen touches that Touch works out from the day of the month.
 * The test then checks what was posted, which Sent reads from the server, and the "*" marks that
 * the calendar shows when it is opened again.
 */
using System;
using Xunit;

namespace tests
{
	/// <summary>The candidate's available days: picked on the calendar, kept on the phone, sent to the agency.</summary>
	[Collection("app")]
	public class AvailabilityTests
	{
		readonly Server server;
		/// <summary>
		/// Set to the first day of next month, so a chosen day is never in the past. It is computed
		/// once for the whole test class.
		/// </summary>
		static readonly DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);

		public AvailabilityTests(Server server)
		{
			this.server = server;
		}

		/// <summary>A touch on a day of next month's calendar (cells of 720/7 pixels, weeks from Monday under the month's name).</summary>
		static string Touch(int day)
		{
			// The calendar's columns start on Monday, and (DayOfWeek + 6) % 7 turns Sunday 0 into
			// 6 and Monday 1 into 0. If the month starts on a Wednesday, day 10 is cell 2 + 9 =
			// 11.
			int cell = ((int)month.DayOfWeek + 6) % 7 + day - 1;
			// Cell 11 lies in column 4 and row 1, which gives "touch 459 255", the centre of a
			// 102-pixel cell below the 102-pixel header.
			return "touch " + (cell % 7 * 102 + 51) + " " + (cell / 7 * 102 + 153);
		}

		static Phone SignedIn()
		{
			Phone phone = Phone.SignedIn();
			// The same touch at 700 51 follows every opening of menu 11 in these tests before any
			// day is read or picked.
			phone.Run("menu 11", "touch 700 51");
			return phone;
		}

		string Sent()
		{
			// Returns the most recent availability post, going by the highest ID.
			return (string)server.Sql("SELECT Data FROM Received WHERE Kind = 'availability' ORDER BY ID DESC LIMIT 1");
		}

		[Fact]
		public void DaysPickedAreSentAndKept()
		{
			using (Phone phone = SignedIn())
			{
				phone.Run(Touch(10), Touch(11));
				Assert.Contains("toast: Your availability has been sent.", phone.Run("click btnSend"));
				// Adding 9 days to the first of the month gives the 10th.
				Assert.Contains(month.AddDays(9).ToString("yyyy-MM-dd"), Sent());
				Assert.Contains(month.AddDays(10).ToString("yyyy-MM-dd"), Sent());
				phone.Run("back", "menu 11", "touch 700 51");
				// After the screen is reopened, a " 10*" mark shows that the day was kept on the
				// phone.
				Assert.Contains(" 10*", phone.Screen);
				Assert.Contains(" 11*", phone.Screen);
			}
		}

		[Fact]
		public void ChangesNotSentAreDiscardedOrKeptFromHome()
		{
			using (Phone phone = SignedIn())
			{
				phone.Run(Touch(10), "click btnSend", Touch(12));
				// Leaving with an unsent change asks for confirmation.
				Assert.Contains("dialog: Unsent Changed will be lost.", phone.Run("back"));
				phone.Run("dialog positive", "menu 11", "touch 700 51");
				Assert.Contains(" 10*", phone.Screen);
				// Confirming drops the unsent 12th but keeps the 10th, which had already been
				// sent.
				Assert.DoesNotContain(" 12*", phone.Screen);
				phone.Run(Touch(13), "back");
				// The negative answer stays on the availability screen.
				Assert.Contains("screen: belreria.availability", phone.Run("dialog negative"));
			}
		}

		[Fact]
		public void ADayTakenAwayIsNoLongerSent()
		{
			using (Phone phone = SignedIn())
			{
				phone.Run(Touch(10), Touch(11), "click btnSend", Touch(10), "click btnSend");
				// Touching a day that was already sent clears it, and the next send leaves it out.
				Assert.DoesNotContain(month.AddDays(9).ToString("yyyy-MM-dd"), Sent());
				Assert.Contains(month.AddDays(10).ToString("yyyy-MM-dd"), Sent());
			}
		}
	}
}
