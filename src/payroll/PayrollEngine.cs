/*
 * Works out per-period income tax and NI contributions from rates and thresholds held in a
 * StatutoryValues object. A caller sets StatutoryValue and calls Initialize with the current week
 * and month number. It then calls CalcTax and reads Tax, Refund and TaxNPRegulatory, or calls
 * CalcNI and reads EmployeeNI and EmployerNI. CalcTax turns the tax code's number into a
 * per-period allowance, tests cumulative pay less that allowance against prorated band limits, and
 * subtracts tax already due. CalcNI splits one period's pay into slices bounded by annual limits
 * divided by the number of periods in a year.
 */
using System;

namespace belreria.payroll 
{
	public class PayrollEngine 
	{
		/// <summary>
		/// Whole 500-point bands in the tax code and the points left over, both written by CalcTax.
		/// </summary>
		private decimal m_decQuotient;
		private decimal m_decRemainder;
		private decimal m_decCode;
		private decimal m_decThisPay;
		private decimal m_decTaxDueTodate;
		private decimal m_decPayTodate;
		/// <summary>
		/// Allowance per 500-point band for one week and for one month, set by Initialize. CalcTax
		/// multiplies them by the band count.
		/// </summary>
		private decimal m_decWeekly;
		private decimal m_decMonthly;
		/// <summary>
		/// Allowance for the whole code for one week or one month, rounded to 4 places. CalcTax
		/// multiplies it by the period number to get the cumulative allowance.
		/// </summary>
		private decimal m_decWeek1;
		private decimal m_decMonth1;
		/// <summary>
		/// Period numbers from Initialize. CalcTax works on local copies, so the Week1/Month1
		/// handling and cycle rounding leave these unchanged between calls.
		/// </summary>
		private decimal m_decWeekNo; 
		private decimal m_decMonthNo; 
		private decimal m_decRefund;
		private decimal m_decTax;
		/// <summary>
		/// Amount carried between periods for letter K. It is passed in to CalcTax and read back
		/// through TaxNPRegulatory after the call.
		/// </summary>
		private decimal m_decTaxNPRegulatory;
		/// <summary>
		/// Must be set through StatutoryValue before Initialize or either calculation, since all of
		/// them read it.
		/// </summary>
		private StatutoryValues m_ObjSV;
		private decimal m_decEmployerNI;
		private decimal m_decEmployeeNI;

		public PayrollEngine()
		{
		}

