/*
 * Builds three pay comparisons for the same hours from one Parameters object and stores them in
 * m_UmbrellaPayslip, m_PAYEPayslip and m_LtdPayslip. The first is built from an uplifted rate less
 * a margin, the second from the plain rate, and the third from a minimum-wage salary plus a
 * dividend. StatutoryValues holds the wage, NI and tax figures, all fixed in its constructor.
 * Payroll hands its sv to a single PayrollEngine, which CalcPayslip reuses for every payslip.
 * After each CalcNI or CalcTax call it reads EmployerNI, EmployeeNI, Tax and Refund, so the
 * engine's state is always the one left by the latest call.
 */
using System;
using System.Linq;
using System.Text;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;


namespace belreria.payroll
{
    /// <summary>
    /// Public decimal fields that are read directly by Payroll and the engine; any field the
    /// constructor does not assign keeps the decimal default of 0.
    /// </summary>
    public class StatutoryValues
    {
        /// <summary>
        /// Hourly minimum rates picked by age in CalcPayslip: NatMin20 under 21, NatMin18 under 18,
        /// NatMinAp only when age is exactly 0.
        /// </summary>
        public decimal NatMinWage;
        public decimal NatMin20;
        public decimal NatMin18;
        public decimal NatMinAp;
        public decimal HolidayPercentage;
        /// <summary>
        /// Never assigned in the constructor, so it stays 0 unless a caller sets it.
        /// </summary>
        public decimal BaseCode;

        /// <summary>
        /// NI earnings thresholds in rising order; ST and ET are set to the same value.
        /// </summary>
        public decimal NIEarnings_ST;
        public decimal NIEarnings_LEL;
        public decimal NIEarnings_ET;
        public decimal NIEarnings_UAP;
        public decimal NIEarnings_UEL;

        /// <summary>
        /// Each NI letter has employee and employer rates for three bands: ET to UAP, UAP to UEL,
        /// and above UEL. Letters A, B, C and J are filled in the constructor; D, E, L, F, G and S
        /// stay at 0.
        /// </summary>
        public decimal NIContributionRateAEmployee_ET_UAP;
        public decimal NIContributionRateAEmployee_UAP_UEL;
        public decimal NIContributionRateAEmployee_UEL;
        public decimal NIContributionRateAEmployer_ET_UAP;
        public decimal NIContributionRateAEmployer_UAP_UEL;
        public decimal NIContributionRateAEmployer_UEL;

