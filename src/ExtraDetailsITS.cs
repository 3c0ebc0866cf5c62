/*
 * Builds a grouped checklist from the asset '3084Extra.txt'. After a skipped first line, a line
 * starting with '!' opens a group and any other line adds a toggle to the latest group. A toggle's
 * running index is its NSUserDefaults key, so its state is restored on build and saved on stop. On
 * stop, the enabled items are also joined into Vacancies.strExtra.
 */
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.OS;
using MonoDroid.Dialog;
using Vici.CoolStorage;
using datamap;
using Android.Text;

using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Content;
using Android.Views;


namespace belreria
{
	[Activity(Label = "", WindowSoftInputMode = SoftInput.AdjustPan)]					

	public class ExtraDetailsITS : DialogActivity
	{
		private RadioElement3 rad;
		private Section main;
		public int nGroups;
		RootElement group;
		Section groupSection;

		/// <summary>
		/// Holds the toggles in file order, so position i equals the key each toggle was read with.
		/// </summary>
		List<RadioElement3> all = new List<RadioElement3>();

		public ExtraDetailsITS() : base()
		{}
		protected override void OnCreate (Bundle bundle)
		{
			
			InitializeRoot();
			base.OnCreate (bundle);
			// Back finishes the screen and hands its result over then, before OnStop runs.
			SetResult(Result.Ok, new Intent());
		}
		protected override void OnStop()
		{
			string str = string.Empty;
			Vacancies.strExtra = string.Empty;

			// With toggle 'A' in group 'G' on and 'B' off, str becomes 'G-A,', with the trailing
			// comma kept.
			for (int i=0; i < all.Count; i++)
			{
				if (all[i].bOn)
					str = str + all[i].Group+"-"+all[i].Caption + ",";

				NSUserDefaults.StandardUserDefaults.SetBool(all[i].bOn, i.ToString());
			}

			Vacancies.strExtra = str;

			SetResult(Result.Ok, new Intent());
			base.OnStop();
		}

		private void InitializeRoot() 
		{
			Root = new RootElement("Tickets / Qualifications");
			StreamReader strm = new StreamReader(this.Assets.Open("3084Extra.txt"));
			string str = strm.ReadLine ();

			main = new Section();
			Root.Sections.Add(main);
			int count = 0;
			while (!strm.EndOfStream) {
				str = strm.ReadLine();
				// Lines must be non-empty, and a '!' line must come before any item, as items go
				// into the current groupSection.
				if (str[0] == '!')
				{
					nGroups++;
					group = new RootElement(str.Substring(1), new RadioGroup("tst",-1));
					groupSection = new Section();
					group.Add(groupSection);
					main.Elements.Add (group);				
				}
				if (str[0] != '!')
				{					
					rad = new RadioElement3(str, count,  null);
					all.Add (rad);
					groupSection.Elements.Add (rad);				
					rad.Group = group.Caption;
					try {
						rad.bOn = NSUserDefaults.StandardUserDefaults.BoolForKey(count.ToString());
					} catch {
						rad.bOn = false;
					}
					count++;
				}
			}

			strm.Close();
		}
    }                	
}