        public StatutoryValues StatutoryValue
		{
			get {return m_ObjSV;}
			set {m_ObjSV = value;}
		}
		/// <summary>
		/// Sets BaseCode on the held StatutoryValues to 500, replacing what it held, then derives
		/// the per-band allowances by truncating to pence and adding 0.01. With 500, 5000/52*100 =
		/// 9615.38 truncates to 9615, plus 1 is 9616, so m_decWeekly is 96.16. In the same way
		/// 5000/12*100 gives 41667, so m_decMonthly is 416.67. Must run before CalcTax, which reads
		/// these values.
		/// </summary>
		public void Initialize(decimal pdecWeekNo, decimal pdecMonthNo)
		{
			m_ObjSV.BaseCode = 500;
			m_decWeekly = (decimal.Truncate(m_ObjSV.BaseCode * 10 / 52 * 100) + 1) / 100;
			m_decMonthly = (decimal.Truncate(m_ObjSV.BaseCode * 10 / 12 * 100) + 1) / 100;
			m_decWeekNo = pdecWeekNo;
			m_decMonthNo = pdecMonthNo;
		}	
		/// <summary>
		/// Returns false when the letter is not accepted; by then Tax and Refund have already been
		/// reset to 0. Otherwise it returns true and leaves the new results in the fields.
		/// </summary>
		public bool CalcTax(bool pboolWeekMonth1, TPayrollPeriod pCycle, string pstrLetter, decimal pdecCode, decimal pdecThisPay, decimal pdecPayTodate, decimal pdecTaxdueTodate, decimal pdecTaxNPRegulatory)
		{
			decimal dec_Result;
			decimal dec_WkNo, dec_MthNo;
			int int_TaxRate1Threshold, int_TaxRate2Threshold, int_TaxRate3Threshold;
			decimal dec_TaxRate1Rate, dec_TaxRate2Rate, dec_TaxRate3Rate, dec_TaxBaseRate, dec_TaxMaxRate;
			decimal dec_TaxCap, dec_TaxLmt1, dec_TaxLmt2;
			decimal dec_PayTotal, dec_MarginalRate;
			decimal dec_RTI_Tax, dec_ActualTax;
			decimal dec_TaxCap2;
			bool blnReturn = true;
			m_decCode = pdecCode;
			// Splits the code into whole 500-point bands plus a remainder; the cast truncates, so
			// code 944 gives 1 band and 444. Code 1100 gives 1099/500 =
			// 2.198, so the quotient is 2 and the remainder is 0.198*500+1 = 100.
			dec_Result = (m_decCode - 1) / 500;
			// The cast truncates the band count. int_TaxRate1Threshold is only borrowed here and
			// is reassigned from StatutoryValue further down.
			int_TaxRate1Threshold = (int)dec_Result;
			m_decQuotient = int_TaxRate1Threshold;
			m_decRemainder = (dec_Result - m_decQuotient) * 500 + 1;
			// Spreads the leftover points (times 10, plus 9) over 52 weeks or 12 months and adds
			// the band allowances. For code 944 with Initialize's values, Week1 = 4449/52 + 96.16
			// = 181.7177 and Month1 = 4449/12 + 416.67 = 787.42.
			m_decWeek1 = (m_decRemainder * 10 + 9) / 52 + m_decQuotient * m_decWeekly;
			m_decWeek1 = decimal.Round(m_decWeek1, 4);
			m_decMonth1 = (m_decRemainder * 10 + 9) / 12 + m_decQuotient * m_decMonthly;
			m_decMonth1 = decimal.Round(m_decMonth1, 4);
			
			m_decThisPay = pdecThisPay;
			m_decTaxDueTodate = pdecTaxdueTodate;
			m_decPayTodate = pdecPayTodate;
			dec_WkNo = m_decWeekNo;
			dec_MthNo = m_decMonthNo;
			m_decTaxNPRegulatory = pdecTaxNPRegulatory;
			m_decRefund = 0;
			m_decTax = 0;
			dec_TaxCap2 = 0;
			dec_MarginalRate = 0;
			// Appending * to the input lets D match only the D* entry, not the start of D0*.
			string LettersList = "L*D0*D*K*NT*BR*T*Y*P*";
			if (LettersList.IndexOf(pstrLetter + "*") == -1) 
			{
				return false;
			}
			// Rates arrive as percentages and are divided by 100, so 20 becomes 0.2. The
			// thresholds act as annual amounts and are prorated below.
			dec_TaxRate1Rate = m_ObjSV.TaxRate1Rate / 100;
			int_TaxRate1Threshold = Convert.ToInt32(m_ObjSV.TaxRate1Threshold);
			dec_TaxRate2Rate = m_ObjSV.TaxRate2Rate / 100;
			int_TaxRate2Threshold = Convert.ToInt32(m_ObjSV.TaxRate2Threshold);
			dec_TaxRate3Rate = m_ObjSV.TaxRate3Rate / 100;
			int_TaxRate3Threshold = Convert.ToInt32(m_ObjSV.TaxRate3Threshold); 
			dec_TaxBaseRate = m_ObjSV.TaxBaseRate / 100;
			dec_TaxMaxRate = m_ObjSV.TaxMaxRate / 100;
			// On the Week1/Month1 basis only this period counts. The period number becomes one
			// period's worth (1 week, or 2 or 4 for the longer cycles) and all to-date figures are
			// zeroed.
			if (pboolWeekMonth1) 
			{
				dec_WkNo = 1;
				dec_MthNo = 1;
				if (pCycle == TPayrollPeriod.pp2Weekly) 
				{
					dec_WkNo = 2;
				}
				if (pCycle == TPayrollPeriod.pp4Weekly) 
				{
					dec_WkNo = 4;
				}
				m_decPayTodate = 0;
				m_decTaxDueTodate = 0;
				m_decTaxNPRegulatory = 0;
			}
			else
			{
				// On the cumulative basis the week number is moved up to the end of the current
				// pay period. For a 2-weekly cycle, week 5 becomes 6. For a 4-weekly cycle, week 5
				// becomes 6 and then, since 6 is not a multiple of 4, 8; week 8 stays 8.
				if (pCycle == TPayrollPeriod.pp2Weekly) 
				{
					if (dec_WkNo / 2 != decimal.Truncate(dec_WkNo / 2)) 
					{
						dec_WkNo += 1;
					}
				}
				if (pCycle == TPayrollPeriod.pp4Weekly) 
				{
					if (dec_WkNo / 2 != decimal.Truncate(dec_WkNo / 2)) 
					{
						dec_WkNo += 1;
					}
					if (dec_WkNo / 4 != decimal.Truncate(dec_WkNo / 4)) 
					{
						dec_WkNo += 2;
					}
				}
			}
			// Zero periods make every limit and allowance zero. With positive pay the top band is
			// reached, its fixed part is zero and the marginal rate stays 0, so Tax comes out 0.
			if (pstrLetter == "NT") 
			{
				dec_WkNo = 0;
				dec_MthNo = 0;
				dec_TaxRate2Rate = 0;
				dec_TaxRate3Rate = 0;
				dec_MarginalRate = 0;
				m_decPayTodate = 0;
				m_decTaxDueTodate = 0;
				m_decTaxNPRegulatory = 0;
			}
			// BR keeps the to-date pay and tax. With zero limits and no allowance, positive
			// cumulative pay is taxed wholly at the base rate, and the tax already due is
			// subtracted afterwards.
			if (pstrLetter == "BR") 
			{
				dec_WkNo = 0;
				dec_MthNo = 0;
				dec_TaxRate3Rate = dec_TaxBaseRate;
				dec_MarginalRate = dec_TaxBaseRate;
			}
			// D0 and D zero the to-date figures as NT does, then tax this pay wholly at
			// TaxRate3Rate through the same top-band path.
			if (pstrLetter == "D0" || pstrLetter == "D") 
			{
				dec_WkNo = 0;
				dec_MthNo = 0;
				dec_TaxRate2Rate = dec_TaxRate3Rate;
				dec_MarginalRate = dec_TaxRate3Rate;
				m_decPayTodate = 0;
				m_decTaxDueTodate = 0;
				m_decTaxNPRegulatory = 0;
			}
			// Limits are the annual thresholds prorated by week number, so 5200 at week 10 gives
			// 1000. The monthly branch replaces them with month-based values.
			dec_TaxCap = int_TaxRate1Threshold * (dec_WkNo / 52);
			dec_TaxLmt1 = int_TaxRate2Threshold * (dec_WkNo / 52);
			dec_TaxLmt2 = int_TaxRate3Threshold * (dec_WkNo / 52);
			if (pstrLetter == "K") 
			{
				// For K, this period's tax is limited to TaxMaxRate of this pay; pay 1000 with
				// TaxMaxRate 50 gives a limit of 500.
				dec_TaxCap2 = decimal.Round(m_decThisPay * dec_TaxMaxRate,4);
			}
			if (pCycle == TPayrollPeriod.ppMonthly) 
			{
				if (pstrLetter == "K") 
				{
					// For K the code's allowance is added to pay instead of subtracted. Truncate
					// drops the pence, so 1234.99 becomes 1234.
					dec_PayTotal = decimal.Truncate(m_decThisPay + m_decPayTodate + m_decMonth1 * dec_MthNo);
				}
				else
				{
					dec_PayTotal = decimal.Truncate(m_decThisPay + m_decPayTodate - m_decMonth1 * dec_MthNo);
				}
				dec_TaxCap = int_TaxRate1Threshold * (dec_MthNo / 12);
				dec_TaxLmt1 = int_TaxRate2Threshold * (dec_MthNo / 12);
				dec_TaxLmt2 = int_TaxRate3Threshold * (dec_MthNo / 12);
				// Each band charges a fixed amount up to its lower bound plus the excess times the
				// marginal rate. In the first band both parts use TaxRate1Rate, so the tax is
				// simply the pay total times that rate.
				if (dec_PayTotal <= dec_TaxCap) 
				{
					dec_MarginalRate = dec_TaxRate1Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate1Threshold * dec_TaxRate1Rate * (dec_MthNo / 12)),2);
					dec_ActualTax = decimal.Round((int_TaxRate1Threshold * (dec_MthNo / 12)),2);
				}
				else if (dec_PayTotal <= dec_TaxLmt1) 
				{
					dec_MarginalRate = dec_TaxRate2Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate1Threshold * dec_TaxRate1Rate * (dec_MthNo / 12)),2);
					dec_ActualTax = decimal.Round((int_TaxRate1Threshold * (dec_MthNo / 12)),2);
				}
				else if (dec_PayTotal <= dec_TaxLmt2) 
				{
					dec_MarginalRate = dec_TaxRate3Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate2Threshold * dec_TaxRate2Rate * (dec_MthNo / 12)),2);
					dec_ActualTax = decimal.Round((int_TaxRate2Threshold * (dec_MthNo / 12)),2);
				}
				else 
				{
					// Letters that set their own marginal rate above keep it; every other letter
					// pays TaxMaxRate above the third limit.
					if (pstrLetter != "NT" && pstrLetter != "BR" && pstrLetter != "D0" && pstrLetter != "D") 
					{
						dec_MarginalRate = dec_TaxMaxRate;
					}
					dec_RTI_Tax = decimal.Round((int_TaxRate3Threshold * dec_TaxRate3Rate * (dec_MthNo / 12)),2) - decimal.Round((int_TaxRate2Threshold * dec_TaxRate2Rate * (dec_MthNo / 12)),2);
					dec_ActualTax = decimal.Round((int_TaxRate3Threshold * (dec_MthNo / 12)),2);
				}
				m_decTax = decimal.Round((dec_RTI_Tax + (dec_PayTotal - dec_ActualTax) * dec_MarginalRate),2);
			}
			else
			{
				if (pstrLetter == "K") 
				{
					dec_PayTotal = decimal.Truncate(m_decThisPay + m_decPayTodate + m_decWeek1 * dec_WkNo);
				}
				else
				{
					dec_PayTotal = decimal.Truncate(m_decThisPay + m_decPayTodate - m_decWeek1 * dec_WkNo);
				}
				if (dec_PayTotal <= dec_TaxCap) 
				{
					dec_MarginalRate = dec_TaxRate1Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate1Threshold * dec_TaxRate1Rate * (dec_WkNo / 52)),2);
					dec_ActualTax = decimal.Round((int_TaxRate1Threshold * (dec_WkNo / 52)),2);
				}
				else if (dec_PayTotal <= dec_TaxLmt1) 
				{
					dec_MarginalRate = dec_TaxRate2Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate1Threshold * dec_TaxRate1Rate * (dec_WkNo / 52)),2);
					dec_ActualTax = decimal.Round((int_TaxRate1Threshold * (dec_WkNo / 52)),2);
				}
				else if (dec_PayTotal <= dec_TaxLmt2) 
				{
					dec_MarginalRate = dec_TaxRate3Rate;
					dec_RTI_Tax = decimal.Round((int_TaxRate2Threshold * dec_TaxRate2Rate * (dec_WkNo / 52)),2);
					dec_ActualTax = decimal.Round((int_TaxRate2Threshold * (dec_WkNo / 52)),2);
				}
				else 
				{
					if (pstrLetter != "NT" && pstrLetter != "BR" && pstrLetter != "D0" && pstrLetter != "D") 
					{
						dec_MarginalRate = dec_TaxMaxRate;
					}
					dec_RTI_Tax = decimal.Round((int_TaxRate3Threshold * dec_TaxRate3Rate * (dec_WkNo / 52)),2) - decimal.Round((int_TaxRate2Threshold * dec_TaxRate2Rate * (dec_WkNo / 52)),2);
					dec_ActualTax = decimal.Round((int_TaxRate3Threshold * (dec_WkNo / 52)),2);
				}
				m_decTax = decimal.Round((dec_RTI_Tax + (dec_PayTotal - dec_ActualTax) * dec_MarginalRate),2);
			}
			// Subtracting the tax already due leaves this period's share of the cumulative tax. A
			// negative result means more has been taken than is due.
			m_decTax -= m_decTaxDueTodate;
			if (pstrLetter == "K") 
			{
				// Adds the amount carried from earlier periods, which the Week1/Month1 basis has
				// cleared. Anything over the cap is carried forward again, otherwise the carried
				// amount is cleared.
				dec_TaxCap = m_decTax + m_decTaxNPRegulatory;
				if (dec_TaxCap > dec_TaxCap2) 
				{
					m_decTaxNPRegulatory = dec_TaxCap - dec_TaxCap2;
					m_decTax = dec_TaxCap2;
				}
				else
				{
					m_decTaxNPRegulatory = 0;
					m_decTax = dec_TaxCap;
				}
			}
			// A refund never exceeds the tax due to date: tax of -50 with 30 due to date gives a
			// refund of 30, and Tax becomes 0.
			if (m_decTax <= 0) 
			{
				m_decRefund = -m_decTax;
				if (m_decTaxDueTodate <= m_decRefund) 
				{
					m_decRefund = m_decTaxDueTodate;
				}
				m_decTax = 0;
			}
			m_decTax = decimal.Round(m_decTax,2);
			m_decRefund = decimal.Round(m_decRefund, 2);
			m_decTaxNPRegulatory = decimal.Round(m_decTaxNPRegulatory, 2);
			return blnReturn;
		}
		
		/// <summary>
		/// Caps are annual limits divided by the periods in a year and rounded to whole units with
		/// decimal.Round's default banker's rounding, so 6500/52 gives 125. A cycle outside the
		/// four handled gives zero caps. Returns the letter's employer ET_UAP rate when any pay
		/// lies above the ET cap, otherwise 0.
		/// </summary>
		public decimal CalcNI(string pstrLetter, TPayrollPeriod pCycle, decimal pdecThisPay)
		{
			decimal dec_NIRate = 0;
			decimal dec_LELCapWk, dec_ETCapWk, dec_ST, dec_UAPCapWk, dec_UELCapWk;
			decimal dec_LEL, dec_ET, dec_UAP, dec_UEL;
			decimal dec_Pay = pdecThisPay;
			decimal dec_Wk6 = 0;
			decimal dec_Wk7 = 0;
			decimal dec_Wk10 = 0;
			
			dec_ST = m_ObjSV.NIEarnings_ST;
			switch(pCycle)
			{
				case TPayrollPeriod.ppWeekly:
					dec_LELCapWk = decimal.Round(m_ObjSV.NIEarnings_LEL / 52, 0);
					dec_ETCapWk = decimal.Round(m_ObjSV.NIEarnings_ET / 52, 0);
					dec_ST = decimal.Round(dec_ST /52, 0);
					dec_UAPCapWk = decimal.Round(m_ObjSV.NIEarnings_UAP / 52, 0);
					dec_UELCapWk = decimal.Round(m_ObjSV.NIEarnings_UEL / 52, 0);
					break;
				case TPayrollPeriod.pp2Weekly:
					dec_LELCapWk = decimal.Round(m_ObjSV.NIEarnings_LEL / 26, 0);
					dec_ETCapWk = decimal.Round(m_ObjSV.NIEarnings_ET / 26, 0);
					dec_ST = decimal.Round(dec_ST / 26, 0);
					dec_UAPCapWk = decimal.Round(m_ObjSV.NIEarnings_UAP / 26, 0);
					dec_UELCapWk = decimal.Round(m_ObjSV.NIEarnings_UEL / 26, 0);
					break;
				case TPayrollPeriod.pp4Weekly:
					dec_LELCapWk = decimal.Round(m_ObjSV.NIEarnings_LEL / 13, 0);
					dec_ETCapWk = decimal.Round(m_ObjSV.NIEarnings_ET / 13, 0);
					dec_ST = decimal.Round(dec_ST / 13, 0);
					dec_UAPCapWk = decimal.Round(m_ObjSV.NIEarnings_UAP / 13, 0);
					dec_UELCapWk = decimal.Round(m_ObjSV.NIEarnings_UEL / 13, 0);
					break;
				case TPayrollPeriod.ppMonthly:
					dec_LELCapWk = decimal.Round(m_ObjSV.NIEarnings_LEL / 12, 0);
					dec_ETCapWk = decimal.Round(m_ObjSV.NIEarnings_ET / 12, 0);
					dec_ST = decimal.Round(dec_ST / 12, 0);
					dec_UAPCapWk = decimal.Round(m_ObjSV.NIEarnings_UAP / 12, 0);
					dec_UELCapWk = decimal.Round(m_ObjSV.NIEarnings_UEL / 12, 0);
					break;
				default:
					dec_LELCapWk = 0;
					dec_ETCapWk = 0;
					dec_ST = 0;
					dec_UAPCapWk = 0;
					dec_UELCapWk = 0;
					break;
			}
			// Each step takes the slice above a cap and lowers dec_Pay to that cap, so the next
			// step sees only what is left. With caps UEL 4000, UAP 3000 and ET 700 and a pay of
			// 4500, the slices are UEL 500, UAP 1000 and ET 2300.
			dec_UEL = 0;		/* Earnings above Upper Earnings Limit at rate UER */
			// dec_Wk10 follows the capped pay, so the ST split below uses pay no higher than the
			// UAP and UEL caps.
			dec_Wk10 = dec_Pay;
			if (dec_Pay > dec_UELCapWk) 
			{
				dec_UEL = dec_Pay - dec_UELCapWk;
				dec_Pay = dec_UELCapWk;
				dec_Wk10 = dec_UELCapWk;
			}
			dec_UAP = 0;		/* Earnings above Upper Accrual Point at rate UAPR */
			
			if (dec_Pay > dec_UAPCapWk) 
			{
				dec_UAP = dec_Pay - dec_UAPCapWk;
				dec_Pay = dec_UAPCapWk;
				dec_Wk10 = dec_UAPCapWk;
			}
			// dec_Wk6 becomes the capped pay above the ST cap, and dec_Wk10 keeps the part at or
			// below it.
			if (dec_Wk10 > dec_ST) 
			{
				dec_Wk6 = dec_Wk10 - dec_ST;
				dec_Wk10 = dec_ST;
			}
			dec_ET = 0;		/* Earnings above Earnings Threshold but not above Upper Accruals point at Employee rate ETR */
			
			if (dec_Pay > dec_ETCapWk) 
			{
				dec_ET = dec_Pay - dec_ETCapWk;
				dec_Pay = dec_ETCapWk;
			}
			dec_LEL = 0;
			if (dec_Pay > dec_LELCapWk) 
			{
				dec_LEL = dec_Pay - dec_LELCapWk;
				/* Earnings above Lower Earnings Limit but not above Earnings Threshold at rate LELR */
			}
			if (dec_Wk10 > dec_LELCapWk) 
			{
				dec_Wk7 = dec_Wk10 - dec_LELCapWk;
				/* Earnings above Lower Earnings Limit  but not above ST at rate LELR */
			}
			// Only the first character selects the rates, so an empty string throws. A letter that
			// is not listed leaves EmployeeNI and EmployerNI holding the previous call's values
			// and returns 0.
			switch (pstrLetter[0])
			{
				case 'A':
					// Letter A measures the employer's lowest slice from the ST cap (dec_Wk6),
					// while every other letter uses the ET slice for both employee and employer.
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateAEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateAEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateAEmployee_UEL / 100);
					m_decEmployerNI = (dec_Wk6 * m_ObjSV.NIContributionRateAEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateAEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateAEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateAEmployer_ET_UAP;
					}
					break;
				case 'B':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateBEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateBEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateBEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateBEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateBEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateBEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateBEmployer_ET_UAP;
					}
					break;
				case 'C':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateCEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateCEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateCEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateCEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateCEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateCEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateCEmployer_ET_UAP;
					}
					break;
				case 'J':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateJEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateJEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateJEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateJEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateJEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateJEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateJEmployer_ET_UAP;
					}
					break;
				case 'D':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateDEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateDEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateDEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateDEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateDEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateDEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateDEmployer_ET_UAP;
					}
					break;
				case 'E':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateEEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateEEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateEEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateEEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateEEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateEEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateEEmployer_ET_UAP;
					}
					break;
				case 'L':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateLEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateLEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateLEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateLEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateLEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateLEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateLEmployer_ET_UAP;
					}
					break;
				case 'F':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateFEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateFEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateFEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateFEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateFEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateFEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateFEmployer_ET_UAP;
					}
					break;
				case 'G':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateGEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateGEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateGEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateGEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateGEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateGEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateGEmployer_ET_UAP;
					}
					break;
				case 'S':
					m_decEmployeeNI = (dec_ET * m_ObjSV.NIContributionRateSEmployee_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateSEmployee_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateSEmployee_UEL / 100);
					m_decEmployerNI = (dec_ET * m_ObjSV.NIContributionRateSEmployer_ET_UAP / 100) + (dec_UAP * m_ObjSV.NIContributionRateSEmployer_UAP_UEL / 100) + (dec_UEL * m_ObjSV.NIContributionRateSEmployer_UEL / 100);
					if (dec_ET > 0) 
					{
						dec_NIRate = m_ObjSV.NIContributionRateSEmployer_ET_UAP;
					}
					break;
				default:
					break;
			}
			return dec_NIRate;
		}

		/// <summary>
		/// Results of the last CalcTax call, each rounded to 2 places there.
		/// </summary>
		public decimal Tax { get { return m_decTax; } }
		public decimal Refund { get { return m_decRefund; } }
		public decimal TaxNPRegulatory { get { return m_decTaxNPRegulatory; } }
		/// <summary>
		/// Results of the last CalcNI call, left unrounded.
		/// </summary>
		public decimal EmployeeNI { get { return m_decEmployeeNI; } }
		public decimal EmployerNI { get { return m_decEmployerNI; } }

	}
}