        public decimal NIContributionRateBEmployee_ET_UAP;
        public decimal NIContributionRateBEmployee_UAP_UEL;
        public decimal NIContributionRateBEmployee_UEL;
        public decimal NIContributionRateBEmployer_ET_UAP;
        public decimal NIContributionRateBEmployer_UAP_UEL;
        public decimal NIContributionRateBEmployer_UEL;
        public decimal NIContributionRateCEmployee_ET_UAP;
        public decimal NIContributionRateCEmployee_UAP_UEL;
        public decimal NIContributionRateCEmployee_UEL;
        public decimal NIContributionRateCEmployer_ET_UAP;
        public decimal NIContributionRateCEmployer_UAP_UEL;
        public decimal NIContributionRateCEmployer_UEL;
        public decimal NIContributionRateDEmployee_ET_UAP;
        public decimal NIContributionRateDEmployee_UAP_UEL;
        public decimal NIContributionRateDEmployee_UEL;
        public decimal NIContributionRateDEmployer_ET_UAP;
        public decimal NIContributionRateDEmployer_UAP_UEL;
        public decimal NIContributionRateDEmployer_UEL;
        public decimal NIContributionRateJEmployee_ET_UAP;
        public decimal NIContributionRateJEmployee_UAP_UEL;
        public decimal NIContributionRateJEmployee_UEL;
        public decimal NIContributionRateJEmployer_ET_UAP;
        public decimal NIContributionRateJEmployer_UAP_UEL;
        public decimal NIContributionRateJEmployer_UEL;
        public decimal NIContributionRateEEmployee_ET_UAP;
        public decimal NIContributionRateEEmployee_UAP_UEL;
        public decimal NIContributionRateEEmployee_UEL;
        public decimal NIContributionRateEEmployer_ET_UAP;
        public decimal NIContributionRateEEmployer_UAP_UEL;
        public decimal NIContributionRateEEmployer_UEL;
        public decimal NIContributionRateLEmployee_ET_UAP;
        public decimal NIContributionRateLEmployee_UAP_UEL;
        public decimal NIContributionRateLEmployee_UEL;
        public decimal NIContributionRateLEmployer_ET_UAP;
        public decimal NIContributionRateLEmployer_UAP_UEL;
        public decimal NIContributionRateLEmployer_UEL;
        public decimal NIContributionRateFEmployee_ET_UAP;
        public decimal NIContributionRateFEmployee_UAP_UEL;
        public decimal NIContributionRateFEmployee_UEL;
        public decimal NIContributionRateFEmployer_ET_UAP;
        public decimal NIContributionRateFEmployer_UAP_UEL;
        public decimal NIContributionRateFEmployer_UEL;
        public decimal NIContributionRateGEmployee_ET_UAP;
        public decimal NIContributionRateGEmployee_UAP_UEL;
        public decimal NIContributionRateGEmployee_UEL;
        public decimal NIContributionRateGEmployer_ET_UAP;
        public decimal NIContributionRateGEmployer_UAP_UEL;
        public decimal NIContributionRateGEmployer_UEL;
        public decimal NIContributionRateSEmployee_ET_UAP;
        public decimal NIContributionRateSEmployee_UAP_UEL;
        public decimal NIContributionRateSEmployee_UEL;
        public decimal NIContributionRateSEmployer_ET_UAP;
        public decimal NIContributionRateSEmployer_UAP_UEL;
        public decimal NIContributionRateSEmployer_UEL;
       
      
        /// <summary>
        /// Tax bands as rate and threshold pairs, plus a base and a maximum rate.
        /// </summary>
        public decimal TaxRate1Rate;
        public decimal TaxRate1Threshold;
        public decimal TaxRate2Rate;
        public decimal TaxRate2Threshold;
        public decimal TaxRate3Rate;
        public decimal TaxRate3Threshold;
        public decimal TaxBaseRate;
        public decimal TaxMaxRate;

        public StatutoryValues()
        {
            NatMinWage = (decimal)6.31;
            NatMin20 = (decimal)5.03;
            NatMin18 = (decimal)3.72;
            NatMinAp = (decimal)2.68;
            // Stored as a whole-number percentage; CalcPayslip divides it by 100.
            HolidayPercentage = (decimal)12.08;

            TaxRate1Rate = (decimal)0;
            TaxRate2Rate = (decimal)20;
            TaxRate3Rate = (decimal)40;

            TaxRate1Threshold = (decimal)0;
            TaxRate2Threshold = (decimal)31866;
            TaxRate3Threshold = (decimal)150000;
           
            TaxMaxRate = (decimal)45;
            TaxBaseRate = (decimal)20;
            
            NIEarnings_LEL = (decimal)5772;
            NIEarnings_ET = (decimal)7956;
            NIEarnings_ST = (decimal)7956;
            NIEarnings_UAP = (decimal)40040;
            NIEarnings_UEL = (decimal)41865;
            
            NIContributionRateAEmployee_ET_UAP = (decimal)12.00;
            NIContributionRateAEmployee_UAP_UEL = (decimal)12.00;
            NIContributionRateAEmployee_UEL = (decimal)2.00;
            NIContributionRateAEmployer_ET_UAP = (decimal)13.80;
            NIContributionRateAEmployer_UAP_UEL = (decimal)13.80;
            NIContributionRateAEmployer_UEL = (decimal)13.80;

            NIContributionRateBEmployee_ET_UAP = (decimal)5.85;
            NIContributionRateBEmployee_UAP_UEL = (decimal)5.85;
            NIContributionRateBEmployee_UEL = (decimal)2.00;
            NIContributionRateBEmployer_ET_UAP = (decimal)13.80;
            NIContributionRateBEmployer_UAP_UEL = (decimal)13.80;
            NIContributionRateBEmployer_UEL = (decimal)13.80;

            NIContributionRateCEmployee_ET_UAP = (decimal)0;
            NIContributionRateCEmployee_UAP_UEL = (decimal)0;
            NIContributionRateCEmployee_UEL = (decimal)0;
            NIContributionRateCEmployer_ET_UAP = (decimal)13.80;
            NIContributionRateCEmployer_UAP_UEL = (decimal)13.80;
            NIContributionRateCEmployer_UEL = (decimal)13.80;

            NIContributionRateJEmployee_ET_UAP = (decimal)2.00;
            NIContributionRateJEmployee_UAP_UEL = (decimal)2.00;
            NIContributionRateJEmployee_UEL = (decimal)2.00;
            NIContributionRateJEmployer_ET_UAP = (decimal)13.80;
            NIContributionRateJEmployer_UAP_UEL = (decimal)13.80;
            NIContributionRateJEmployer_UEL = (decimal)13.80;

        }
    }

