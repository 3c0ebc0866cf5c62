using System;
using System.Collections.Generic;

namespace datamap
{
	// The expense claim, kept as JSON in the app's "expense" file through Vacancies.ExpenseSave.

	public class ExpenseClaim
	{
		public List<ExpenseCategory> m_Categories = new List<ExpenseCategory>();
		public BaseExpense ClaimDetails = new BaseExpense();
		public Vehicle Vehicle;
	}

	public class ExpenseCategory
	{
		public string strDescription;
		public List<Expense> m_Expenses = new List<Expense>();

		public void AddExpense(Expense expense, ExpenseClaim claim)
		{
			m_Expenses.Add(expense);
		}

		public void RemoveExpense(Expense expense, ExpenseClaim claim)
		{
			m_Expenses.Remove(expense);
		}
	}

	public class Expense
	{
		public DateTime date;
		public string strDescription;
		public int Qty;
		public decimal Price;
		public decimal NetAmount;
		public decimal VatAmount;
		public bool bSelfVat;
		public bool bMileage;
		public List<Receipt> Receipts;

		public Expense()
		{
		}

		public Expense(Expense other)
		{
			date = other.date;
			strDescription = other.strDescription;
			Qty = other.Qty;
			Price = other.Price;
			NetAmount = other.NetAmount;
			VatAmount = other.VatAmount;
			bSelfVat = other.bSelfVat;
			bMileage = other.bMileage;
			Receipts = other.Receipts == null ? null : new List<Receipt>(other.Receipts);
		}

		/// <summary>An expense is claimed for a positive amount.</summary>
		public bool Valid()
		{
			return NetAmount > 0;
		}
	}

	public class Receipt
	{
		public string FileName;
		public string strPath;
		public bool bSaved;
		public bool bSavedOnServer;
	}

	/// <summary>An expense with its place in the claim: category (section) and row.</summary>
	public class ExpenseEx
	{
		public int _nSection;
		public int _nRow;
		public Expense _expense;

		public ExpenseEx(int section, int row, Expense expense)
		{
			_nSection = section;
			_nRow = row;
			_expense = expense;
		}
	}

	/// <summary>The claim's details: the job, the worksite and its start date, confirmed by the candidate.</summary>
	public class BaseExpense
	{
		public string strTitle;
		public string strAddress;
		public DateTime date = DateTime.Today;
		public bool bConfirmed;

		public bool IsConfirmed()
		{
			return bConfirmed && !string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(strAddress);
		}
	}

	public class Vehicle
	{
		public string strMake;
		public string strModel;
		public string strReg;
		public int EngineCC;
		public int Milometer;

		public bool IsValid()
		{
			return !string.IsNullOrEmpty(strMake) && !string.IsNullOrEmpty(strModel) && !string.IsNullOrEmpty(strReg) && EngineCC > 0;
		}
	}
}
