using belreria;
using Newtonsoft.Json;

namespace datamap
{
	public static class DefaultExpenses
	{
		/// <summary>The saved claim, or a new one.</summary>
		public static ExpenseClaim Get()
		{
			string saved = Vacancies.ExpenseSave();
			return string.IsNullOrEmpty(saved) ? Empty() : JsonConvert.DeserializeObject<ExpenseClaim>(saved);
		}

		public static void Save()
		{
			Vacancies.ExpenseSave(JsonConvert.SerializeObject(Vacancies.ExpenseClaim));
		}

		/// <summary>A claim with no expenses in its categories: the claim's details (a form of their own), mileage and fuel.</summary>
		public static ExpenseClaim Empty()
		{
			var claim = new ExpenseClaim();
			foreach (string category in new[] { "Claim Details", "Mileage", "Fuel" })
				claim.m_Categories.Add(new ExpenseCategory { strDescription = category });
			return claim;
		}
	}
}
