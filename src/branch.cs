/*
 * Lists the branches for the current agency as radio elements, with one list for agency 3084,
 * another for 3094 and a third for all other agencies. Choosing a branch stores the element's nIdx
 * in Vacancies.nBranch, returns Result.Ok and closes the screen.
 */
using System;
using Android.App;
using Android.Widget;
using MonoDroid.Dialog;

using belreria;
using Android.Content;
using Android.Graphics;
using Vici.CoolStorage;
using datamap;
using Android.OS;
using Android.Views;


namespace belreria
{
	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]			
	public class branch : DialogActivity
	{
		public branch() : base() { }
		protected override void OnCreate (Bundle bundle)
		{
			InitializeRoot ();			
			base.OnCreate (bundle);			
		}

		private void InitializeRoot() 
		{
			string [] strBranches = null;
			if (Vacancies.nAgency == 3084)
					 strBranches = new string[] { "Bristol & the West of England", "Wales" };
			else if (Vacancies.nAgency == 3094)
					 strBranches = new string[] { "Nottingham", "Derby", "Leicester", "Warrington", "Manchester", "Birmingham", "Sheffield", "Newcastle" };
			else
					 strBranches = new string[] { "Barnsley", "Hull", "Liverpool", "Newcastle", "Portsmouth", "Stoke", 
				              "Warrington", "London & South East – Primary", "London & South East – Secondary", 
						      "London & South East – SEN/TA", "London & South East – Nursery", "International", "Cardiff" };
			Root = new RootElement("Branch");
			Section sec = new Section ("Please select your Branch");
			// The list order sets the index passed below, so reordering a list changes the numbers
			// stored in nBranch.
			for (int i = 0; i < strBranches.Length; i++) 
			{
				// radio is declared before the delegate so the closure reads the element built just
				// below.
				RadioElement3 radio = null;
				Action a = delegate {
					Vacancies.nBranch = radio.nIdx;
					SetResult(Result.Ok, new Intent());
					Finish();
				};
				// The index passed is i+1, so the first branch of each list is given 1; nIdx is
				// read back from the element when it is chosen.
				radio = new RadioElement3(strBranches[i], i+1, a);
				sec.Add(radio);
			}
			Root.Add(sec);
		}
	}	
}
