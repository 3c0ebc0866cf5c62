namespace belreria.payroll
{
	/// <summary>The pay period of a payslip.</summary>
	public enum TPayrollPeriod
	{
		ppWeekly,
		pp2Weekly,
		pp4Weekly,
		ppMonthly,
	}
}
