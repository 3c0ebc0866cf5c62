/*
 * Checks the agency 3065 PAYE calculator in two ways. Through a phone, Enter on the rate and the
 * settings page recompute three groups, and the mail button sends the breakdown. Directly,
 * PayrollEngine and Payroll work out tax, NI and the umbrella payslip, with the figures traced in
 * the comments. Engine builds a fresh engine with statutory values for each case, so no state
 * passes between cases.
 */
using belreria.payroll;
using Xunit;

namespace tests
{
	/// <summary>The PAYE calculator of agency 3065 and its settings, and the tax and NI rules its figures rest on.</summary>
	[Collection("app")]
	public class PayeTests
	{
		static Phone Calculator()
		{
			Phone phone = Phone.Home("integer/nAgency=3065");
			// imageButton1 on the home screen opens the calculator.
			phone.Run("click imageButton1");
			return phone;
		}

		[Fact]
		public void EnterWorksOutTheGroupsAndTheUmbrellaBreakdown()
		{
			using (Phone phone = Calculator())
			{
				Assert.Contains("[0] Umbrella Co | £730.00\n  [1] Sole Trader | £730.00\n  [2] CIS | £584.00\n", phone.Run("type ratettedit 20", "key ratettedit enter"));
				string screen = phone.Run("group expandableListView1 0");
				// The Umbrella net is taxable pay plus expenses: 265.20 + 464.80 = 730.00, with no
				// NI or tax on it.
				foreach (string row in new[] { "Taxable Pay | £265.20", "Net Pay | £265.20", "Expenses | £464.80", "Holiday Pay | £28.58", "Employee NI | £0.00", "PAYE Tax | £0.00", "Net Pay | £730.00" })
					Assert.Contains(row, screen);
			}
		}

		[Fact]
		public void SettingsRecomputeTheFiguresAndAreKept()
		{
			string folder;
			using (Phone phone = Calculator())
			{
				folder = phone.Folder;
				string screen = phone.Run("click calcbtn", "element Monthly Calculation off", "element Hours per week 40", "element Tax Code 1060", "click Done1", "group expandableListView1 0");
				Assert.Contains("screen: belreria.payecalculator \"Weekly\"", screen);
				foreach (string row in new[] { "[0] Umbrella Co | £510.89", "Taxable Pay | £282.89", "Employee NI | £15.59", "Employer NI | £17.92", "PAYE Tax | £15.60", "[1] Sole Trader | £560.00" })
					Assert.Contains(row, screen);
			}
			// A second phone on the same folder shows the settings were stored, not just held in
			// memory.
			using (var phone = new Phone(folder, "integer/nAgency=3065"))
				Assert.Contains("[0] Umbrella Co | £510.89", phone.Run("wait 5600", "click imageButton1"));
		}

		[Fact]
		public void TheBreakdownIsSentByMail()
		{
			using (Phone phone = Calculator())
			{
				string screen = phone.Run("click button1");
				Assert.Contains("intent out: android.intent.action.CHOOSER android.intent.extra.INTENT=[android.intent.action.SEND type=text/html", screen);
				// 14.50 is the rate the calculator starts with, and £523.75 is its Umbrella net,
				// the same pair a rate of abc falls back to.
				foreach (string line in new[] { "SUBJECT=Advance Calculator", "Hourly Rate 14.50", "Umbrella Co   £523.75", "Expenses £258.55", "Net payment £419.00" })
					Assert.Contains(line, screen);
			}
		}

		[Fact]
		public void ARateThatIsNotANumberFallsBackTo1450()
		{
			using (Phone phone = Calculator())
			{
				// A rate that does not parse is replaced by 14.50, and the figures are recomputed
				// from it.
				string screen = phone.Run("type ratettedit 20", "key ratettedit enter", "type ratettedit abc", "key ratettedit enter");
				Assert.Contains("EditText ratettedit \"14.50\"", screen);
				Assert.Contains("[0] Umbrella Co | £523.75", screen);
			}
		}

		static PayrollEngine Engine()
		{
			var engine = new PayrollEngine { StatutoryValue = new StatutoryValues() };
			engine.Initialize(1, 1);
			return engine;
		}

		// Free pay of code 944: 85.56 (444) + 96.16 a week, 370.75 + 416.67 a month; basic band 612.81 a week, 2655.50 a month.
		[Theory]
		[InlineData(TPayrollPeriod.ppWeekly, "L", 944, 181.71, 0)]
		[InlineData(TPayrollPeriod.ppWeekly, "L", 944, 281.72, 20.00)]
		[InlineData(TPayrollPeriod.ppWeekly, "L", 944, 1000, 204.64)]
		[InlineData(TPayrollPeriod.ppWeekly, "L", 944, 6000, 2351.31)]
		[InlineData(TPayrollPeriod.ppMonthly, "L", 944, 1787.42, 200.00)]
		[InlineData(TPayrollPeriod.ppMonthly, "L", 944, 5000, 1153.70)]
		[InlineData(TPayrollPeriod.ppWeekly, "K", 500, 200, 59.20)]
		[InlineData(TPayrollPeriod.ppWeekly, "BR", 944, 281.72, 56.20)]
		[InlineData(TPayrollPeriod.ppMonthly, "D0", 944, 281.72, 112.40)]
		[InlineData(TPayrollPeriod.ppMonthly, "NT", 944, 6000, 0)]
		public void TaxFollowsTheBandsAndTheCode(TPayrollPeriod cycle, string letter, int code, double pay, double tax)
		{
			PayrollEngine engine = Engine();
			// L944 weekly on 281.72: less 85.56 + 96.16 = 181.72 leaves 100 × 20% = 20.00. BR and
			// D0 take pay in whole pounds: 281 × 20% = 56.20 and 281 × 40% = 112.40. K500 adds
			// 96.16, so 296.16 gives 296 × 20% = 59.20.
			Assert.True(engine.CalcTax(true, cycle, letter, code, (decimal)pay, 0, 0, 0));
			Assert.Equal((decimal)tax, engine.Tax);
		}

