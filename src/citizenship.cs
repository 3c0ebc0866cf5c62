namespace belreria
{
	/// <summary>A country the candidate can choose as their citizenship: its name, its code, and whether it is the chosen one.</summary>
	public class citizenship
	{
		public string title;
		public string value;
		public bool bOn;

		public citizenship(string title, string value, bool bOn)
		{
			this.title = title;
			this.value = value;
			this.bOn = bOn;
		}
	}
}
