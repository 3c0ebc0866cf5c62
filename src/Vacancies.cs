/*
 * Holds the app's global state in static fields and supplies shared helpers that activities call.
 * These helpers save availability time lists and expense text to local files, and restore the
 * signed-in user and cached status once per process. They also build filter strings, HTML job
 * pages and option menus, send menu picks to activities, count badge totals with SQL against the
 * local CoolStorage database, and wrap plain HTTP GET and POST calls. Most branches depend on the
 * static nAgency, screen and feature flags, so callers must set those before using the layout,
 * menu or badge methods. The m_Hours getter reloads m_Hoursx from disk, and Add, Remove, Update
 * and the setter each write the whole array back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Newtonsoft.Json;
using Vici.CoolStorage;

namespace belreria
{
	/// <summary>
	/// The Application attribute registers this class as the process-wide Android application
	/// object.
	/// </summary>
	[Application]
	public class Vacancies : Application
	{
		/// <summary>
		/// Staging array that Update reads from: its first element replaces m_Hoursx[0], so it must
		/// hold a first element before Update runs.
		/// </summary>
		public static List<Time>[] m_Hoursy;
		public static DateTime lasttime;
		public static DateTime ExpenseDate;
		/// <summary>
		/// Cache behind strPath, filled lazily on the first read.
		/// </summary>
		public static string _strPath;
		/// <summary>
		/// Only tested for null in BuildB, where a non-null value enables the fallback background
		/// for agency 3023.
		/// </summary>
		public static BitmapDrawable SelectBg;
		public string strCit = string.Empty;

		/// <summary>
		/// The runtime calls this JNI-handle constructor when it creates the application object; it
		/// marks bActive true.
		/// </summary>
		public Vacancies(IntPtr handle, JniHandleOwnership ownership)
			: base(handle, ownership)
		{
			bActive = true;
			Console.WriteLine("Producing");
		}

		public static List<Time> m_Hours
		{
			get
			{
				// Every read reloads the whole array from the availability file, so in-memory
				// changes that were not saved are replaced. A missing file makes Availability()
				// return an empty string, which deserialises to null.
				m_Hoursx = JsonConvert.DeserializeObject<List<Time>[]>(Availability());
				if (m_Hoursx == null)
				{
					// Fallback for no saved data: a three-slot array in which only slot 0 holds a
					// list, so the getter never returns null.
					m_Hoursx = new List<Time>[3];
					m_Hoursx[0] = new List<Time>();
				}
				return m_Hoursx[0];
			}
			set
			{
				// Replaces slot 0 of whatever array is in memory and then rewrites all slots to
				// the file. Before any read, this is the initialiser's array, so slots 1 and 2 are
				// saved as null.
				m_Hoursx[0] = value;
				Availability(JsonConvert.SerializeObject(m_Hoursx));
			}
		}

		public static void Remove(Time h)
		{
			// Needs m_Hoursx[0] to be non-null, which a prior m_Hours read guarantees. List.Remove
			// drops only the first equal item, and the file is rewritten even when nothing
			// matched.
			m_Hoursx[0].Remove(h);
			Availability(JsonConvert.SerializeObject(m_Hoursx));
		}

		public static void Add(Time h)
		{
			// Appends without checking for duplicates, then persists the full array, with the same
			// precondition as Remove.
			m_Hoursx[0].Add(h);
			Availability(JsonConvert.SerializeObject(m_Hoursx));
		}

		public static void Update()
		{
			// Copies the list reference, not its items, so later edits to m_Hoursy[0] also change
			// m_Hoursx[0] until the next reload.
			m_Hoursx[0] = m_Hoursy[0];
			Availability(JsonConvert.SerializeObject(m_Hoursx));
		}

		private static void Availability(string av)
		{
			// FileCreationMode.Private replaces any earlier contents of the app-private file.
			// Write failures are not caught here, unlike in the read overload.
			using (StreamWriter writer = new StreamWriter(Application.Context.OpenFileOutput(AvailableFileName, FileCreationMode.Private)))
			{
				writer.Write(av);
			}
		}

		private static string Availability()
		{
			try
			{
				using (StreamReader reader = new StreamReader(Application.Context.OpenFileInput(AvailableFileName)))
				{
					return reader.ReadToEnd();
				}
			}
			catch
			{
				// Any failure, including a file that does not exist yet, becomes an empty string,
				// which the m_Hours getter treats as no data.
				return string.Empty;
			}
		}

		public static void ExpenseSave(string av)
		{
			// StreamWriter with a path overwrites the expense file in strPath; exceptions reach
			// the caller.
			StreamWriter writer = new StreamWriter(System.IO.Path.Combine(strPath, ExpenseFileName));
			writer.Write(av);
			writer.Close();
		}

		public static string ExpenseSave()
		{
			try
			{
				string fileName = System.IO.Path.Combine(strPath, ExpenseFileName);
				using (StreamReader reader = new StreamReader(fileName))
					return reader.ReadToEnd();
			}
			catch (Exception)
			{
				// Returns an empty string both for a missing file and for a read error, so callers
				// cannot tell the two apart.
				return string.Empty;
			}
		}

		/// <summary>
		/// Restores session state once: restart starts true and is cleared at the end, so later
		/// calls return at once. Badges are recomputed first, then the device id is ensured, then
		/// the user row and the cached status file are loaded.
		/// </summary>
		public void Regen(Activity act)
		{
			if (!restart)
				return;

			Bad = true;
			// Setting ats to -1 forces GetBadge to reread JobtypeSetting and the attribute count
			// from the agency row instead of using cached values.
			ats = -1;
			GetBadge();
			GetNewBadge();
			CheckDeviceId(this);
			// The user is stored as the row with key 1; a null result skips restoring the user and
			// the status.
			datamap.User user = CSObject<datamap.User, int>.ReadSafe(1);
			if (user != null)
			{
				signedin = user.SignedIn;
				strGUID = user.GUID;
				strCitvalue = user.Citizenship;
				string json = string.Empty;
				// The cached status is read from App.json in strPath. If the file is missing or
				// empty, status keeps its previous value.
				string fileName = System.IO.Path.Combine(strPath, "App.json");
				if (File.Exists(fileName))
				{
					StreamReader reader = new StreamReader(fileName);
					json = reader.ReadToEnd();
					reader.Close();
				}
				if (!string.IsNullOrEmpty(json))
				{
					status = JsonConvert.DeserializeObject<datamap.statusresult>(json);
				}
			}
			// Cleared even when no user row exists, so a missing user is not retried on later
			// calls.
			restart = false;
		}

		/// <summary>
		/// Loads the background drawable for the current screen into the static background, using
		/// nLastScreen to skip reloading. For example, screen 3 loads "B3mainBg.png" and screen 0
		/// loads "mainBg.png". For agencies 3023, 3079 and 3061, screen 0 returns before anything
		/// is loaded or recorded.
		/// </summary>
		public static void BuildB(Activity act)
		{
			string prefix = "B";
			string screenName = screen.ToString();
			if (screenName == "0")
			{
				prefix = string.Empty;
				screenName = string.Empty;
				if (nAgency == 3023 || nAgency == 3079 || nAgency == 3061)
					return;
			}
			try
			{
				// The bitmap for this screen is already loaded, so it is kept as is.
				if (screen == nLastScreen)
					return;
				if (background != null && background.Bitmap != null)
				{
					// The old bitmap is recycled to free its native memory before a new one is
					// loaded. Once blowmem is set, the current fallback image is kept for every
					// later screen and only the screen number is recorded.
					if (!blowmem)
					{
						background.Bitmap.Recycle();
						background = null;
					}
					else
					{
						nLastScreen = screen;
						return;
					}
				}
				background = new BitmapDrawable(helper.LayoutImage(act, prefix + screenName + "mainBg.png"));
				// When the screen image is missing for agency 3023 and SelectBg is set, the
				// generic "BmainBg.png" is used instead. blowmem is set to pin it, and BuildB
				// never clears that flag.
				if (background.Bitmap == null && nAgency == 3023 && SelectBg != null)
				{
					background = new BitmapDrawable(helper.LayoutImage(act, "BmainBg.png"));
					blowmem = true;
				}
				nLastScreen = screen;
			}
			catch (Exception)
			{
				// Recording the screen on failure stops the same screen from being retried on the
				// next call, and leaves background null.
				nLastScreen = screen;
				background = null;
			}
		}

		/// <summary>
		/// Encodes filter visibility as segments, each ending in "!". For categories, the shorter
		/// list is sent: "JCF" plus hidden IDs when most are visible, "JCO!" when all are visible,
		/// otherwise "JCO" plus visible IDs. For example, 10 categories with 3 hidden (IDs 4, 9,
		/// 12) give "JCF,4,9,12!". Returns an empty string when the agency row is missing.
		/// </summary>
		public static string SendFilters()
		{
			datamap.Agency agency = CSObject<datamap.Agency, int>.ReadSafe(nAgency);
			if (agency == null)
				return string.Empty;

			string filters = string.Empty;
			int catCount = agency.JobCats.CountFast;
			CSList<datamap.JobCat> visibleCats = agency.JobCats.Where("Visible = 1");
			CSList<datamap.JobCat> hiddenCats = agency.JobCats.Where("Visible = 0");
			// The exclusion form is chosen only when visible rows outnumber hidden ones and not
			// every row is visible. The all-visible case is handled by the next branch.
			if (visibleCats.CountFast > hiddenCats.CountFast && visibleCats.CountFast != catCount)
			{
				filters = "JCF";
				foreach (datamap.JobCat cat in hiddenCats)
					filters = filters + "," + cat.CatID.ToString();
				filters += "!";
			}
			else if (catCount == visibleCats.CountFast)
			{
				filters = "JCO!";
			}
			else
			{
				filters = "JCO";
				foreach (datamap.JobCat cat in visibleCats)
					filters = filters + "," + cat.CatID.ToString();
				filters += "!";
			}

			CSList<datamap.Attribute> attributes = agency.Attributes;
			// Each attribute adds its own segment using the same three-way rule, tagged with the
			// attribute ID. For example, attribute 5 with all items visible adds "AIO,5!", and
			// with items 21 and 22 hidden out of 10 it adds "AIF,5,21,22!".
			foreach (datamap.Attribute attribute in attributes)
			{
				int itemCount = attribute.AttributeItems.CountFast;
				CSList<datamap.AttributeItem> visibleItems = attribute.AttributeItems.Where("Visible = 1");
				CSList<datamap.AttributeItem> hiddenItems = attribute.AttributeItems.Where("Visible = 0");
				if (visibleItems.CountFast > hiddenItems.CountFast && visibleItems.CountFast != itemCount)
				{
					filters = filters + "AIF," + attribute.AttributeID.ToString();
					foreach (datamap.AttributeItem item in hiddenItems)
						filters = filters + "," + item.AttributeItemID.ToString();
					filters += "!";
				}
				else if (itemCount == visibleItems.CountFast)
				{
					filters = filters + "AIO," + attribute.AttributeID.ToString() + "!";
				}
				else
				{
					filters = filters + "AIO," + attribute.AttributeID.ToString();
					foreach (datamap.AttributeItem item in visibleItems)
						filters = filters + "," + item.AttributeItemID.ToString();
					filters += "!";
				}
			}
			return filters;
		}

		/// <summary>
		/// ToArgb gives the 32-bit ARGB value and "x" formats it as hex; Substring(2) drops the two
		/// alpha digits. For example, opaque white becomes "FFFFFFFF" and then "FFFFFF".
		/// </summary>
		private static string HexColour(Color colour)
		{
			return colour.ToArgb().ToString("x").ToUpper().Substring(2);
		}

		/// <summary>
		/// Builds a centred table of HTML buttons above the job text. Each button's onclick sets
		/// window.location to a URL ending in a fragment (#apply, #cancel, #callme, #refer, #tweet)
		/// that names the action. The Tweet button is always present.
		/// </summary>
		private static string ButtonTableLayout(string strText, Color baseColour, bool showApplied)
		{
			// On an industry screen (1 to 10), the tint is taken from tints[screen - 1]; screen 0
			// uses the passed base colour as a hex string.
			string buttonColour;
			if (screen != 0)
				buttonColour = tints[screen - 1];
			else
				buttonColour = "#" + HexColour(baseColour);

			string width = string.Empty;
			// Devices that IsPhone found to have no telephony radio get a fixed 100px button
			// width.
			if (!bPhone)
				width = "Width: 100px";
			string style = "style=\"background-color:" + buttonColour + ";color: #ffffff; border: 1px solid #000000;" + width + "\"";

			string applyButton = string.Empty;
			// Apply is shown when the job is neither cancellable nor cancelled. A cancellable job
			// shows a grey inert "Applied" if showApplied is set, otherwise Cancel. A cancelled
			// job gets no apply-related button.
			if (!cancancel && !cancelled)
			{
				applyButton = "<INPUT " + style + " class='button' TYPE=\"BUTTON\" VALUE=\"Apply\" ONCLICK=\"window.location.href='http://www.jobsapp.example/#apply'\">";
			}
			else if (!cancelled)
			{
				if (showApplied)
					applyButton = "<INPUT style=\"background-color:grey;color: #ffffff; border: 1px solid #000000;" + width + "\" class='button' TYPE=\"BUTTON\" VALUE=\"Applied\" >";
				else
					applyButton = "<INPUT " + style + " class='button' TYPE=\"BUTTON\" VALUE=\"Cancel\" ONCLICK=\"window.location.href='http://www.jobsapp.example/#cancel'\">";
			}

			string callTitle = "Call Me";
			if (callus)
				callTitle = "Call Us";

			string callButton = string.Empty;
			if (bCallme)
				callButton = "<INPUT " + style + " class='button' TYPE=\"BUTTON\" VALUE=\"" + callTitle + "\" ONCLICK=\"window.location.href='http://www.jobsapp.example/#callme'\">";

			string referButton = string.Empty;
			if (bRefer)
				referButton = "<INPUT " + style + " class='button' TYPE=\"BUTTON\" VALUE=\"Refer\" ONCLICK=\"window.location.href='http://www.jobsapp.example/#refer'\">";

			return "<html><body><font color='#" + HexColour(TextColor) + "'><table align=\"center\"><tr><td>" + callButton + "</td><td>" + applyButton + "</td><td>" + referButton + "</td><td> <INPUT " + style + " class='button' TYPE=\"BUTTON\" VALUE=\"Tweet\" ONCLICK=\"window.location.href='http://www.jobsapp.example/#tweet'\"></td></tr></table><br/>" + strText + "</font></body></html>";
		}

		/// <summary>
		/// Picks the HTML template for a job page from nLayout, except that agencies 3002, 3085 and
		/// 3110 are always forced to layout 1. Layouts not listed, such as 4, return an empty page.
		/// </summary>
		public static string JobLayout(string strText, string strLinked)
		{
			int layout = nLayout;
			if (nAgency == 3002 || nAgency == 3085 || nAgency == 3110)
				layout = 1;

			switch (layout)
			{
				case 1:
				case 8:
				case 9:
				case 10:
					// Table layout tinted with TintColor; only agency 3075 shows the inert Applied
					// button in place of Cancel.
					return ButtonTableLayout(strText, TintColor, nAgency == 3075);
				case 2:
				case 6:
				case 7:
				{
					// Layouts 2, 6 and 7 stack full-width image buttons from the app's asset
					// folder under the text, each gated by its feature flag.
					string buttons = "<center>";
					if (!cancancel && !cancelled)
						buttons += "<p><a href='http://www.jobsapp.example/#apply'><img src='file:///android_asset/apply.png'  width='268' height='39' border='0'></a></p>";
					else if (!cancelled)
						buttons += "<p><a href='http://www.jobsapp.example/#cancel'><img src='file:///android_asset/cancel.png'  width='268' height='39' border='0'></a></p>";
					if (bCallme)
						buttons += "<p ><a href='http://www.jobsapp.example/#callme'><img src='file:///android_asset/callme.png' width='268' height='39' border='0' /></a></p>";
					if (bRefer)
						buttons += "<p ><a href='http://www.jobsapp.example/#refer'><img src='file:///android_asset/refer.png' width='268' height='39' border='0' /></a></p>";
					if (bEmail)
						buttons += "<p ><a href='http://www.jobsapp.example/#email'><img src='file:///android_asset/email.png' width='268' height='39' border='0' /></a></p>";
					// The similar-jobs button needs both bSimilar and a non-empty linked-jobs
					// string.
					if (bSimilar && !string.IsNullOrEmpty(strLinked))
						buttons += "<p ><a href='http://www.jobsapp.example/#similar'><img src='file:///android_asset/similar.png' width='268' height='39' border='0' /></a></p></center><br/><br/><br/><br/><br/>";
					if (bTweet)
						buttons += "<p ><a href='http://www.jobsapp.example/#tweet'><img src='file:///android_asset/tweet.png' width='268' height='39' border='0' /></a></p></center><br/><br/><br/><br/><br/>";
					return "<html><body><font color='#" + HexColour(TextColor) + "'>" + strText + "</font>" + buttons + "</body></html>";
				}
				case 5:
				{
					// Layout 5 puts smaller inline image buttons above the text, shrinking them
					// further on phones.
					string size = "width='150' height='60' ";
					if (bPhone)
						size = " width='90' height='36' ";
					string buttons = "<center>";
					if (!cancancel && !cancelled)
						buttons = buttons + "<p><a href='http://www.jobsapp.example/#apply'><img src='file:///android_asset/apply.png' " + size + "  border='0'></a>&nbsp;";
					else if (!cancelled)
						buttons = buttons + "<a href='http://www.jobsapp.example/#cancel'><img src='file:///android_asset/cancel.png' " + size + " border='0'></a>&nbsp;";
					buttons = buttons + "<a href='http://www.jobsapp.example/#callme'><img src='file:///android_asset/callme.png' " + size + " border='0' /></a>&nbsp;";
					if (bRefer)
						buttons = buttons + "<a href='http://www.jobsapp.example/#refer'><img src='file:///android_asset/refer.png' " + size + " border='0' /></a></p></center><br/>";
					return "<html><body>" + buttons + "<font color='#" + HexColour(TextColor) + "'>" + strText + "</font></body></html>";
				}
				case 3:
					// Same table as layouts 1, 8, 9 and 10, but coloured with ButtonColor and
					// never showing the Applied state.
					return ButtonTableLayout(strText, ButtonColor, false);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Starts the OAuth flow through the LinkedINSharp client with a callback page under
		/// strCallBack. The authorisation URL goes into dropurl and the request token into
		/// requestToken, both kept in statics for the following step.
		/// </summary>
		public static void linkedin()
		{
			string apiKey = "YOUR_LINKEDIN_API_KEY";
			string secretKey = "YOUR_LINKEDIN_SECRET_KEY";
			Uri callback = new Uri(strCallBack + "/linkedin.html");
			client = new LinkedINSharp.LinkedINRestClient(apiKey, secretKey);
			dropurl = client.RequestAuthorizationToken(callback, out requestToken).ToString();
		}

		public static bool IsPhone(Context ct)
		{
			// Sets the cached bPhone flag that the layout code reads, so it should run before
			// JobLayout. Devices whose PhoneType is None count as non-phones.
			bPhone = (ct.GetSystemService(Context.TelephonyService) as TelephonyManager).PhoneType != PhoneType.None;
			return bPhone;
		}

		public static void reduceforjob(int jobid)
		{
			// Adjusts the cached job badge by one without querying the database; the next GetBadge
			// recomputes it from scratch.
			nBadge--;
		}

		public static void CheckAllowed()
		{
			// Runs only for a signed-in user, since the request identifies the user by strGUID.
			if (!signedin)
				return;

			byte[] data;
			WebClient webClient = new WebClient();
			string url = strProdUrl + "allowed.aspx?Agency=" + nAgency.ToString() + "&GUID=" + strGUID;
			try
			{
				data = webClient.DownloadData(url);
			}
			catch
			{
				// On a network failure, ballowed keeps its previous value and nothing is stored.
				return;
			}
			ballowed = false;
			string answer = new UTF8Encoding().GetString(data);
			// Only an exact, case-sensitive "YES" body grants access; any other reply sets
			// ballowed false, and the result is saved under the key "Allowed".
			if (answer == "YES")
				ballowed = true;
			NSUserDefaults.StandardUserDefaults.SetBool(ballowed, "Allowed");
		}

		public static void SelectColors()
		{
			// screen must be between 1 and 10. For example, screen 3 takes tints[2] for the tint,
			// headline and button colours.
			TintColor = Color.ParseColor(tints[screen - 1]);
			HeadlineColor = TintColor;
			ButtonColor = TintColor;
			WindowColor = Color.White;
			TextColor = Color.Black;
		}

		/// <summary>
		/// Makes visible only the job categories of the industry named for the current screen, and
		/// hides all others. screen must be 1 to 10 and an Industry row with that exact title must
		/// exist, or matching[0] throws.
		/// </summary>
		public static void SelectVert()
		{
			bSwitch = false;
			CSList<datamap.Industry> industries = CSObject<datamap.Industry>.All();
			CSList<datamap.Industry> matching = industries.Where(item => item.Title == strIndustry[screen - 1]);
			int industryId = matching[0].IndustryID;
			CSList<datamap.JobCat> cats = CSObject<datamap.JobCat>.All();
			// Every category save runs inside one ReadCommitted transaction that is committed
			// after the loop.
			using (CSTransaction transaction = new CSTransaction(System.Data.IsolationLevel.ReadCommitted))
			{
				foreach (datamap.JobCat cat in cats)
				{
					cat.Visible = industryId == cat.IndustryID;
					cat.Save();
				}
				transaction.Commit();
			}
		}

		public static string strPath
		{
			get
			{
				// Resolved once from the Personal special folder and cached. Setting _strPath to a
				// non-empty value beforehand overrides it.
				if (string.IsNullOrEmpty(_strPath))
					_strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				return _strPath;
			}
		}

		public static void GetNewBadge()
		{
			// Counts unviewed news stories in this agency's news categories.
			string sql = "select count(*) from NewCat inner join NewStory on NewStory.CatID = NewCat.CatID where NewCat.AgencyID = " + nAgency.ToString() + " and NewStory.Viewed = 0";
			// For agencies 3079 and 3023 on an industry screen, only categories whose title
			// contains the industry name, or categories titled 'General', are counted. For
			// example, screen 2 matches titles containing "Drilling".
			if ((nAgency == 3079 || nAgency == 3023) && screen != 0)
			{
				string industry = strIndustry[screen - 1];
				sql = "select count(*) from NewCat inner join NewStory on NewStory.CatID = NewCat.CatID where NewCat.AgencyID = " + nAgency.ToString() + " and (NewCat.Title like '%" + industry + "%' and NewStory.Viewed = 0 ) or (NewCat.Title ='General' and NewStory.Viewed = 0)";
			}
			newBadge = CSDatabase.GetScalar<int>(sql);
		}

		public static void GetBadge()
		{
			// Default query, used when both categories and attribute items have hidden rows. A
			// viewed job counts if it is inside the salary window and has a visible category. It
			// must also match visible items: the HAVING clause requires exactly ats matching
			// attribute rows. The bitmask test keeps jobs whose type bits all lie in the agency
			// setting; with setting 7, jobtype 2 passes (7 & 2 = 2) and jobtype 8 fails.
			string sql = "select count(*) from job,agency where job.Viewed=1 and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype)  and " + Salary() + " jobid in (SELECT  distinct catjobs.jobid  FROM catjobs inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join jobcat on jobcat.CatID = catjobs.CatID  WHERE jobcat.Visible =1 and AttributeItem.Visible = 1  group by catjobs.jobid having count(attribute.attributeId)={0})";
			// ats of -1 means the cached agency settings are stale, for example after Regen, so
			// they are reloaded from the agency row.
			if (ats == -1)
			{
				datamap.Agency agency = CSObject<datamap.Agency, int>.ReadSafe(nAgency);
				if (agency == null)
				{
					// Without an agency row the badge is zero, and ats stays -1 so the next call
					// tries again.
					nBadge = 0;
					return;
				}
				jobsettings = agency.JobtypeSetting;
				ats = agency.TotalAt;
				// A TotalAt of -1 returns with nBadge and Bad unchanged, leaving ats at -1 so the
				// next call reloads.
				if (agency.TotalAt == -1)
					return;
				// A TotalAt of 0 falls back to the agency's real attribute count as the number of
				// attributes a job must match.
				if (ats == 0)
					ats = agency.Attributes.CountFast;
			}

			// Hidden rows are detected across all JobCat and AttributeItem records, and the result
			// decides which filter subquery is needed.
			bool catsHidden = CSObject<datamap.JobCat>.All().Where("Visible = 0").Count != 0;
			bool itemsHidden = CSObject<datamap.AttributeItem>.All().Where("Visible = 0").Count != 0;
			if (catsHidden && !itemsHidden)
			{
				// Only categories are filtered, so the attribute joins and the count condition are
				// dropped.
				sql = "select count(*) from job,agency where job.Viewed=1 and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype)  and " + Salary() + " jobid in (SELECT  distinct catjobs.jobid from catjobs   inner join jobcat on jobcat.CatID = catjobs.CatID  WHERE jobcat.Visible =1)";
				nBadge = CSDatabase.GetScalar<int>(sql);
			}
			else if (!catsHidden && itemsHidden)
			{
				// Only attribute items are filtered; a job must match visible items for ats
				// attributes.
				sql = "select count(*) from job,agency where job.Viewed=1 and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype)  and " + Salary() + " jobid in (SELECT  distinct attribjob.jobid  FROM attribjob inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  WHERE AttributeItem.Visible = 1  group by attribjob.jobid having count(attribute.attributeId)={0})";
				nBadge = CSDatabase.GetScalar<int>(string.Format(sql, ats));
			}
			else if (!catsHidden && !itemsHidden)
			{
				// Nothing is hidden, so "1=1" takes up the trailing "and" that Salary() leaves.
				sql = "select count(*) from job,agency where job.Viewed=1 and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype)  and " + Salary() + " 1=1";
				nBadge = CSDatabase.GetScalar<int>(sql);
			}
			else
			{
				nBadge = CSDatabase.GetScalar<int>(string.Format(sql, ats));
			}
			// Marks the badge as fresh; Regen sets it true again before recomputing.
			Bad = false;
		}

		private static void AddMenuItem(IMenu menu, int id, string title, int icon, bool always)
		{
			// The id is also used as the sort order, so menu items appear in id order rather than
			// call order. Always pins the item to the action bar.
			IMenuItem item = menu.Add(0, id, id, title).SetIcon(icon);
			if (always)
				item.SetShowAsAction(ShowAsAction.Always);
		}

		private static void AddNewsMenuItem(IMenu menu)
		{
			if (!bNews)
				return;
			// Agency 3032 gets a "Talent" item at id 6 and agency 3030 gets no news item; the
			// others get News, Blog or Insight depending on the agency.
			if (nAgency == 3032)
			{
				AddMenuItem(menu, 6, "Talent", Resource.Drawable.news, false);
				return;
			}
			string title = "News";
			if (nAgency == 3056 || nAgency == 3004)
				title = "Blog";
			if (nAgency == 3105)
				title = "Insight";
			if (nAgency != 3030)
				AddMenuItem(menu, 6, title, Resource.Drawable.news, false);
		}

		/// <summary>
		/// Devices before Honeycomb get a classic options menu with nothing pinned, while later
		/// versions pin the first few items to the action bar. Agency 3065 and V1 builds get
		/// reduced sets. Id 9 means Select, Brochures or Timesheets depending on the agency, and
		/// DoMenu resolves it the same way.
		/// </summary>
		public static void Menus(IMenu menu)
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
			{
				if (nAgency == 3065)
				{
					AddMenuItem(menu, 0, "Home", Resource.Drawable.home, false);
					AddMenuItem(menu, 3, "Profile", Resource.Drawable.profile, false);
					AddMenuItem(menu, 5, "QRCode", Resource.Drawable.QRicon, false);
					AddMenuItem(menu, 10, "About", Resource.Drawable.about, false);
				}
				else if (V1)
				{
					AddMenuItem(menu, 0, "Home", Resource.Drawable.home, false);
					AddMenuItem(menu, 1, "Search", Resource.Drawable.search, false);
					AddMenuItem(menu, 5, "QRCode", Resource.Drawable.QRicon, false);
					AddMenuItem(menu, 7, "Favourites", Resource.Drawable.favorited3, false);
				}
				else
				{
					if (nAgency == 3023 || nAgency == 3079 || nAgency == 3061)
						AddMenuItem(menu, 9, "Select", Resource.Drawable.select, false);
					if (nAgency == 3098)
						AddMenuItem(menu, 9, "Brouchers", Resource.Drawable.news, false);
					AddMenuItem(menu, 0, "Home", Resource.Drawable.home, false);
					AddMenuItem(menu, 1, "Search", Resource.Drawable.search, false);
					if (nAgency == 3079)
						AddMenuItem(menu, 12, "Tigers", Resource.Drawable.tigers, false);
					else
						AddMenuItem(menu, 2, "Filter", Resource.Drawable.filtericon, false);
					AddMenuItem(menu, 3, "Profile", Resource.Drawable.profile, false);
					AddMenuItem(menu, 4, "Job Applications", Resource.Drawable.jobapp, false);
					AddMenuItem(menu, 5, "QRCode", 17301547, false);
					AddMenuItem(menu, 10, "About", Resource.Drawable.about, false);
					if (bAvailable)
						AddMenuItem(menu, 11, "Availability", Resource.Drawable.calendar, false);
					AddNewsMenuItem(menu);
					AddMenuItem(menu, 7, "Favourites", Resource.Drawable.favorited3, false);
					if (nAgency != 3050 && nAgency != 3083 && nAgency != 3079)
						AddMenuItem(menu, 8, "Jobs", Resource.Drawable.current, false);
					if (nAgency == 3090 || nAgency == 3092)
						AddMenuItem(menu, 9, "Timesheets", Resource.Drawable.calendar, false);
					if (nAgency == 3098)
						AddMenuItem(menu, 9, "Brochures", Resource.Drawable.news, false);
				}
			}
			else if (nAgency == 3065)
			{
				AddMenuItem(menu, 0, "Home", Resource.Drawable.home, true);
				AddMenuItem(menu, 3, "Profile", Resource.Drawable.profile, true);
				AddMenuItem(menu, 5, "QRCode", Resource.Drawable.QRicon, true);
				AddMenuItem(menu, 10, "About", Resource.Drawable.about, true);
			}
			else if (V1)
			{
				AddMenuItem(menu, 0, "Home", Resource.Drawable.home, true);
				AddMenuItem(menu, 1, "Search", Resource.Drawable.search, true);
				AddMenuItem(menu, 5, "QRCode", Resource.Drawable.QRicon, true);
				AddMenuItem(menu, 7, "Favourites", Resource.Drawable.star_off, true);
			}
			else
			{
				if (nAgency == 3023 || nAgency == 3079 || nAgency == 3061)
					AddMenuItem(menu, 9, "Select", Resource.Drawable.select, true);
				AddMenuItem(menu, 0, "Home", Resource.Drawable.home, true);
				AddMenuItem(menu, 1, "Search", Resource.Drawable.search, true);
				if (nAgency == 3079)
					AddMenuItem(menu, 12, "Tigers", Resource.Drawable.tigers, true);
				else
					AddMenuItem(menu, 2, "Filter", Resource.Drawable.filtericon, true);
				AddMenuItem(menu, 7, "Favourites", Resource.Drawable.star_off, true);
				AddMenuItem(menu, 4, "Job Applications", Resource.Drawable.jobapp, false);
				AddMenuItem(menu, 5, "QRCode", Resource.Drawable.QRicon, false);
				AddMenuItem(menu, 10, "About", Resource.Drawable.about, false);
				if (bAvailable)
					AddMenuItem(menu, 11, "Availability", Resource.Drawable.calendar, false);
				AddNewsMenuItem(menu);
				AddMenuItem(menu, 3, "Profile", Resource.Drawable.profile, false);
				if (nAgency != 3050 && nAgency != 3083 && nAgency != 3079)
					AddMenuItem(menu, 8, "Jobs", Resource.Drawable.current, false);
				if (nAgency == 3098)
					AddMenuItem(menu, 9, "Brochures", Resource.Drawable.calendar, false);
				if (nAgency == 3090 || nAgency == 3092)
					AddMenuItem(menu, 9, "Timesheets", Resource.Drawable.calendar, true);
			}
		}

		private static void StartScreen(Context it, Type screenType, ActivityFlags flags)
		{
			// Starts the activity of the given type from the given context with exactly the given
			// flags.
			Intent intent = new Intent(it, screenType);
			intent.SetFlags(flags);
			it.StartActivity(intent);
		}

		/// <summary>
		/// Sends a menu id to its activity; self is the calling screen's id, so choosing the
		/// current screen does nothing. The default of -1 suppresses nothing. The id checks are
		/// separate ifs, but the values differ and the id 9 agency groups do not overlap, so at
		/// most one activity starts per call.
		/// </summary>
		public static void DoMenu(Context it, int id, int self = -1)
		{
			// ClearTop brings an existing instance forward and closes the activities above it.
			// SingleTop reuses the instance when it is already on top. NewTask is needed because
			// the context may not be an activity.
			const ActivityFlags clearTopFlags = ActivityFlags.ClearTop | ActivityFlags.SingleTop | ActivityFlags.NewTask;
			const ActivityFlags singleTopFlags = ActivityFlags.SingleTop | ActivityFlags.NewTask;

			if (nAgency == 3098 && id == 9 && self != id)
			{
				StartScreen(it, typeof(Brochures), clearTopFlags);
				return;
			}
			if (nAgency == 3023 || nAgency == 3079 || nAgency == 3061)
			{
				if (id == 9 && self != id)
				{
					Type selectorType = typeof(Selector);
					if (nAgency == 3061)
						selectorType = typeof(Cog);
					StartScreen(it, selectorType, clearTopFlags);
				}
			}
			if (nAgency == 3090 || nAgency == 3092)
			{
				if (id == 9 && self != id)
				{
					// Timesheets opens the contact titled 'Timesheets', passing its id through the
					// static ContactID; if no such contact exists, nothing happens.
					datamap.Contact contact = CSObject<datamap.Contact>.All().Where("Title ='Timesheets'").FirstItem;
					if (contact != null)
					{
						ContactID = contact.ContactID;
						it.StartActivity(typeof(ContactItem));
					}
				}
			}
			if (id == 8 && self != id)
			{
				// For agencies 3004, 3108, 3101, 3095, 3054, 3090, 3086 and 3008, Jobs opens
				// industry selection instead of the job list.
				if (nAgency != 3004 && nAgency != 3108 && nAgency != 3101 && nAgency != 3095 && nAgency != 3054 && nAgency != 3090 && nAgency != 3086 && nAgency != 3008)
					StartScreen(it, typeof(joblist), singleTopFlags);
				else
					StartScreen(it, typeof(IndustrySelection), singleTopFlags);
			}
			if (id == 7 && self != id)
				StartScreen(it, typeof(Favourites), singleTopFlags);
			if (id == 0 && self != id)
				StartScreen(it, typeof(MainActivity), singleTopFlags);
			if (id == 3 && self != id)
			{
				// Profile requires sign-in; other users are sent to the social sign-in screen.
				if (signedin)
					StartScreen(it, typeof(Profile), singleTopFlags);
				else
					StartScreen(it, typeof(Social), singleTopFlags);
			}
			if (id == 1 && self != id)
				StartScreen(it, typeof(search), singleTopFlags);
			if (id == 2 && self != id)
				StartScreen(it, typeof(catfilterlist), singleTopFlags);
			if (id == 10 && self != id)
				StartScreen(it, typeof(ContactCatlist), singleTopFlags);
			if (id == 11 && self != id)
				StartScreen(it, typeof(availability), singleTopFlags);
			if (id == 12 && self != id)
				StartScreen(it, typeof(tigers), singleTopFlags);
			if (id == 6 && self != id)
			{
				// With several news categories the list is shown. With exactly one, its id is
				// stored in NewsCatID and its stories open directly. With none, nothing happens.
				if (CSObject<datamap.NewCat>.All().CountFast > 1)
				{
					StartScreen(it, typeof(newslist), singleTopFlags);
				}
				else if (CSObject<datamap.NewCat>.All().CountFast > 0)
				{
					NewsCatID = CSObject<datamap.NewCat>.ReadFirst(string.Empty).CatID;
					StartScreen(it, typeof(storylist), singleTopFlags);
				}
			}
			if (id == 5 && self != id)
				StartScreen(it, typeof(qrcode), clearTopFlags);
			if (id == 4 && self != id)
				StartScreen(it, typeof(jobapps), singleTopFlags);
		}

		/// <summary>
		/// Computes DeviceId once; any non-empty value, including one set elsewhere, is kept as it
		/// is and not hashed.
		/// </summary>
		public static void CheckDeviceId(Context it)
		{
			if (!string.IsNullOrEmpty(DeviceId))
				return;

			TelephonyManager telephony = (TelephonyManager)it.GetSystemService(Context.TelephonyService);
			DeviceId = telephony.DeviceId;
			// Falls back from the telephony id to the Settings.Secure android_id, and then to a
			// random GUID, which changes on each new process.
			if (string.IsNullOrEmpty(DeviceId))
				DeviceId = Android.Provider.Settings.Secure.GetString(it.ContentResolver, "android_id");
			if (string.IsNullOrEmpty(DeviceId))
				DeviceId = Guid.NewGuid().ToString();
			try
			{
				Java.Security.MessageDigest digest = Java.Security.MessageDigest.GetInstance("MD5");
				digest.Reset();
				byte[] hash = digest.Digest(Encoding.UTF8.GetBytes(DeviceId));
				StringBuilder hex = new StringBuilder();
				foreach (byte value in hash)
					hex.Append(Java.Lang.Long.ToHexString(255 & value));
				DeviceId = hex.ToString();
			}
			catch (Java.Security.NoSuchAlgorithmException)
			{
			}
		}

		/// <summary>
		/// Turns the salary slider, in thousands per year, into an hourly SQL condition using 52
		/// weeks of 37.5 hours. For example, minValue 30 gives 30000 / 1950 = 15.38. A maxValue
		/// equal to maxRange means no upper limit: 99999 gives 51281.54 instead of 76.92.
		/// </summary>
		public static string Salary()
		{
			double minHourly = minValue * 1000d / 52d / 37.5;
			decimal minRounded = (decimal)Math.Round(minHourly, 2, MidpointRounding.AwayFromZero);
			double maxHourly = maxValue;
			if (maxHourly == maxRange)
				maxHourly = 99999d;
			maxHourly = maxHourly * 1000d / 52d / 37.5;
			decimal maxRounded = (decimal)Math.Round(maxHourly, 2, MidpointRounding.AwayFromZero);
			// The en-GB culture guarantees a '.' decimal separator inside the SQL text.
			CultureInfo british = CultureInfo.CreateSpecificCulture("en-GB");
			// Jobs with LocalMin 0 always pass. The trailing "and " requires the caller to append
			// another condition.
			return " ((job.LocalMax >= " + minRounded.ToString(british) + " and job.LocalMin <= " + maxRounded.ToString(british) + ") or job.LocalMin =0) and ";
		}

		/// <summary>
		/// POSTs a single form-encoded field and decodes the reply as UTF-8. Any exception returns
		/// null, which callers can tell apart from an empty reply.
		/// </summary>
		public static string uploadWeb(string strUrl, string strName, string strData, bool silent = false)
		{
			NameValueCollection values = new NameValueCollection();
			values.Add(strName, strData);
			WebClient webClient = new WebClient();
			Uri uri = new Uri(strUrl);
			byte[] response;
			try
			{
				response = webClient.UploadValues(uri, "POST", values);
			}
			catch (Exception)
			{
				return null;
			}
			return Encoding.UTF8.GetString(response);
		}

		public static string uploadWeb2(string strUrl, string[] strName, string[] strData, bool silent = false)
		{
			NameValueCollection values = new NameValueCollection();
			// Names and values are paired by index, so strData must be at least as long as
			// strName.
			for (int i = 0; i < strName.Length; i++)
				values.Add(strName[i], strData[i]);
			WebClient webClient = new WebClient();
			Uri uri = new Uri(strUrl);
			byte[] response;
			try
			{
				response = webClient.UploadValues(uri, "POST", values);
			}
			catch (Exception)
			{
				return null;
			}
			return Encoding.UTF8.GetString(response);
		}

		/// <summary>
		/// Plain GET; null means failure, while an empty string means the server sent an empty
		/// body.
		/// </summary>
		public static string GetWeb(string strUrl, Activity def = null, bool silent = false)
		{
			WebClient webClient = new WebClient();
			Uri uri = new Uri(strUrl);
			byte[] response;
			try
			{
				response = webClient.DownloadData(uri);
			}
			catch (Exception)
			{
				return null;
			}
			return Encoding.UTF8.GetString(response);
		}

		public static bool bActive = false;
		public static bool bNeg = true;
		public static ProgressDialog progress = null;
		/// <summary>
		/// Three slots are allocated, but the code here reads and writes only slot 0.
		/// </summary>
		public static List<Time>[] m_Hoursx = new List<Time>[3];
		public static bool bSend = false;
		public static bool advance = false;
		public static bool ballowed = false;
		public static int ExpenseRow = 0;
		public static datamap.ExpenseClaim ExpenseClaim = null;
		public static datamap.Receipt selected = null;
		public static bool bConfirm = false;
		public static string strExtra = string.Empty;
		/// <summary>
		/// Starts at -1 so the first BuildB call always loads a background.
		/// </summary>
		public static int nLastScreen = -1;
		private static string AvailableFileName = "availability";
		private static string ExpenseFileName = "expense";
		public static bool blowmem = false;
		public static string linkedinurl = string.Empty;
		public static LinkedINSharp.Model.OAuth.RequestToken requestToken = null;
		public static LinkedINSharp.LinkedINRestClient client = null;
		public static LinkedINSharp.Model.OAuth.AccessToken accessToken2 = null;
		public static string dropurl = string.Empty;
		/// <summary>
		/// Starts true so the first Regen call restores state.
		/// </summary>
		public static bool restart = true;
		public static string Twitter = string.Empty;
		public static string strLinked = string.Empty;
		public static bool bFromAvail = false;
		public static bool bFromcallme = false;
		public static int nBranch = 0;
		public static bool bPhone = false;
		public static CSList<datamap.JobCat> visibleCats = null;
		public static int CatID = 0;
		/// <summary>
		/// Agency id that nearly every branch in this class compares against.
		/// </summary>
		public static int nAgency = 3027;
		public static bool bSalary = true;
		public static int IndustryID = 0;
		public static int StoryID = 0;
		public static int ContactID = 0;
		public static int ExpenseCatID = 0;
		public static int JobID = 0;
		public static int ContactCatID = 0;
		public static int NewsCatID = 0;
		/// <summary>
		/// Number of attributes a job must match in GetBadge; -1 forces a reload from the agency
		/// row.
		/// </summary>
		public static int ats = 0;
		public static string current = string.Empty;
		public static bool bTableViews = true;
		public static long BookingID = -1L;
		public static bool bDiag = false;
		public static BadgeView bv = null;
		public static BadgeView nv = null;
		public static View ib = null;
		public static View nb = null;
		public static string strCitizen = string.Empty;
		public static string strCitvalue = string.Empty;
		public static datamap.cvresult myCV = null;
		public static int FileAdded = 0;
		public static bool bApplied = false;
		public static bool Success = false;
		public static string strMessage = string.Empty;
		/// <summary>
		/// Template selector for JobLayout.
		/// </summary>
		public static int nLayout = 2;
		public static int BadgeMargin = 5;
		/// <summary>
		/// 0 means no industry screen. Values 1 to 10 index strIndustry and tints through screen -
		/// 1.
		/// </summary>
		public static int screen = 0;
		public static bool bSocial = false;
		public static bool bLinkedReg = false;
		public static string strIP = "http://203.0.113.10/";
		public static string strAPI = "http://sqlite.jobsapp.example/API.aspx?API=IAGENCY&Agency=";
		public static string strProduction = "http://production.jobsapp.example/api4.aspx?Agency=";
		public static string strProdAPI = "http://production.jobsapp.example/api5.aspx?Agency=";
		public static string strProdUrl = "http://production.jobsapp.example/";
		public static string strApp = "http://www.jobsapp.example/app.aspx?refNumber=";
		public static string strCallBack = "http://www.jobsapp.example";
		public static string strDrop = "http://generate.jobsapp.example/file.aspx";
		public static string strRoot = "http://sqlite.jobsapp.example/";
		public static string strAvailBasic = "http://sqlite.jobsapp-uk.example/availbasic.aspx";
		/// <summary>
		/// strIndustry and tints are parallel arrays indexed by screen - 1.
		/// </summary>
		public static string[] strIndustry = new string[] { "Oil & Gas", "Drilling", "Renewables", "Power", "Smart", "Nuclear", "Mining", "Finance", "Marine", "Talent" };
		public static string[] tints = new string[] { "#f89728", "#8D182A", "#6cb33f", "#ef4135", "#ffc425", "#0096d6", "#B34238", "#782C84", "#4B5AE0", "#4B5AE0" };
		public static Color TintColor = Color.ParseColor("#003a65");
		public static Color WindowColorA = Color.ParseColor("#7d103b5c");
		public static Color MenuColor = Color.White;
		public static Color WindowColor = Color.White;
		public static Color TextColor = Color.Black;
		public static Color HeadlineColor = TintColor;
		public static Color ButtonColor = TintColor;
		public static Color TitleColor = TextColor;
		public static bool callus = false;
		public static bool bCallme = true;
		public static bool bEmail = false;
		public static bool bTweet = true;
		public static bool bSimilar = false;
		public static bool bRefer = true;
		public static bool bForceApply = false;
		public static string Category = string.Empty;
		public static bool bImages = true;
		public static bool bWebImages = false;
		public static bool V1 = false;
		public static bool bTemp = false;
		public static bool bTypes = true;
		public static bool bSlider = true;
		public static bool bAvailable = true;
		public static bool bExtra = false;
		public static bool bExtra2 = false;
		public static bool bNick = false;
		public static bool bCitz = false;
		public static bool bNews = true;
		public static string dropboxAppKey = string.Empty;
		public static datamap.Job currentJob = null;
		public static bool bJob = false;
		public static datamap.NewStory Item = null;
		public static datamap.JobCat currentCat = null;
		public static int currentCatID = 0;
		public static bool signedin = false;
		public static bool bFromAvailable = false;
		public static string host = "sqlite";
		public static BitmapDrawable background = null;
		public static BitmapDrawable background2 = null;
		public static bool bSwitch = false;
		public static string strPassword = string.Empty;
		public static string DeviceId = string.Empty;
		public static string Token = string.Empty;
		public static string strPhoneNo = string.Empty;
		public static string strGUID = string.Empty;
		public static string strJobRef = string.Empty;
		public static bool cancancel = false;
		public static bool cancelled = false;
		public static string AppID = string.Empty;
		/// <summary>
		/// True while the job badge count is stale; only a completed GetBadge clears it.
		/// </summary>
		public static bool Bad = true;
		public static datamap.statusresult status = null;
		public static int nBadge = 0;
		public static int newBadge = 0;
		public static Bitmap[] images = new Bitmap[20];
		public static int jobsettings = 7;
		/// <summary>
		/// Salary slider values in thousands per year. A maxValue equal to maxRange means no upper
		/// limit in Salary().
		/// </summary>
		public static double minValue = 0d;
		public static double maxValue = 150d;
		public static double maxRange = 150d;
		public static BitmapFactory.Options options = null;
	}
}