		[Fact]
		public void KCodeTaxIsCappedAndTheRestCarried()
		{
			PayrollEngine engine = Engine();
			engine.CalcTax(true, TPayrollPeriod.ppWeekly, "K", 1000, 100, 0, 0, 0);
			// Uncapped, K1000 adds 2 × 96.16 to the 100 of pay: 292 × 20% = 58.40. Of that, 45.00
			// is charged and the 13.40 left is carried in TaxNPRegulatory.
			Assert.Equal(45.00m, engine.Tax);
			Assert.Equal(13.40m, engine.TaxNPRegulatory);
			// An amount carried in is added on the cumulative basis only.
			engine.CalcTax(false, TPayrollPeriod.ppWeekly, "K", 500, 200, 0, 0, 10);
			// With the first argument false, the 10 carried in is added: 59.20 + 10 = 69.20.
			Assert.Equal(69.20m, engine.Tax);
			engine.CalcTax(true, TPayrollPeriod.ppWeekly, "K", 500, 200, 0, 0, 10);
			// With true it is not added, and the tax is the plain K500 figure.
			Assert.Equal(59.20m, engine.Tax);
		}

		// Weekly LEL 111, ET = ST 153, UAP 770, UEL 805; monthly ET 663, UAP 3337, UEL 3489.
		[Theory]
		[InlineData("A", TPayrollPeriod.ppWeekly, 153, 0, 0, 0)]
		[InlineData("A", TPayrollPeriod.ppWeekly, 154, 0.12, 0.138, 13.8)]
		[InlineData("A", TPayrollPeriod.ppWeekly, 1000, 82.14, 116.886, 13.8)]
		[InlineData("B", TPayrollPeriod.ppWeekly, 1000, 42.042, 116.886, 13.8)]
		[InlineData("C", TPayrollPeriod.ppWeekly, 1000, 0, 116.886, 13.8)]
		[InlineData("J", TPayrollPeriod.ppWeekly, 1000, 16.94, 116.886, 13.8)]
		[InlineData("A", TPayrollPeriod.ppMonthly, 4000, 349.34, 460.506, 13.8)]
		public void NationalInsuranceFollowsTheLetterAndThresholds(string letter, TPayrollPeriod cycle, int pay, double employee, double employer, double rate)
		{
			PayrollEngine engine = Engine();
			// CalcNI returns the employer's 13.8 rate. For A weekly on 1000, the employee pays
			// (805 − 153) × 12% = 78.24 plus (1000 − 805) × 2% = 3.90, giving 82.14, and the
			// employer pays 847 × 13.8% = 116.886. B uses 5.85% in place of 12%, J uses 2%, and C
			// pays nothing.
			Assert.Equal((decimal)rate, engine.CalcNI(letter, cycle, pay));
			Assert.Equal((decimal)employee, engine.EmployeeNI);
			Assert.Equal((decimal)employer, engine.EmployerNI);
		}

		// Weekly: 580 less margin 20 is 560 = 252.40 minimum wage + 30.49 holiday + 17.92 Er NI + 100 expenses + a bonus of 159.19 / 1.138.
		// Monthly, no NI on the base: the taxable pay x is cut to the penny step below x + 13.8% of (x - 663) = 1105.
		[Theory]
		[InlineData(TPayrollPeriod.ppWeekly, 40, 14.50, 100, 422.78, 37.23, 32.37, 48.20, 442.20)]
		[InlineData(TPayrollPeriod.ppMonthly, 37.5, 30, 0, 1051.395, 53.60, 46.61, 52.60, 952.19)]
		public void TheUmbrellaPayslipSplitsTheInvoice(TPayrollPeriod cycle, double hours, double rate, int expenses, double taxable, double employer, double employee, double paye, double bank)
		{
			var payroll = new Payroll();
			payroll.CalcPayslip(new Parameters { m_pCycle = cycle, m_dHours = (decimal)hours, m_dRate = (decimal)rate, m_dRateU = (decimal)rate, m_dMargin = 20, m_dExpenses = expenses, m_dTaxCode = 944 });
			PaySlip slip = payroll.m_UmbrellaPayslip;
			// Expected and actual figures are compared as two arrays in the same order, so a
			// failure shows every field at once.
			Assert.Equal(new[] { (decimal)taxable, expenses, (decimal)employer, (decimal)employee, (decimal)paye, (decimal)bank },
				new[] { slip.GrossTaxablePay, slip.AllowableExpenses, slip.EmployerNI, slip.EmployeeNI, slip.PAYETax, slip.FundsToBank });
		}
	}
}
