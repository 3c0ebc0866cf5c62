/*
 * Shows a form holding a current job title, two address lines, a town, a post code and two radio
 * choices, eligibility and sector. Each field starts from the value stored in NSUserDefaults under
 * its own key, and OnPause writes all seven values back under the same keys. The elements are
 * static fields, so they are built once per process and shared by every instance of the activity.
 * InitializeRoot places those same element objects into a new RootElement on each OnCreate.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;
using Android.Graphics;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Android.Content;
using Android.Graphics.Drawables;
namespace belreria
{
	[Activity(Label = "", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
	public class ExtraDetails : DialogActivity
	{
		/// <summary>
		/// Because the field is static, the stored value is read only once, when the class is first
		/// initialised. Later visits to the screen show the element's current Value.
		/// </summary>
		static  EntryElement CurentJobTitle = new EntryElement("Current job title", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
		static  EntryElement Address1 = new EntryElement("Address One",NSUserDefaults.StandardUserDefaults.StringForKey("Address1"));
		static  EntryElement Address2 = new EntryElement("Address Two", NSUserDefaults.StandardUserDefaults.StringForKey("Address2"));
		static  EntryElement Town =new EntryElement("Town", NSUserDefaults.StandardUserDefaults.StringForKey("Town"));
		static  EntryElement PostCode=new EntryElement("Post Code",NSUserDefaults.StandardUserDefaults.StringForKey("PostCode"));
		
		/// <summary>
		/// The string is the group key that the RadioElements below carry: "el" here and "del" for
		/// Sector. The int is the index of the selected item, so a stored 2 selects "None of the
		/// above".
		/// </summary>
		static MonoDroid.Dialog.RadioGroup Eligibility=new MonoDroid.Dialog.RadioGroup("el",NSUserDefaults.StandardUserDefaults.IntForKey("Eligibility"));
		static MonoDroid.Dialog.RadioGroup Sector=new MonoDroid.Dialog.RadioGroup("del",NSUserDefaults.StandardUserDefaults.IntForKey("Sector"));
	
		protected override void OnCreate (Bundle bundle)
		{		       
			// Builds Root before base.OnCreate runs, so the element tree already exists when the
			// base class performs its own creation.
			InitializeRoot();
			base.OnCreate(bundle);
		}

		/// <summary>The screen's values go back to the settings its elements start from.</summary>
		protected override void OnPause()
		{
			NSUserDefaults.StandardUserDefaults.SetString(CurentJobTitle.Value, "CJobTitle");
			NSUserDefaults.StandardUserDefaults.SetString(Address1.Value, "Address1");
			NSUserDefaults.StandardUserDefaults.SetString(Address2.Value, "Address2");
			NSUserDefaults.StandardUserDefaults.SetString(Town.Value, "Town");
			NSUserDefaults.StandardUserDefaults.SetString(PostCode.Value, "PostCode");
			// Selected is the zero-based index of the chosen RadioElement. It is saved as an int
			// so that IntForKey in the field initialiser can restore it.
			NSUserDefaults.StandardUserDefaults.SetInt(Eligibility.Selected, "Eligibility");
			NSUserDefaults.StandardUserDefaults.SetInt(Sector.Selected, "Sector");
			base.OnPause();
		}
		void InitializeRoot()
		{
			
			Root = new RootElement("Extra Details") {
				new Section (string.Empty){
					CurentJobTitle,
					Address1,
					Address2,
					Town,
					PostCode,
					new RootElement("Eligibility",Eligibility){                 
						new Section (){
					// Each RadioElement carries its group's key, and its position in the section
					// is the index held in Eligibility.Selected.
					new RadioElement("Right of Abode (UK/EU citizenship","el"),
					new RadioElement("Visa/Working permit with at least 2 years remaining","el"),
					new RadioElement("None of the above","el")    

					}
					},
					new RootElement("Sector",Sector){                 
						new Section (){
					// There are seven sector choices: index 0 is "Hotels" and index 6 is "No
					// selection". That index is what gets saved under "Sector".
					new RadioElement("Hotels","del"),
					new RadioElement("Bar & Club","del"),
					new RadioElement("Contract Catering","del"),    
					new RadioElement("Leisure","del"),  
					new RadioElement("Pub","del"),  
					new RadioElement("Retail","del"),    
					new RadioElement("No selection","del")  

					}
					}

				}
			};
		}		
		
	}
}