    /// <summary>
    /// Holds the outputs of the last CalcPayslip call; each call replaces all three payslips and
    /// the HTML.
    /// </summary>
    public class Payroll
    {
        public PaySlip m_UmbrellaPayslip;
        public PaySlip m_PAYEPayslip;
        public PaySlip m_LtdPayslip;

        /// <summary>
        /// StatutoryValues is a class, so the engine shares this instance; changes made to sv
        /// before CalcPayslip change every figure it produces.
        /// </summary>
        public StatutoryValues sv = new StatutoryValues();
        /// <summary>
        /// Empty until CalcPayslip completes.
        /// </summary>
        public string strHtml;

        public Payroll()
        { 
            strHtml = string.Empty; 
        }

        /// <summary>
        /// Also writes back into pParams: m_dRateU is filled when it is 0, and m_bWeekOne is
        /// cleared when past pay is non-zero, so a repeated call sees the changed values.
        /// </summary>
        public  void CalcPayslip(Parameters pParams)
        {
            decimal gtp4,minWage,gtp5 ; 
            PaySlip payslip;
            decimal stauallo, holidaypay, gtp1, gtp2, ToHoliday, fundsToBank;
            decimal Bonus, NIRate, pastTax, pastPay, taxNPRegulatory, taxCode ,taxablePay;
            bool bRetain;
            PayrollEngine PR;
            bRetain = pParams.m_bRetain;
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();  // use stringbuilder here for hmtl output
            payslip = new PaySlip();
            // Example: m_dRate 10.00 with no uplifted rate gives m_dRateU 11.207.
            if (pParams.m_dRateU == (decimal)0)  // if uplifted rate not input then calculate
                { pParams.m_dRateU = pParams.m_dRate * (decimal)1.1207; }
            // Example: 40 hours at 11.207 gives PaymentTotal 448.28; with a margin of 20 the first
            // GrossTaxablePay is 428.28, kept in gtp4 as the ceiling for everything paid out.
            payslip.PaymentTotal = Decimal.Round((pParams.m_dHours * pParams.m_dRateU), 2);
            payslip.GrossTaxablePay = (payslip.PaymentTotal - pParams.m_dMargin);
            gtp4 = payslip.GrossTaxablePay;
            stauallo = pParams.m_dExpenses;
            // A negative expenses figure selects a default of 2000; zero means no allowance.
            if (stauallo < 0) { stauallo = 2000; }
             ToHoliday = 0;
            minWage = sv.NatMinWage;
            // The checks run in order, so the last match wins: age 17 gives NatMin18, and age 0
            // gives NatMinAp.
            if (pParams.m_dAge < 21) { minWage = sv.NatMin20; }
            if (pParams.m_dAge < 18) { minWage = sv.NatMin18; }
            if (pParams.m_dAge == 0)  { minWage = sv.NatMinAp; }

            // Example: 40 hours at 6.31 gives gtp1 252.40; holiday pay is 12.08/100 × 252.40 =
            // 30.48992, rounded to 30.49.
            gtp1 = (pParams.m_dHours * minWage);
            payslip.HoursWorked = pParams.m_dHours;
            payslip.Rate =minWage ;
            holidaypay = Decimal.Round((sv.HolidayPercentage / 100 * gtp1),2);
            PR = new PayrollEngine();
            PR.StatutoryValue = sv;
            // Initialize must run before any CalcNI or CalcTax on this engine.
            PR.Initialize(pParams.m_dWeekNo, pParams.m_dMonthNo);
            // When holiday pay is retained it is not paid this period, so NI is first measured on
            // basic pay alone.
            if (bRetain) { NIRate = PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, gtp1); }
            else { NIRate = PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, (gtp1 + holidaypay)); }
            payslip.EmployerNI = Decimal.Round(PR.EmployerNI, 2);
            // gtp2 is what remains for the bonus after basic pay, holiday pay and employer NI.
            // Holiday pay is still subtracted here even when it is retained, because it moves to
            // the fund.
            gtp2 = (gtp4 - gtp1 - holidaypay - payslip.EmployerNI);
            // Zeroing happens after gtp2 so that retained holiday is deducted once but left out of
            // the pay and NI figures that follow.
            if (bRetain) { ToHoliday = holidaypay; holidaypay = (decimal)0; }
            payslip.ToHolidayFund = ToHoliday;
            // Expenses come out of a positive remainder, and the allowance shrinks to fit.
            // Example: remainder 500 with allowance 2000 gives gtp2 −1500, so stauallo becomes 500
            // and gtp2 0. With no remainder, no expenses are paid.
            if (gtp2 > (decimal)0)
            {
                gtp2 = gtp2 - stauallo;
                if (gtp2 < (decimal)0)
                {
                    stauallo = stauallo + gtp2;
                    gtp2 = (decimal)0;
                }
            }
            else
            {
                stauallo = (decimal)0;
            }
            // The remainder is scaled down so that it and the employer NI on it fit together.
            // Example: 100 at a rate of 13.8 gives 100 / 1.138, which is 87.87 after rounding.
            if (NIRate != (decimal)0) { gtp2 = gtp2 / ((decimal)1 + NIRate / 100);}
            gtp2 = Decimal.Round(gtp2, 2);
            // If basic pay alone gave no NI, the bonus was not scaled. NI is then tried on the
            // full pay; if it now applies, pay is cut a penny at a time until pay, expenses and
            // employer NI fit within gtp4. The loop relies on each CalcNI call refreshing
            // PR.EmployerNI.
            if (NIRate == 0) {   
                NIRate = PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, (gtp1 + holidaypay + gtp2));
                if (NIRate != (decimal)0) 
                {
                    taxablePay = gtp1 + holidaypay + gtp2;
                    while (gtp4 - stauallo - PR.EmployerNI < taxablePay)
                     {
                       taxablePay = taxablePay - (decimal)0.01;
                       PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, taxablePay);
                     }
                    payslip.GrossTaxablePay = taxablePay;
                    gtp2 = taxablePay - gtp1 - holidaypay;
                 }
                 else { payslip.GrossTaxablePay = Decimal.Round(gtp1 + holidaypay + gtp2,2); }
            }
            else {payslip.GrossTaxablePay = Decimal.Round(gtp1 + holidaypay + gtp2,2);} 
            payslip.AllowableExpenses = stauallo;
            payslip.HolidayPay = holidaypay;
            payslip.Bonus = gtp2;
            taxCode =  pParams.m_dTaxCode;
            pastPay = pParams.m_dPastPay;
            pastTax = pParams.m_dPastTax;
            // Any past pay forces the cumulative basis, overriding the flag in pParams itself.
            if (pastPay != 0) {pParams.m_bWeekOne = false; }
            if (!pParams.m_bWeekOne)
            {
                payslip.Week1Month1 = pParams.m_dWeekNo.ToString();
            }
            else
            {
                // On the week-one basis, past figures are ignored for every payslip below as well.
                // The label is set only for weekly and monthly cycles.
                pastPay = 0;
                pastTax = 0;
                if (pParams.m_pCycle == TPayrollPeriod.ppWeekly) { payslip.Week1Month1 = "W1"; }
                if (pParams.m_pCycle == TPayrollPeriod.ppMonthly) { payslip.Week1Month1 = "M1"; }
            }
            // Passed as 0 to every CalcTax call in this method.
            taxNPRegulatory = 0;
            gtp5 = payslip.GrossTaxablePay;
            // Tax is computed only for positive pay; otherwise PAYETax keeps the value PaySlip
            // starts with. A refund on the cumulative basis is stored as negative tax.
            if (gtp5 > 0)
            {
                PR.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter, taxCode, gtp5, pastPay, pastTax, taxNPRegulatory);
                if (PR.Refund != (decimal)0)
                {
                    if (!pParams.m_bWeekOne)
                    {
                        payslip.PAYETax = -PR.Refund;
                    }
                }
                else
                {
                    payslip.PAYETax = PR.Tax;
                }
                payslip.PAYETax = Decimal.Round(payslip.PAYETax, 2);
            }
            // NI is recalculated on the final taxable pay, replacing the employer NI stored
            // earlier from the first estimate.
            PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle,gtp5);               
            payslip.EmployeeNI = Decimal.Round(PR.EmployeeNI,2);
            payslip.EmployerNI = Decimal.Round(PR.EmployerNI,2);
            payslip.NetPay = Decimal.Round((gtp5 - payslip.EmployeeNI - payslip.PAYETax),2); ;
            // These to-date figures are just this period's values; past pay and tax are not added
            // in.
            payslip.PayslipEeNicTodate = payslip.EmployeeNI;
            payslip.PayslipErNicTodate = payslip.EmployerNI;
            payslip.PayslipPayeTaxTodate = payslip.PAYETax;
            payslip.PayslipHolidayFundTodate = payslip.ToHolidayFund;
            payslip.PayslipTaxablePayTodate = payslip.GrossTaxablePay;
            // Deductions are the margin, employer NI and the retained holiday fund; employee NI
            // and PAYE are taken off separately below.
            payslip.DeductionTotal = (pParams.m_dMargin + payslip.EmployerNI + ToHoliday);
            // The amount banked is the invoiced total less deductions, employee NI and PAYE. It is
            // kept in fundsToBank for the comparison row below.
            payslip.FundsToBank = Decimal.Round((payslip.PaymentTotal - payslip.DeductionTotal - payslip.EmployeeNI - payslip.PAYETax), 2);
            // Kept in a local because payslip is reassigned to the next payslip before the
            // comparison row uses it.
            fundsToBank = payslip.FundsToBank;
            
            // m_dXml equal to 2 selects a fixed-width table with no font wrapper, and is also the
            // only case that adds the comparison row later.
            if (pParams.m_dXml == (decimal)2)  { strhtml.Append("<Table id='Tbl01' class='tbl_jmk' width=400>"); }
            else { strhtml.Append("<font face=\"Helvetica-Light\"><Table id='Tbl01' class='tbl_jmk'>"); }
            // Example: tax code 1000 with letter "L" gives "1000L".
            payslip.strTaxCode = taxCode.ToString() + pParams.m_strTaxLetter;
            m_UmbrellaPayslip = payslip;

            // The PAYE comparison uses hours times the base rate, with no margin, expenses or
            // holiday split. It reuses the same engine and the same pastPay and pastTax, already
            // zeroed when on the week-one basis.
            payslip = new PaySlip();
            payslip.GrossTaxablePay = Decimal.Round((pParams.m_dHours * pParams.m_dRate ),2);
            gtp5 = payslip.GrossTaxablePay;
            if (gtp5 > 0)
            {
                PR.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter, taxCode, gtp5, pastPay, pastTax, taxNPRegulatory);
                if (PR.Refund != (decimal)0)
                {
                    if (!pParams.m_bWeekOne)
                    {
                        payslip.PAYETax = -PR.Refund;
                    }
                }
                else
                {
                    payslip.PAYETax = PR.Tax;
                }
                payslip.PAYETax = Decimal.Round(payslip.PAYETax, 2);
            }
            PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, gtp5);
            payslip.EmployeeNI = Decimal.Round(PR.EmployeeNI, 2);
            payslip.EmployerNI = Decimal.Round(PR.EmployerNI, 2);
            payslip.NetPay = Decimal.Round((gtp5 - payslip.EmployeeNI - payslip.PAYETax), 2);

            // Only the PAYE payslip is written to the table; the first payslip and the one below
            // add no rows.
            strhtml.Append("<tr id='Row10' class='trs_jmk' ><td colspan=2>&nbsp;</td><td></td></tr>");
            strhtml.Append("<tr id='Row11' class='trh_jmk'><td class='tdh2_jmk' colspan=2 >PAYE Calculation at a Rate of " + pParams.m_dRate.ToString("N2") + "</td><td></td></tr>");
            strhtml.Append("<tr id='Row12' class='tr_jmk'><td class='td1_jmk' >Taxable Pay</td><td class='td2_jmk'>" + payslip.GrossTaxablePay.ToString("N2") + "</td></tr>");
            strhtml.Append("<tr id='Row13' class='tr_jmk'><td class='td1_jmk'>Employer NI</td><td class='td2_jmk'>" + payslip.EmployerNI.ToString("N2") + "</td></tr>");
            strhtml.Append("<tr id='Row14' class='tr_jmk'><td class='td1_jmk'>Employee NI</td><td class='td2_jmk'>" + payslip.EmployeeNI.ToString("N2") + "</td></tr>");
            strhtml.Append("<tr id='Row15' class='tr_jmk'><td class='td1_jmk'>PAYE Tax</td><td class='td2_jmk'>" + payslip.PAYETax.ToString("N2") + "</td></tr>");
            strhtml.Append("<tr id='Row16' class='tr_jmk'><td class='td1_jmk'>Net Pay</td><td class='td2_jmk'>" + payslip.NetPay.ToString("N2") + "</td></tr>");
            strhtml.Append("<tr id='Row18' class='trs_jmk'><td colspan=2>&nbsp;</td><td></td></tr>");
            // Example: fundsToBank 350.00 against NetPay 320.00 shows "better off by 30.00".
            if (pParams.m_dXml == (decimal)2) { strhtml.Append("<tr id='Row19' class='tr_jmk'><td colspan=2>You will be better off by " + (fundsToBank - payslip.NetPay).ToString("N2") + "</td><td></td></tr>"); }
            m_PAYEPayslip = payslip;

            payslip = new PaySlip();

            m_LtdPayslip = payslip;

            // The allowance is read again from m_dExpenses, without the 2000 default applied to
            // the first payslip.
            stauallo = pParams.m_dExpenses;
            // The salary always uses the adult NatMinWage, whatever the age given.
            payslip.GrossTaxablePay = Decimal.Round((pParams.m_dHours * sv.NatMinWage),2);
            gtp5 = payslip.GrossTaxablePay;
            if (gtp5 > 0)
            {
                PR.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter, taxCode, gtp5, pastPay, pastTax, taxNPRegulatory);
                if (PR.Refund != (decimal)0)
                {
                    if (!pParams.m_bWeekOne)
                    {
                        payslip.PAYETax = -PR.Refund;
                    }
                }
                else
                {
                    payslip.PAYETax = PR.Tax;
                }
                payslip.PAYETax = Decimal.Round(payslip.PAYETax, 2);
            }
            PR.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, gtp5);
            payslip.EmployeeNI = Decimal.Round(PR.EmployeeNI, 2);
            payslip.EmployerNI = Decimal.Round(PR.EmployerNI, 2);
            payslip.NetPay = Decimal.Round((gtp5 - payslip.EmployeeNI - payslip.PAYETax), 2);

            // Bonus is base-rate pay less the salary and its employer NI. If expenses exceed it,
            // expenses are capped at it (never below 0) and no dividend is paid. Otherwise 80% of
            // what is left after expenses becomes the dividend. Example: 400.00 − 252.40 − 0 =
            // 147.60, and with expenses of 50 that gives 97.60 × 0.80 = 78.08.
            Bonus = Decimal.Round((pParams.m_dHours * pParams.m_dRate - gtp5 - payslip.EmployerNI), 2);
            if (stauallo > Bonus)
            {
                stauallo = Bonus;
                if (stauallo < 0) { stauallo = 0; }
                Bonus = 0;
            }
            else
            {
                Bonus = Bonus - stauallo;
                Bonus = Decimal.Round((Bonus * (decimal)0.80), 2);
            }
            payslip.Dividend = Bonus;
            payslip.AllowableExpenses = stauallo;
            // The amount banked is net salary plus dividend plus expenses.
            payslip.FundsToBank = payslip.NetPay + Bonus + stauallo;
            // Closing tags are appended and the whole table replaces any earlier strHtml.
            strhtml.Append("</table></font>");        
            strHtml = strhtml.ToString();
        }

    }
}
