/*
 * Holds the inputs for a payroll calculation and, in PaySlip, the figures a payslip reports. A new
 * Parameters starts from a fixed set of defaults: a weekly cycle, week and month 1 with the
 * week-one flag set, age 21, tax letter "L", NI letter "A", 37.5 hours at rate 15, and zero past
 * pay and tax. PaySlip is a plain set of public fields with no logic of its own.
 */
using Vici.CoolStorage;

namespace belreria.payroll
{
  // parameters storage
  public class Parameters
  {
    public decimal m_dWeekNo;
    public decimal m_dMonthNo;
    public decimal m_dPastTax;
    public decimal m_dPastPay;
    public decimal m_dMargin;
    public decimal m_dExpenses;
    public decimal m_dXml;
    public decimal m_dHours;
    public decimal m_dRate;
    public decimal m_dRateU;
    public decimal m_dTaxCode;
    public decimal m_dMax;
    public decimal m_dMin;
    public decimal m_dPer;
    decimal m_dAdditionalExpenses;  
    decimal m_dPaymentFee;    
    public string m_strTaxLetter;
    public string m_strNiLetter;
    public TPayrollPeriod m_pCycle;
    public bool m_bWeekOne;
    public bool m_bRetain;
    public decimal m_dAge;
 
    public Parameters()
    {
      m_dAge = 21;
      m_dWeekNo = 1;
      m_dMonthNo = 1;
      m_bWeekOne = true;
      // m_dHours is set to 1 here and to 37.5 further down; the later assignment wins, so a new
      // instance has 37.5 hours.
      m_dHours =1 ;
      m_dTaxCode =1000;
      m_dExpenses =10000;
      m_strNiLetter ="A";
      m_strTaxLetter= "L";
      m_pCycle = TPayrollPeriod.ppWeekly; 
      m_dHours = (decimal)37.5;
      m_dRate = 15;
      m_dMax =(decimal)27.75;
      m_dMin = 10;
      m_dPer = 8;
      m_dPastPay = 0;
      m_dPastTax = 0;
      m_dAdditionalExpenses=0;
      m_dPaymentFee=0; 
      m_bRetain = false;
    }
  }
  #region PAY SLIP
  // payslip oject
 public class PaySlip
 {
   public decimal PAYETax;
   public decimal NetPay;
   public decimal FundsToBank;
   public decimal PaymentTotal;
   public decimal GrossTaxablePay;
   public decimal HoursWorked;
   public decimal Rate;
   public decimal EmployerNI;
   public decimal EmployeeNI;
   public decimal ToHolidayFund;
   public decimal AllowableExpenses;
   public decimal HolidayPay;
   public decimal Bonus;
   public decimal Dividend;
   public decimal DeductionTotal;
   public decimal PayslipPayeTaxTodate;
   public decimal PayslipEeNicTodate;
   public decimal PayslipErNicTodate;
   public decimal PayslipHolidayFundTodate;
   public decimal PayslipTaxablePayTodate;
   public string Week1Month1;
   public string strTaxCode;

  }
  #endregion PAY SLIP
}
