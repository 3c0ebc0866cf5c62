/*
 * Holds a bitmap-shrinking helper and three screens from the expense flow. showreceipt displays
 * the image at the Path extra and answers Result.Ok when its delete button is pressed, or
 * Result.Canceled once it stops without a delete. claimdetails and vehicledetails are
 * MonoDroid.Dialog forms that copy their entries into Vacancies.ExpenseClaim when submitted. They
 * call DefaultExpenses.Save only once the claim details are confirmed or the vehicle is valid.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Vici.CoolStorage;
using datamap;
using MonoDroid.Dialog;
using Android.Graphics;

namespace belreria { 
    public static class BitmapHelpers
        {
        /// <summary>
        /// Extension on a file path that reads the image size without decoding pixels, then decodes
        /// a subsampled copy. A requested width or height of 0 can make the integer division below
        /// throw DivideByZeroException.
        /// </summary>
        public static Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
            {
            // First we get the the dimensions of the file on disk
            BitmapFactory.Options options;
            options = new BitmapFactory.Options { InJustDecodeBounds = true };
            // With InJustDecodeBounds set, DecodeFile fills only OutWidth and OutHeight and
            // returns no bitmap.
            BitmapFactory.DecodeFile(fileName, options);

            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;


            // Next we calculate the ratio that we need to resize the image by
            // in order to fit the requested dimensions.
            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
                {
                // Example: a 4000 x 3000 image fit to 800 x 600 is wider than tall, so the factor
                // is 3000 / 600 = 5. A quotient below 1, such as 0 for a 2000 x 500 image into
                // 1000 x 1000, is taken by BitmapFactory as 1.
                inSampleSize = outWidth > outHeight
                                   ? outHeight / height
                                   : outWidth / width;
                }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            // Cleared so the second DecodeFile returns real pixels, reusing the same options with
            // the sample size.
            options.InJustDecodeBounds = false;
            Bitmap resizedBitmap = BitmapFactory.DecodeFile(fileName, options);

            return resizedBitmap;
            }
        }
		
	[Activity(Label = "Receipt")]
	public class showreceipt:ActivityA
		{		
		private String strFilename;
		private String strPath;
         private ImageView _imageView;
		/// <summary>
		/// Set only by the delete button, before Finish, so the OnStop that follows does not
		/// replace the Ok result with Canceled.
		/// </summary>
		private bool bDelete;
		protected override void OnStop()
			{
			base.OnStop();
			// Any stop without a delete, such as the user leaving the screen, ends the activity
			// with Canceled.
			if (!bDelete)
				{
				Intent result = new Intent();
				SetResult(Android.App.Result.Canceled, result);
				Finish();
				}
			}
		
		protected override void OnCreate(Android.OS.Bundle bundle)
			{			
			if (global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.Honeycomb)
			RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
		
			SetContentView(Resource.Layout.ImageView);
			
			// Filename is used only as the caption; the image itself comes from Path.
			strFilename = Intent.GetStringExtra("Filename");
			strPath = Intent.GetStringExtra("Path");
			View layoutheader = FindViewById<View>(belreria.Resource.Id.relTop);
					layoutheader.SetBackgroundColor(Vacancies.TintColor);
			
			Caption = strFilename;
			base.OnCreate(bundle);
			Android.Widget.Button btnDelete = FindViewById<Android.Widget.Button>(Resource.Id.DeleteBut);
 btnDelete.SetTextSize(Android.Util.ComplexUnitType.Mm, 6);
            helper.ButtonColor(btnDelete);
    	btnDelete.Visibility = Android.Views.ViewStates.Visible;
	           btnDelete.Click += ((a,b) => 
	           {
			   bDelete = true;
			 	Intent result = new Intent();
				SetResult(Android.App.Result.Ok, result);
				Finish();
	           });
			
						
		    _imageView = FindViewById<ImageView>(Resource.Id.imageView1);
            
			// Path is parsed as a URI and handed to the ImageView as is, without resizing.
			_imageView.SetImageURI(global::Android.Net.Uri.Parse(strPath));
			}
		}
	
    [Activity(Label = "", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
    public class claimdetails : DialogActivity
        {                       
  
        protected override void OnCreate(Bundle bundle)
            {
            // The form edits claim.ClaimDetails directly, and nothing is written until Done1 is
            // pressed.
            datamap.ExpenseClaim claim = Vacancies.ExpenseClaim;

            MonoDroid.Dialog.EntryElement Title = new MonoDroid.Dialog.EntryElement("Job Title", claim.ClaimDetails.strTitle, Resource.Layout.newworkentry);
            MonoDroid.Dialog.EntryElement Worksite = new MonoDroid.Dialog.EntryElement("Worksite", claim.ClaimDetails.strAddress, Resource.Layout.newworkentry);
            MonoDroid.Dialog.DateElement WorksiteDate = new MonoDroid.Dialog.DateElement("Worksite Start Date", claim.ClaimDetails.date);
            // The tick starts cleared on each visit, so the details must be confirmed afresh each
            // time.
            MonoDroid.Dialog.CheckboxElement Check = new MonoDroid.Dialog.CheckboxElement("Tick to confirm these details", false);

            Root = new MonoDroid.Dialog.RootElement("Claim Details") {
                    new MonoDroid.Dialog.Section("") {
                        Title,
                        Worksite,
                        WorksiteDate,
                        Check
                    }};
            
            
            base.OnCreate(bundle);

			View layoutheader = FindViewById<View>(belreria.Resource.Id.relTop);
					layoutheader.SetBackgroundColor(Vacancies.TintColor);
			
            
Android.Widget.Button submit = FindViewById<Android.Widget.Button>(Resource.Id.Done1);
           submit.SetTextSize(Android.Util.ComplexUnitType.Mm, 6);
            helper.ButtonColor(submit);
    	submit.Visibility = Android.Views.ViewStates.Visible;
	           submit.Click += ((a,b) =>
	           {
			   // All entries are copied before IsConfirmed is checked, so an unconfirmed submit
			   // leaves the edits on ClaimDetails but neither saves nor closes the form.
			   claim.ClaimDetails.bConfirmed = Check.Value;
			   claim.ClaimDetails.strTitle = Title.Value;
			   claim.ClaimDetails.strAddress = Worksite.Value;
			   claim.ClaimDetails.date = WorksiteDate.DateValue;
			   if(claim.ClaimDetails.IsConfirmed() == true)
			   	{
			   	  	// lasttime is stamped with the current time just before the claim is saved.
			   	  	Vacancies.lasttime = DateTime.Now;
                    DefaultExpenses.Save();
                    Finish();
			   	}
	           });

            }
        }
		
	[Activity(Label = "", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan)]
	public class vehicledetails:DialogActivity
		{
		
		protected override void OnCreate(Bundle bundle)
			{
			// A vehicle is created on first use so the entries below can read its fields.
			if(Vacancies.ExpenseClaim.Vehicle == null)
				{
				Vacancies.ExpenseClaim.Vehicle = new Vehicle();
				}
				
			MonoDroid.Dialog.EntryElement Make = new MonoDroid.Dialog.EntryElement("Make", Vacancies.ExpenseClaim.Vehicle.strMake, Resource.Layout.newworkentry);
			MonoDroid.Dialog.EntryElement Model = new MonoDroid.Dialog.EntryElement("Model", Vacancies.ExpenseClaim.Vehicle.strModel, Resource.Layout.newworkentry);
			// Engine and Milometer are shown as the ToString of their stored numbers and parsed
			// back on submit.
			MonoDroid.Dialog.EntryElement Engine = new MonoDroid.Dialog.EntryElement("Engine CC", (Vacancies.ExpenseClaim.Vehicle.EngineCC).ToString()){Numeric=true};
			MonoDroid.Dialog.EntryElement Reg = new MonoDroid.Dialog.EntryElement("Registration No", Vacancies.ExpenseClaim.Vehicle.strReg, Resource.Layout.newworkentry);
			MonoDroid.Dialog.EntryElement Milo = new MonoDroid.Dialog.EntryElement("Milometer", (Vacancies.ExpenseClaim.Vehicle.Milometer).ToString()){Numeric=true};

			Root = new MonoDroid.Dialog.RootElement("Vehicle Details") {
					new MonoDroid.Dialog.Section("") {
						Make,
						Model,
						Engine,
						Reg,
						Milo
					}};


			base.OnCreate(bundle);
			
			View layoutheader = FindViewById<View>(belreria.Resource.Id.relTop);
					layoutheader.SetBackgroundColor(Vacancies.TintColor);
			
			Android.Widget.Button submit = FindViewById<Android.Widget.Button>(Resource.Id.Done1);
           submit.SetTextSize(Android.Util.ComplexUnitType.Mm, 6);
            helper.ButtonColor(submit);
    	submit.Visibility = Android.Views.ViewStates.Visible;
	           submit.Click += ((a,b) =>
	           {
			   // Text fields are copied before the numbers are parsed, so they stay changed even
			   // if parsing fails below.
			   Vacancies.ExpenseClaim.Vehicle.strMake = Make.Value;
			   Vacancies.ExpenseClaim.Vehicle.strModel = Model.Value;
			   Vacancies.ExpenseClaim.Vehicle.strReg = Reg.Value;
			   // Convert.ToInt32 returns 0 for a null value but throws on empty or non-numeric
			   // text or on values outside int range; such input is not taken and the form stays.
			   try
			   	{
			   	Vacancies.ExpenseClaim.Vehicle.EngineCC = Convert.ToInt32(Engine.Value);
			   	Vacancies.ExpenseClaim.Vehicle.Milometer = Convert.ToInt32(Milo.Value);
			   	}
			   catch (Exception)
			   	{
			   	return;
			   	}
			
			   
			   // Save and close happen only for a vehicle that passes IsValid; otherwise the form
			   // stays open with the entered values already on Vehicle.
			   if(Vacancies.ExpenseClaim.Vehicle.IsValid() == true)
			   	{
					
                    DefaultExpenses.Save();
                    Finish();
			   	
			   	}
	           });

            }
		}
}
