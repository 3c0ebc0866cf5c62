/*
 * Edits PAYE tax settings in a MonoDroid.Dialog form and keeps them in NSUserDefaults. Both the
 * field initializers and OnCreate build every element from the stored values, so each time the
 * form opens it shows what was last saved. InitializeRoot then arranges those elements into
 * sections before base.OnCreate. Pressing Done1 writes each element back under its key, returns
 * Result.Ok with an empty Intent and closes the form; leaving any other way saves nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MonoDroid.Dialog;
using Android.Graphics;

namespace belreria { 
	[Activity(WindowSoftInputMode=Android.Views.SoftInput.AdjustPan, Label="")]			
	public class payesettings:DialogActivity
    {
          /// <summary>
          /// Margin, Hours and Expenses accept decimal input; their text is stored and restored as
          /// strings under Margin, Hours and Expense, not as parsed numbers.
          /// </summary>
          private MonoDroid.Dialog.EntryElement Margin = new MonoDroid.Dialog.EntryElement("Margin", NSUserDefaults.StandardUserDefaults.StringForKey("Margin")){NumericDecimal=true,Numeric = true};
          private MonoDroid.Dialog.EntryElement Hours = new MonoDroid.Dialog.EntryElement("Hours per week", NSUserDefaults.StandardUserDefaults.StringForKey("Hours")){NumericDecimal=true,Numeric = true};
          private MonoDroid.Dialog.EntryElement Expenses = new MonoDroid.Dialog.EntryElement("Expense Amount", NSUserDefaults.StandardUserDefaults.StringForKey("Expense")){NumericDecimal=true,Numeric = true};
          /// <summary>
          /// Stored as an int: 1 shows as on, and any other stored value shows as off.
          /// </summary>
          private static MonoDroid.Dialog.BooleanElement Monthly = new MonoDroid.Dialog.BooleanElement("Monthly Calculation", NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1);
          /// <summary>
          /// TaxCode sets Numeric without NumericDecimal, unlike the three decimal entries.
          /// </summary>
          private static MonoDroid.Dialog.EntryElement TaxCode =  new MonoDroid.Dialog.EntryElement("Tax Code", NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode")){Numeric = true};

          /// <summary>
          /// Each RadioGroup starts on the stored index, which selects the RadioElement at that
          /// position in its section, e.g. an Age of 2 selects "16-17".
          /// </summary>
          private static MonoDroid.Dialog.RadioGroup Age = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("Age"));
          private static MonoDroid.Dialog.RadioGroup CIS = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("CIS"));
          private static MonoDroid.Dialog.RadioGroup TL = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("tln"));
          private static MonoDroid.Dialog.RadioGroup NL = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("nln"));

        protected override void OnCreate(Bundle bundle)
        {
            // These static fields are shared by all instances, so they are rebuilt here from the
            // stored values rather than relying on the one-time initializers above.
            Monthly = new MonoDroid.Dialog.BooleanElement("Monthly Calculation", NSUserDefaults.StandardUserDefaults.IntForKey("Monthly") == 1);
            TaxCode = new MonoDroid.Dialog.EntryElement("Tax Code", NSUserDefaults.StandardUserDefaults.StringForKey("TaxCode")) { Numeric = true };

            Age = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("Age"));
            CIS = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("CIS"));

            Margin = new MonoDroid.Dialog.EntryElement("Margin", NSUserDefaults.StandardUserDefaults.StringForKey("Margin")) { NumericDecimal = true, Numeric = true };
            Hours = new MonoDroid.Dialog.EntryElement("Hours per week", NSUserDefaults.StandardUserDefaults.StringForKey("Hours")) { NumericDecimal = true, Numeric = true };
            Expenses = new MonoDroid.Dialog.EntryElement("Expense Amount", NSUserDefaults.StandardUserDefaults.StringForKey("Expense")) { NumericDecimal = true, Numeric = true };

            TL = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("tln"));
            NL = new MonoDroid.Dialog.RadioGroup("desert", NSUserDefaults.StandardUserDefaults.IntForKey("nln"));
            
            // Root is built from the fresh elements and assigned before base.OnCreate, the same
            // order claimdetails and vehicledetails use.
            InitializeRoot();			
            base.OnCreate(bundle);
			
			// Done1 is looked up after base.OnCreate, as in the other dialog forms.
			Android.Widget.Button btnSubmit = FindViewById<Android.Widget.Button>(Resource.Id.Done1);
		btnSubmit.SetTextSize(Android.Util.ComplexUnitType.Mm, 6);
          helper.ButtonColor(btnSubmit);
	    	btnSubmit.Visibility = Android.Views.ViewStates.Visible;
	           btnSubmit.Click += ((a,b) =>
	           {
			    // SetString and SetInt take the value first and the key second.
			    NSUserDefaults.StandardUserDefaults.SetString(Expenses.Value, "Expense");
              NSUserDefaults.StandardUserDefaults.SetString(Hours.Value, "Hours");
              NSUserDefaults.StandardUserDefaults.SetString(Margin.Value, "Margin");
              
              NSUserDefaults.StandardUserDefaults.SetString(TaxCode.Value, "TaxCode");
              // Stored as 1 for on and 0 for off, matching the == 1 test used when loading.
              NSUserDefaults.StandardUserDefaults.SetInt(Monthly.Value == false ? 0 : 1, "Monthly");

              // Selected is the index of the chosen RadioElement; storing it under the key it was
              // read from restores the choice next time.
              NSUserDefaults.StandardUserDefaults.SetInt(Age.Selected, "Age");
              NSUserDefaults.StandardUserDefaults.SetInt(CIS.Selected, "CIS");
              
              NSUserDefaults.StandardUserDefaults.SetInt(NL.Selected,"nln");
              NSUserDefaults.StandardUserDefaults.SetInt(TL.Selected,"tln");
        
                  // Besides the indexes under tln and nln, each group's SelectedValue is kept
                  // under TL and NIL; this form reads only the indexes back.
                  NSUserDefaults.StandardUserDefaults.SetString(TL.SelectedValue, "TL");
                NSUserDefaults.StandardUserDefaults.SetString(NL.SelectedValue, "NIL");
                  
                  
               // The caller gets only Result.Ok; the settings themselves travel through
               // NSUserDefaults.
               Intent result = new Intent();
                SetResult(Android.App.Result.Ok, result);
                Finish();

	           });
			
		
		}	
			
	/// <summary>
	/// Builds the form tree from the current element fields, so it must run after OnCreate has
	/// rebuilt them; otherwise the form would show the static initializers' values.
	/// </summary>
	void InitializeRoot() 
          { 
              Root = new MonoDroid.Dialog.RootElement("PAYE Settings") { 
                  new MonoDroid.Dialog.Section("Tax Information") {
                    Monthly,
                    TaxCode,
                    new MonoDroid.Dialog.RootElement("Tax Letter", TL){
                        new MonoDroid.Dialog.Section {
                         // Element order sets the stored index: L is 0 through Y at 7 for the tax
                         // letter.
                         new MonoDroid.Dialog.RadioElement("L","xdesert"),
                         new MonoDroid.Dialog.RadioElement("D0", "xdesert"),
                         new MonoDroid.Dialog.RadioElement("D","xdesert"),
                         new MonoDroid.Dialog.RadioElement("K","xdesert"),
                         new MonoDroid.Dialog.RadioElement("NT","xdesert"),
                         new MonoDroid.Dialog.RadioElement("BR","xdesert"),
                         new MonoDroid.Dialog.RadioElement("T","xdesert"),
                         new MonoDroid.Dialog.RadioElement("Y","xdesert")
                        }
                    }, 
                    new MonoDroid.Dialog.RootElement("NI Letter", NL){
                        new MonoDroid.Dialog.Section{
                            // Indexes run from A at 0 to S at 8.
                            new MonoDroid.Dialog.RadioElement("A","desert"),
                            new MonoDroid.Dialog.RadioElement("B","desert"),
                            new MonoDroid.Dialog.RadioElement("C","desert"),
                            new MonoDroid.Dialog.RadioElement("D","desert"),
                            new MonoDroid.Dialog.RadioElement("E","desert"),
                            new MonoDroid.Dialog.RadioElement("G","desert"),
                            new MonoDroid.Dialog.RadioElement("J","desert"),
                            new MonoDroid.Dialog.RadioElement("L","desert"),
                            new MonoDroid.Dialog.RadioElement("S","desert")
                    }
                    },
                      new MonoDroid.Dialog.RootElement("Age", Age){
				       new MonoDroid.Dialog.Section{
                            // Adult is 0 and Apprentice is 3.
                            new MonoDroid.Dialog.RadioElement("Adult","desert"),
                            new MonoDroid.Dialog.RadioElement("18-20","desert"),
                            new MonoDroid.Dialog.RadioElement("16-17","desert"),
                            new MonoDroid.Dialog.RadioElement("Apprentice","desert")
                    }
                },
                    Hours, 
                    Expenses,
                    new MonoDroid.Dialog.RootElement("CIS Percentage", CIS){
                       new MonoDroid.Dialog.Section{
                            // Index 0 is 20% and 1 is 30%.
                            new MonoDroid.Dialog.RadioElement("20%","desert"),
                            new MonoDroid.Dialog.RadioElement("30%","desert")
                    }
                }
                  },  
                      new MonoDroid.Dialog.Section("Umbrella company") {Margin}
              }; 
          }
        
		}
}
