/*
 * Two Android screens: a pay calculator that reads stored settings and an hourly rate, runs a
 * payroll calculation and shows the results as expandable groups, and a shift calendar. In the
 * calculator, Calc fills dictGroup with group headers mapped to their detail lines. The list
 * adapter is rebuilt from that dictionary after each recalculation, which runs on create, on an OK
 * result from the settings screen, and on Enter in the rate field. Each text line is a label and a
 * value split at the first comma, with a leading "*" or "_" marking a style that the email summary
 * uses. The email button turns the same dictionary into HTML and hands it to a send chooser.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using datamap;
using Vici.CoolStorage;

namespace belreria
{
	[Activity (Label = "Paye Calulator")]			
	public class payecalculator : ActivityA
	{
		/// <summary>
		/// Replaced with a new adapter over dictGroup after each recalculation.
		/// </summary>
		ExpendListAdapter listAdapter;
		/// <summary>
		/// Maps group header text to its detail lines. Calc fills it with Add, so it must be
		/// cleared before Calc runs again, or a repeated header throws.
		/// </summary>
		Dictionary<string, List<string>> dictGroup = new Dictionary<string, List<string>>();
		List<string> lstKeys = new List<string>();
		/// <summary>
		/// Holds the last group header view clicked, together with nPos. A click on another group
		/// uses them to collapse the group that was opened before.
		/// </summary>
		View clicked;
		int nPos;
		ViewGroup view;

		public payecalculator()
		{
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Passes the selected item and the constant 3 to the shared menu handler, then closes
			// this screen whatever the item was.
			Vacancies.DoMenu(this,item.ItemId,3);
			Finish();
			return true;
		}

		/// <summary>
		/// Reads the rate field and stored settings into a Parameters object and runs CalcPayslip.
		/// It then appends an umbrella payslip group to dictGroup, plus sole trader and CIS groups
		/// when Vacancies.advance is set.
		/// </summary>
		void Calc()
		{
			bool bAdvance = true;
			decimal rate = 0M;
			EditText rateedit = FindViewById<EditText>(Resource.Id.ratettedit);

			// Vacancies.advance is reset on every call and set only for agency 3065. It gates the
			// sole trader and CIS groups and the PAYE skip in the email.
			Vacancies.advance = false;
			if (Vacancies.nAgency == 3065) // adv
			   Vacancies.advance = true;
			try
			{
				// Any parse failure, including an empty field, falls back to 14.50. That value is
				// written back to the field, so the screen shows the rate actually used.
				rate = Convert.ToDecimal(rateedit.Text);
			}
			catch (Exception e)
			{
				rateedit.SetText("14.50", TextView.BufferType.Normal);
				rate = 14.50M;
			}
			belreria.payroll.Payroll _Payroll = new belreria.payroll.Payroll();
			belreria.payroll.Parameters _Parameters= new belreria.payroll.Parameters();

			decimal NatMinWageRate=_Payroll.sv.NatMinWage;
			int age = NSUserDefaults.StandardUserDefaults.IntForKey("Age");
			// Stored age band 0 to 3 picks the age passed to the payroll engine and the matching
			// minimum wage figure. Any other value leaves m_dAge unset here and keeps the national
			// figure.
			switch(age)
			{
			case 0:
				_Parameters.m_dAge = 21;
				break;
			case 1:
				_Parameters.m_dAge = 18;
				NatMinWageRate=_Payroll.sv.NatMin20;
				break;
			case 2:
				_Parameters.m_dAge = 16;
				NatMinWageRate=_Payroll.sv.NatMin18;
				break;
			case 3:
				_Parameters.m_dAge = 0;
				NatMinWageRate=_Payroll.sv.NatMinAp;
				break;
			}
			_Parameters.m_dRate = rate;
			_Parameters.m_dRateU = _Parameters.m_dRate;
			// Convert.ToDecimal parses with the current culture. A null setting string gives 0,
			// while non-numeric text throws and is not caught in this method.
			_Parameters.m_dTaxCode = Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode"));
			_Parameters.m_strTaxLetter = NSUserDefaults.StandardUserDefaults.StringForKey("TL");
			_Parameters.m_strNiLetter = NSUserDefaults.StandardUserDefaults.StringForKey("NIL");
			_Parameters.m_bWeekOne = true;
			decimal CisTaxRate;
			// A CIS setting of 1 selects a 30% deduction; any other value selects 20%.
			if (NSUserDefaults.StandardUserDefaults.IntForKey("CIS") != 1)
				CisTaxRate = 0.2M;
			else
				CisTaxRate = 0.3M;
			// The pay period setting also sets the screen title, so the heading names the cycle
			// the figures were calculated for.
			if (NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1) {
				Title = "Monthly";
				Caption = Title;
				SetTitle ();
				_Parameters.m_pCycle = belreria.payroll.TPayrollPeriod.ppMonthly;
			}
			else {
				Title = "Weekly";
				Caption = Title;
				SetTitle ();
				_Parameters.m_pCycle = belreria.payroll.TPayrollPeriod.ppWeekly;
			}
			_Parameters.m_dHours = Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Hours"));
			if (!bAdvance) {
				_Parameters.m_dHours = 37.5M;
				if (_Parameters.m_pCycle == belreria.payroll.TPayrollPeriod.ppMonthly)
				{
					_Parameters.m_dHours  = 150;
				}
			}
			_Parameters.m_dExpenses = Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Expense"));
			_Parameters.m_dMargin = Convert.ToDecimal(NSUserDefaults.StandardUserDefaults.StringForKey("Margin"));

			// Must run after the Parameters fields are set; the umbrella payslip values read below
			// come from this call.
			_Payroll.CalcPayslip(_Parameters);

			if (bAdvance) {
				// A negative Bonus gives a placeholder group with a zero header total and two
				// labels without values, instead of the full breakdown.
				if (_Payroll.m_UmbrellaPayslip.Bonus >= 0) {
					List<string> list1 = new List<string> ();
					// The en-GB culture makes {0:C} render pounds with two decimals whatever the
					// device locale.
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "Taxable Pay,{0:C}", _Payroll.m_UmbrellaPayslip.GrossTaxablePay ) ); // 0
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "Net Pay,{0:C}",_Payroll.m_UmbrellaPayslip.NetPay)); // 1
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "Expenses,{0:C}",_Payroll.m_UmbrellaPayslip.AllowableExpenses)); // 2
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "_Holiday Pay,{0:C}",_Payroll.m_UmbrellaPayslip.HolidayPay)); // 3
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Deductions:")); // 4
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "Employee NI,{0:C}",_Payroll.m_UmbrellaPayslip.EmployeeNI)); // 5
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "Employer NI,{0:C}",_Payroll.m_UmbrellaPayslip.EmployerNI)); // 6
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "_PAYE Tax,{0:C}", _Payroll.m_UmbrellaPayslip.PAYETax)); // 7
					// The deductions total sums PAYE, employee NI and employer NI. The closing Net
					// Pay line and the group header use FundsToBank, not the NetPay figure listed
					// second.
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Deductions total:,{0:C}",_Payroll.m_UmbrellaPayslip.PAYETax + _Payroll.m_UmbrellaPayslip.EmployeeNI + _Payroll.m_UmbrellaPayslip.EmployerNI)); // 8
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Net Pay,{0:C}",_Payroll.m_UmbrellaPayslip.FundsToBank)); // 9
					dictGroup.Add (string.Format ( new CultureInfo ( "en-GB" ), "Umbrella Co,{0:C}", _Payroll.m_UmbrellaPayslip.FundsToBank), list1);
				}
				else {
					List<string> list1 = new List<string> ();
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Deductions total:")); // 8
					list1.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Net Pay")); // 9
					dictGroup.Add (string.Format ( new CultureInfo ( "en-GB" ), "Umbrella Co,{0:C}", 0M), list1);
				}
			}
			if (Vacancies.advance) {
				List<string> list2 = new List<string> ();
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Hours,{0:N}",_Parameters.m_dHours)); // 0
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Rate,{0:C}",_Parameters.m_dRate)); // 1
				// Worked example: 40 hours at 14.50 gives 580.00 advance income. A margin of 20
				// leaves 560.00 as both gross income and net payment, and that net figure also
				// heads the group.
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "_Advance income,{0:C}",_Parameters.m_dHours * _Parameters.m_dRate)); // 2
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Deductions:")); // 3
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Advance margin,{0:C}",_Parameters.m_dMargin)); // 4
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "_Gross income,{0:C}",(_Parameters.m_dHours * _Parameters.m_dRate)  - _Parameters.m_dMargin )); // 5
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Net payment,{0:C}",(_Parameters.m_dHours * _Parameters.m_dRate) - _Parameters.m_dMargin )); // 6
				dictGroup.Add (string.Format ( new CultureInfo ( "en-GB" ), "Sole Trader,{0:C}",(_Parameters.m_dHours * _Parameters.m_dRate) - _Parameters.m_dMargin ), list2);
			}
			if (Vacancies.advance) {
				List<string> list2 = new List<string> ();
				// P0 formats the rate as a whole percentage in the current culture, so 0.2 shows
				// as 20 percent.
				string strCis = String.Format ("{0:P0}", CisTaxRate);
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Hours,{0:N}",_Parameters.m_dHours)); // 0
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Rate,{0:C}",_Parameters.m_dRate)); // 1
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "_Advance income,{0:C}",_Parameters.m_dHours * _Parameters.m_dRate)); // 2
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Deductions:")); // 3
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "Advance margin,{0:C}",_Parameters.m_dMargin)); // 4
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "_Gross income,{0:C}",(_Parameters.m_dHours * _Parameters.m_dRate)  - _Parameters.m_dMargin )); // 5
				// Continuing the example, 560.00 gross at the 20% rate gives 112.00 CIS tax and
				// 448.00 net, with net computed as gross times (1 - rate), so tax and net add back
				// to gross.
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "*CIS tax " + strCis + ",{0:C}",((_Parameters.m_dHours * _Parameters.m_dRate) - _Parameters.m_dMargin) * CisTaxRate )); // 6
				list2.Add (string.Format ( new CultureInfo ( "en-GB" ), "*Net payment,{0:C}",((_Parameters.m_dHours * _Parameters.m_dRate)-  _Parameters.m_dMargin) * (1-CisTaxRate) )); // 7
				dictGroup.Add (string.Format ( new CultureInfo ( "en-GB" ), "CIS,{0:C}",((_Parameters.m_dHours * _Parameters.m_dRate) - _Parameters.m_dMargin) * (1-CisTaxRate) ), list2);
			}
		}
		/// <summary>
		/// The calc button starts the settings screen with request code 0. An OK result triggers a
		/// fresh calculation; the request code is not checked.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (resultCode == Result.Ok)
			{
				// Clearing first is required because Calc uses Dictionary.Add and would throw on
				// headers left from the previous run.
				dictGroup.Clear();
				Calc();
				ExpandableListView ctlExListBox = FindViewById<ExpandableListView>(Resource.Id.expandableListView1);
				listAdapter = new ExpendListAdapter(this, dictGroup);
				ctlExListBox.SetAdapter(listAdapter);
				listAdapter.NotifyDataSetChanged();
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Honeycomb)
			{
				RequestWindowFeature(WindowFeatures.NoTitle); // Must be called before setting content
			}
			SetContentView (Resource.Layout.paye);
			Caption = "Monthly";
			base.OnCreate (bundle);
			// The decor view root is used below to find the calc button.
			view = (ViewGroup) Window.PeekDecorView ();
			Agency ag = Agency.ReadSafe(Vacancies.nAgency);
			View line = FindViewById<View>(Resource.Id.line);
			line.SetBackgroundColor (Vacancies.TintColor);
			Button calcbutn = (Button)view.FindViewById (Resource.Id.calcbtn);
			calcbutn.SetTextSize (Android.Util.ComplexUnitType.Pt,6);
			helper.ButtonColor (calcbutn);
			calcbutn.Visibility = ViewStates.Visible;
			// Opens the settings screen for a result so that OnActivityResult can recalculate when
			// it returns OK.
			calcbutn.Click += ( object sender, EventArgs e ) => {
				Intent intent = new Intent ( this, typeof ( payesettings ) );
				StartActivityForResult ( intent, 0 );
			};
			EditText rateedit = FindViewById<EditText>(Resource.Id.ratettedit);

			ImageButton emailbutn = FindViewById<ImageButton>(Resource.Id.button1);
			// Builds an HTML summary of the stored settings, followed by the groups in dictGroup
			// and their lines, then offers it to apps that handle ActionSend.
			emailbutn.Click += delegate
			{
				rateedit = FindViewById<EditText>(Resource.Id.ratettedit);
				StringBuilder html = new StringBuilder();
				string strAgency = "Advance";
				if (Vacancies.nAgency == 3078)
					strAgency = "Harbourline";
				html.Append("<html><body>Thank you for using the  " + strAgency + @" Calculator, below are the calculation breakdowns.<br/><br/>");
				html.Append("<b>Your Settings</b><br/><br/>");
				int age = NSUserDefaults.StandardUserDefaults.IntForKey("Age");
				switch(age)
				{
				case 0:
					html.Append("Age Adult<br/>");
					break;
				case 1:
					html.Append("Age 18-20<br/>");
					break;
				case 2:
					html.Append("Age 16-17<br/>");
					break;
				case 3:
					html.Append("Age Apprentice<br/>");
					break;
				}
				if (NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1)
					html.Append("Monthly Yes<br/>");
				else
					html.Append("Weekly Yes<br/>");
				html.Append("Hourly Rate " + rateedit.Text + "<br/>");
				html.Append("Tax Code " + NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode") + "<br/>");
				html.Append("Tax letter " + NSUserDefaults.StandardUserDefaults.StringForKey("TL") + "<br/>");
				html.Append("NI letter " + NSUserDefaults.StandardUserDefaults.StringForKey("NIL") + "<br/>");
				html.Append("Hours " + NSUserDefaults.StandardUserDefaults.StringForKey("Hours") + "<br/>");
				// Agency 3078 omits the expense and margin lines. Agency 3065 labels the margin
				// setting Margin, and other agencies label it Charge.
				if (Vacancies.nAgency != 3078)
					html.Append("Expense amount " + NSUserDefaults.StandardUserDefaults.StringForKey("Expense") + "<br/>");
				if (Vacancies.nAgency != 3078)
				{
					if (Vacancies.nAgency == 3065)
						html.Append("Margin " + NSUserDefaults.StandardUserDefaults.StringForKey("Margin") + "<br/>");
					else
						html.Append("Charge " + NSUserDefaults.StandardUserDefaults.StringForKey("Margin") + "<br/>");
				}
				html.Append("<br/>");
				string Display;
				int StyleType;
				foreach( KeyValuePair<string, List<string>> pair in dictGroup)
				{
					Display = String.Empty;
					StyleType = 0;
					string strPosition = pair.Key;
					// A leading * or _ is stripped and recorded as style 1 or 2. The text up to
					// the first comma is the label and the rest is the value, so "Net Pay,£10.00"
					// splits into "Net Pay" and "£10.00".
					if (strPosition.Substring(0,1) == "*")
					{
						StyleType = 1;
						strPosition=strPosition.Substring(1);
					}
					else if (strPosition.Substring(0,1) == "_")
					{
						StyleType = 2;
						strPosition=strPosition.Substring(1);
					}
					int nPos = strPosition.IndexOf(",");
					string value = String.Empty;
					if (nPos == -1)
					{
						Display = strPosition;
					}
					else
					{
						Display = strPosition.Substring(0,nPos);
						value=strPosition.Substring(nPos+1);
					}
					// In advance mode, a group whose label is exactly PAYE is left out of the
					// email, both its header and its lines.
					if (Vacancies.advance && Display == "PAYE")
						continue;
					html.Append("<b>"+ Display + "</b>"  + "   " + "<b>" + value +  "</b><br/>" );
					foreach( string list in pair.Value)
					{
						strPosition = list;
						if (strPosition.Substring(0,1) == "*")
						{
							StyleType = 1;
							strPosition=strPosition.Substring(1);
						}
						else if (strPosition.Substring(0,1) == "_")
						{
							StyleType = 2;
							strPosition=strPosition.Substring(1);
						}
						nPos = strPosition.IndexOf(",");
						value = String.Empty;
						if (nPos == -1)
						{
							Display = strPosition;
						}
						else
						{
							Display = strPosition.Substring(0,nPos);
							value=strPosition.Substring(nPos+1);
						}
						// Style 1 lines get a leading space. Style 2 lines get an italic label,
						// with the value appended only when there is one.
						switch ( StyleType )
						{
						case 0:
							html.Append( string.Empty + Display + " " + value + "<br/>");
							break;
						case 1:
							html.Append( " " + Display + " " + value + "<br/>");
							break;
						case 2:
							if (!string.IsNullOrEmpty(value))
								html.Append( "<i>" + Display + "</i> " + value + "<br/>" );
							else
								html.Append( "<i>" + Display + "</i><br/>" );
							break;
						}
					}
					html.Append("<br/><br/>");
				}
				html.Append("<br/><br/>Disclaimer: Please note that calculations provided are an estimate and are applicable too the financial year 6th April to 5th April 2014" + "</body></html>" );
				Intent emailIntent = new Intent (Android.Content.Intent.ActionSend);
				emailIntent.SetType ("text/html");
				emailIntent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { string.Empty });
				emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, "Advance Calculator");
				// Html.FromHtml converts the markup to styled text, so the body carries the bold
				// and italic formatting rather than raw tags.
				emailIntent.PutExtra (Android.Content.Intent.ExtraText, Html.FromHtml(html.ToString()));

				try
				{
					// The chooser lets the user pick the mail app. If no app handles the intent,
					// the exception becomes a short toast.
					StartActivity(Intent.CreateChooser(emailIntent, "Send mail..."));
				}
				catch( Android.Content.ActivityNotFoundException ex)
				{
					Toast.MakeText(this, 
						"There are no email clients installed.",
						ToastLength.Short).Show();
				}
			};
			// The first calculation runs on an empty dictGroup, so no clearing is needed before
			// it.
			Calc();
			ExpandableListView expList = (ExpandableListView)FindViewById(Resource.Id.expandableListView1);
			listAdapter = new ExpendListAdapter(this, dictGroup);
			expList.SetAdapter(listAdapter);
			expList.DividerHeight = 0;
			expList.ChoiceMode = ChoiceMode.Single;
			// The first click records its group. A click on a different header collapses the
			// recorded group if it is open and expands the new one, while a repeat click on the
			// same header toggles it. Setting Handled stops the list's own click handling from
			// toggling the group a second time.
			expList.GroupClick += delegate(object sender, Android.Widget.ExpandableListView.GroupClickEventArgs e)
			{
				if (clicked == null)
				{
					clicked = e.ClickedView;
					nPos = e.GroupPosition;
				}
				if (clicked != e.ClickedView)
				{
					if (expList.IsGroupExpanded(nPos))
						expList.CollapseGroup(nPos);
					nPos  = e.GroupPosition;
					clicked = e.ClickedView;
					expList.ExpandGroup(nPos);
				}
				else
				{
					if (expList.IsGroupExpanded(nPos))
						expList.CollapseGroup(nPos);
					else
						expList.ExpandGroup(nPos);
				}
				e.Handled=true;
			};

			// Only Enter on key-down recalculates, hides the soft keyboard and binds a new
			// adapter. Other keys stay unhandled, so they still reach the text field.
			rateedit.KeyPress += delegate(object sender, View.KeyEventArgs e)
			{
				e.Handled = false;
				if (e.Event.Action == Android.Views.KeyEventActions.Down &&  e.KeyCode == Android.Views.Keycode.Enter)
				{
					dictGroup.Clear();
					Calc();
					Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
					imm.HideSoftInputFromWindow(rateedit.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
					listAdapter = new ExpendListAdapter(this, dictGroup);
					expList.SetAdapter(listAdapter);
					e.Handled=true;
				}
			};
		}
	}

	/// <summary>
	/// Shows a month calendar set to today, with a button that opens the shift view.
	/// </summary>
	[Activity(Label = "")]
	public class ShiftCalendar : ActivityA
	{
		protected Dialog currentDialog;

		private string dialogMessage;
		protected const int MESSAGE_DIALOG = 2;
		ViewGroup view;

		public ShiftCalendar()
		{
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.ShiftCalendar);
			Caption = "Shift Calendar";
			base.OnCreate (bundle);
			view = (ViewGroup) Window.PeekDecorView ();
			Button rshifts = (Button)view.FindViewById (Resource.Id.button1);
			rshifts.SetTextSize (Android.Util.ComplexUnitType.Pt, 6);
			helper.ButtonColor (rshifts);
			rshifts.Visibility = ViewStates.Visible;
			rshifts.Click += ( object sender, EventArgs e ) => {
				Intent intent = new Intent ( this, typeof ( ShiftView) );
				// NewTask with SingleTop starts ShiftView without stacking a second copy when one
				// is already on top.
				intent.SetFlags ( ActivityFlags.NewTask | ActivityFlags.SingleTop );
				StartActivity(intent);
			};
			// The background comes from the shared image when images are enabled, otherwise from
			// the shared window colour.
			if (Vacancies.bImages)
				view.SetBackgroundDrawable (Vacancies.background);
			else
				view.SetBackgroundColor (Vacancies.WindowColor);
			View line = FindViewById<View>(Resource.Id.line);
			line.SetBackgroundColor (Vacancies.TintColor);

			var calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendar_month_view);
			calendarView.SetDate(DateTime.Now, true);
			calendarView.OnDateSelect = (date) =>
			{
			};
			calendarView.OnMonthChanged = (date) =>
			{
				Console.WriteLine("Month changed! New date: {0}", date.ToShortDateString());
			};
			// Dates up to and including today are available. Comparing the Date parts ignores the
			// time of day, so any time today counts.
			calendarView.IsDateAvailable = (date) =>
			{
				if (date.Date <= DateTime.Now.Date)
					return true;
				else
					return false;
			};
			// No date is flagged as an expense, every date is marked, and selecting a date does
			// nothing.
			calendarView.IsDateExpense = (date) =>
			{
				return false;

			};
			calendarView.IsDateMarked = (date) =>
			{
				return true;
			};
		}
	}
}
