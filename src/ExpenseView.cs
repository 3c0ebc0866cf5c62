/*
 * Edits one expense line of the current claim: a form for description, date, price or miles,
 * quantity and VAT, plus a list of receipt images taken with the camera or picked from the
 * gallery. OnCreate fills the form either from the stored line at category Vacancies.ExpenseCatID
 * and row Vacancies.ExpenseRow, when the bEdit extra is true, or with blank values. Either way it
 * works on a separate Expense object until Save. CalcVat turns the typed text into numbers, and
 * MakeRoot rebuilds the element tree. Each accepted image result rebuilds the tree and then
 * re-adds one button per receipt. Save writes the line back, sorts the category by date and
 * returns Ok; Delete removes the line and reports its row as a negative number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MonoDroid.Dialog;
using Vici.CoolStorage;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;

namespace belreria
{
	[Activity (Label="", WindowSoftInputMode = SoftInput.AdjustPan)]			
	public class ExpenseView : DialogActivity
	{
		/// <summary>
		/// Working expense bound to the form. In edit mode OnCreate replaces it with an Expense
		/// built from the stored line, so the stored line changes only when SaveExpense writes this
		/// object into its slot.
		/// </summary>
		public datamap.Expense expense = new datamap.Expense ();
		/// <summary>
		/// The stored line being edited, or null for a new one. Delete removes this object and its
		/// receipt files from the category.
		/// </summary>
		datamap.Expense localexpense;
		datamap.ExpenseClaim catlist = Vacancies.ExpenseClaim;
		/// <summary>
		/// The form elements are static, so their values outlive the activity and are shared by
		/// every instance. That is why OnCreate sets each of them in both the edit and the new
		/// branch.
		/// </summary>
		public static EntryElement shiftDescription = new EntryElement ("Description", string.Empty,Resource.Layout.multilinelistitem);
		public static EntryElement Qty = new EntryElement ("Qty", "1") { Numeric = true };
		public static EntryElement Price = new EntryElement ("Price", string.Empty){ Numeric = true, NumericDecimal = true };
		public static StringElement claimAmount = new StringElement ("Claim Amount", string.Empty);
		public static EntryElement vatAmount = new EntryElement ("Vat Amount", string.Empty){ Numeric = true, NumericDecimal = true };
		/// <summary>
		/// Created in OnCreate before MakeRoot places it in the form.
		/// </summary>
		public static StringElement eDate = null;
		/// <summary>
		/// Receipt section of the current tree. MakeRoot replaces it with an empty section each
		/// time, so callers must re-add the receipt buttons afterwards.
		/// </summary>
		public static Section secRec = null;
		/// <summary>
		/// Date given to the expense by CalcVat and SaveExpense; OnCreate resets it from the stored
		/// line or from Vacancies.ExpenseDate.
		/// </summary>
		public static DateTime dtlocal = Vacancies.ExpenseDate;
		/// <summary>
		/// Set by MakeRoot when the category is titled Mileage; a new expense takes this value in
		/// OnCreate.
		/// </summary>
		private bool bMileage = false;
		/// <summary>
		/// Request codes that tell OnActivityResult which launched screen is returning.
		/// </summary>
		public const int PickImageId = 1000;
		public const int TakeImageId = 2000;
		public const int ReceiptImageId = 3000;
		bool bDeleting = false;
		bool bSaving = false;
		bool bEdit;

		/// <summary>
		/// Makes a folder named after the current agency under the shared Pictures directory.
		/// Camera photos are written there, and Delete only removes receipt files whose folder
		/// matches it.
		/// </summary>
		private void CreateDirectoryForPictures ()
		{
			datamap.Agency agency = CSObject<datamap.Agency, int>.ReadSafe (Vacancies.nAgency);

			_dir = new Java.IO.File (
				Android.OS.Environment.GetExternalStoragePublicDirectory (
					Android.OS.Environment.DirectoryPictures), agency.Name);
			if (!_dir.Exists ()) {
				_dir.Mkdirs ();
			}
		}

		private bool IsThereAnAppToTakePictures ()
		{
			Intent intent = new Intent (Android.Provider.MediaStore.ActionImageCapture);
			IList<ResolveInfo> availableActivities = PackageManager.QueryIntentActivities (intent, PackageInfoFlags.MatchDefaultOnly);
			return availableActivities != null && availableActivities.Count > 0;
		}

		/// <summary>
		/// Resolves a content URI to a file path by reading the media Data column of the first row.
		/// Returns null when the query gives no cursor or no rows, and closes the cursor on both
		/// paths.
		/// </summary>
		public String getRealPathFromURI (Android.Net.Uri contentUri)
		{
			String[] proj = { MediaStore.Images.Media.InterfaceConsts.Data };
			ICursor cursor = ContentResolver.Query (contentUri, proj, null, null, null);
			if ((cursor != null) && (cursor.Count > 0)) {
				cursor.MoveToFirst ();
				int column_index = cursor
						.GetColumnIndex
						(MediaStore.Images.Media.InterfaceConsts.Data);
				string path = cursor.GetString (column_index);
				cursor.Close ();
				return path;
			}
			if (cursor != null) {
				cursor.Close ();
			}
			return null;

		}

		/// <summary>
		/// Only Ok results are handled; a cancelled camera, picker or receipt screen leaves the
		/// receipts unchanged. Each branch ends by rebuilding the tree with the current price text
		/// and re-adding a button per receipt, because MakeRoot starts an empty receipt section.
		/// </summary>
		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			switch (resultCode) {
			case Result.Ok:
				{
					// Picked image: the file name is the one generated when the picker was
					// launched. The path comes from the content resolver, falling back to the
					// URI's own path when the Data column gives nothing.
					if (requestCode == PickImageId && data != null) {
						Android.Net.Uri fileuri = data.Data;
						if (expense.Receipts == null) {
							expense.Receipts = new List<datamap.Receipt> ();
						}
						String pathFromURI = getRealPathFromURI (fileuri);
						if (String.IsNullOrEmpty (pathFromURI)) {
							pathFromURI = fileuri.Path;
						}
						bool fileexits = System.IO.File.Exists (pathFromURI);
						AlertDialog.Builder alert = new AlertDialog.Builder (this);
						alert.SetMessage (pathFromURI+ " = " + fileexits);
						alert.SetPositiveButton(Resource.String.ok, (a, b) => { });
						alert.Show ();


						expense.Receipts.Add (new datamap.Receipt () {FileName = strFileName,strPath = pathFromURI});
						// Price.Value is passed in because MakeRoot replaces the Price element and
						// would otherwise lose the typed text.
						MakeRoot (Price.Value);
						// strFile, strPath and e are declared inside the loop, so each click
						// handler captures its own receipt rather than the shared loop index.
						for (int i = 0; i < expense.Receipts.Count; i++) {
							string strFile = expense.Receipts[i].FileName;
							string strPath = expense.Receipts [i].strPath;
							ButtonElement btnReceipt = new ButtonElement (strFile, null);
							secRec.Add (btnReceipt);
							var e = expense.Receipts [i];
							btnReceipt.Click += () => {
								Vacancies.selected = e;
								Intent sendback = new Intent (this, typeof(showreceipt));
								sendback.PutExtra ("Filename", strFile);
								sendback.PutExtra ("Path", strPath);
								StartActivityForResult (sendback, ReceiptImageId);
							};
						}
						ReloadData ();
					}

					// Camera result: the photo was written to _file, which was chosen before the
					// capture was launched, so the path is built from that file and not from the
					// returned intent.
					if (requestCode == TakeImageId) {
						Intent mediaScanIntent = new Intent (Intent.ActionMediaScannerScanFile);
						Android.Net.Uri fileuri = Android.Net.Uri.FromFile (_file);
						String pathFromURI = getRealPathFromURI (fileuri);
						if (String.IsNullOrEmpty (pathFromURI)) {
							pathFromURI = fileuri.Path;
						}

						bool fileexits = System.IO.File.Exists (pathFromURI);
						AlertDialog.Builder alert = new AlertDialog.Builder (this);
						alert.SetMessage (pathFromURI+ " = " + fileexits);
						alert.SetPositiveButton(Resource.String.ok, (a, b) => { });
						alert.Show ();



						if (expense.Receipts == null) {
							expense.Receipts = new List<datamap.Receipt> ();
						}
						expense.Receipts.Add (new datamap.Receipt () {FileName = strFileName, strPath = pathFromURI});
						MakeRoot (Price.Value);
						for (int i = 0; i < expense.Receipts.Count; i++) {
							string strFile = expense.Receipts[i].FileName;
							string strPath = expense.Receipts [i].strPath;
							ButtonElement btnReceipt = new ButtonElement (strFile, null);
							secRec.Add (btnReceipt);
							var e = expense.Receipts [i];
							btnReceipt.Click += () => {
								Vacancies.selected = e;
								Intent sendback = new Intent (this, typeof(showreceipt));
								sendback.PutExtra ("Filename", strFile);
								sendback.PutExtra ("Path", strPath);
								StartActivityForResult (sendback, ReceiptImageId);
							};
						}
						ReloadData ();
					}

					// The receipt viewer returning Ok removes the receipt whose button was tapped,
					// which was recorded in Vacancies.selected before the viewer opened.
					if (requestCode == ReceiptImageId) {
						expense.Receipts.Remove (Vacancies.selected);
						MakeRoot (Price.Value);
						for (int i = 0; i < expense.Receipts.Count; i++) {
							string strFile = expense.Receipts[i].FileName;
							string strPath = expense.Receipts [i].strPath;
							ButtonElement btnReceipt = new ButtonElement (strFile, null);
							secRec.Add (btnReceipt);
							var e = expense.Receipts [i];
							btnReceipt.Click += () => {
								Vacancies.selected = e;
								Intent sendback = new Intent (this, typeof(showreceipt));
								sendback.PutExtra ("Filename", strFile);
								sendback.PutExtra ("Path", strPath);
								StartActivityForResult (sendback, ReceiptImageId);
							};
						}
						ReloadData ();
					}
				}
				break;
			}
		}

		protected override void OnStop ()
		{
			base.OnStop ();
		}

		/// <summary>
		/// Reads the form into the expense and derives the totals. Quantity is truncated to a whole
		/// number of at least 1: "2.7" gives 2, "0" gives 1, and unparseable text gives 1 and
		/// resets the field. Price is rounded to two places, and a parse failure gives 0. When vat
		/// is true and the VAT was not typed by the user, VAT is taken as the 20% share of a gross
		/// amount: Qty 2 at 6.50 gives NetAmount 13.00 and VAT 13.00/120*20 = 2.17.
		/// </summary>
		void CalcVat (bool vat)
		{
			expense.strDescription = shiftDescription.Value;
			expense.date = dtlocal;

			try {
				expense.Qty = (int)Convert.ToDecimal (Qty.Value);
				if (expense.Qty < 1) {
					expense.Qty = 1;
				}
			} catch (Exception) {
				expense.Qty = 1;
				Qty.Value = "1";
			}
			try {
				expense.Price = Math.Round (Convert.ToDecimal (Price.Value), 2);
				if (expense.Price < 0) {
					expense.Price = 0;
					Price.Value = string.Empty;
				}
				Price.Value = expense.Price.ToString ();
			} catch (Exception) {
				expense.Price = 0;
				Price.Value = string.Empty;
			}

			expense.NetAmount = Math.Round ((decimal)expense.Qty * expense.Price, 2);
			claimAmount.Value = expense.NetAmount == 0 ? string.Empty : expense.NetAmount.ToString ();
			if (vat && !expense.bSelfVat) {
				expense.VatAmount = expense.NetAmount == 0 ? 0 : Math.Round (expense.NetAmount / 120 * 20, 2);
				vatAmount.Value = expense.VatAmount == 0 ? string.Empty : expense.VatAmount.ToString ();
			}

			// Any VAT above 20% of the net amount is replaced by the derived figure: with
			// NetAmount 13.00, a typed 3.00 exceeds 2.60 and becomes 2.17.
			if (expense.VatAmount > expense.NetAmount * 0.2m) {
				expense.VatAmount = Math.Round (expense.NetAmount / 120 * 20, 2);
				vatAmount.Value = expense.VatAmount == 0 ? string.Empty : expense.VatAmount.ToString ();
			}


			// The VAT field text is the final source for VatAmount. Empty or unparseable text
			// leaves it at 0 and clears the field.
			try {
				expense.VatAmount = Convert.ToDecimal (vatAmount.Value);
				if (expense.VatAmount < 0) {
					vatAmount.Value = string.Empty;
					expense.VatAmount = 0;
				}
			} catch (Exception) {
				vatAmount.Value = string.Empty;
				expense.VatAmount = 0;
			}

		}

		/// <summary>
		/// Mileage lines need a valid vehicle; without one the vehicle screen opens and nothing is
		/// saved.
		/// </summary>
		private void SaveExpense ()
		{
			if (expense.bMileage && (catlist.Vehicle == null || !catlist.Vehicle.IsValid ())) {
				openVehicle.Invoke ();
				return;
			}


			// Edit mode writes the working expense over the stored one at its original row and
			// then re-sorts the category by date, so the line can move to another row.
			if (bEdit) {
				CalcVat (false);
				expense.date = dtlocal;
				catlist.m_Categories [nSection].m_Expenses [nRow] = expense;
				catlist.m_Categories [nSection].m_Expenses.Sort ((p1, p2) => DateTime.Compare (p1.date, p2.date));
			} else {
				CalcVat (false);
				expense.date = dtlocal;
				// A new line is added only once, and only if Valid passes. An invalid line returns
				// without saving or closing, so the form stays open.
				if (!catlist.m_Categories [nSection].m_Expenses.Contains (expense)) {
					if (expense.Valid ()) {
						catlist.m_Categories [nSection].AddExpense (expense, catlist);
						catlist.m_Categories [nSection].m_Expenses.Sort ((p1, p2) => DateTime.Compare (p1.date, p2.date));
						// ExpenseRow is set to the new line's index once the sort has run.
						Vacancies.ExpenseRow = catlist.m_Categories [nSection].m_Expenses.IndexOf (expense);
					} else {
						return;
					}
				}
			}

			if (expense.Receipts != null && expense.Receipts.Count > 0) {
				for (int i = 0; i < expense.Receipts.Count; i++) {
					expense.Receipts [i].bSaved = true;
				}
			}

			// Persists the claims and returns Ok, carrying the bEdit flag back to the caller.
			datamap.DefaultExpenses.Save ();
			Intent sendback = new Intent ();
			sendback.PutExtra ("bEdit", bEdit);
			SetResult (Result.Ok, sendback);
			Finish ();

		}

		/// <summary>
		/// Builds a fresh element tree for the current category and must be rerun whenever the
		/// receipt list changes. strPrice carries the price or miles text into the new Price
		/// element. Receipt buttons are not added here.
		/// </summary>
		private void MakeRoot (string strPrice = "")
		{

			ButtonElement calcvat = new ButtonElement ("Calculate Vat", null);
			ButtonElement takerec = new ButtonElement ("New Receipt", null);
			// New Receipt asks whether to take or pick a picture. Both choices set strFileName
			// before launching, and OnActivityResult later stores that name with the receipt.
			takerec.Click += () => {
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetMessage ("Do you want to take or pick a picture?");
				alert.SetPositiveButton (Resource.String.takepicture, (a, b) => {
					try
					{
						Intent imageIntent = new Intent (Android.Provider.MediaStore.ActionImageCapture);
						// The camera writes to a GUID-named .png inside the agency folder, passed
						// to it as the output URI.
						strFileName = string.Format ("{0}.png", Guid.NewGuid ());
						_file = new Java.IO.File (_dir, strFileName);
						imageIntent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
						StartActivityForResult(imageIntent, TakeImageId); 
					}
					catch (Exception)
					{

					}
				});
				alert.SetNegativeButton (Resource.String.pickpicture, (a, b) => {
					// Picking uses a get-content intent for any image type, shown through a
					// chooser, and stores a GUID-named .jpg as the receipt name.
					strFileName = string.Format ("{0}.jpg", Guid.NewGuid ());
					Intent = new Intent ();
					Intent.SetType ("image/*");
					Intent.SetAction (Intent.ActionGetContent);
					StartActivityForResult (Intent.CreateChooser (Intent, "Pick Picture"), PickImageId);
				});
				alert.Show ();

			};
		    secRec = new Section("Receipts");
			// Calculate Vat clears the user-typed flag, so CalcVat replaces the VAT with the
			// derived 20% share.
			calcvat.Click += () => {
				expense.bSelfVat = false;
				CalcVat(true);
			};

			// Opens the vehicle screen. It is used by the Vehicle button and by SaveExpense when a
			// mileage line lacks a valid vehicle.
			openVehicle = new Action (() => {
				Intent intent = new Intent (this, typeof(vehicledetails));
				StartActivity (intent);
			});

			bMileage = false;
			Title = Vacancies.ExpenseClaim.m_Categories [Vacancies.ExpenseCatID].strDescription;
			// The category title picks the layout. Mileage swaps the static Price field for a
			// whole-number "Miles" field and adds the vehicle button, with no quantity or VAT
			// rows.
			// The new field keeps the Enter handler of the one it replaces.
			if (Title == "Mileage") {
				Price = new EntryElement ("Miles", strPrice) { Numeric = true, KeyPress = Price.KeyPress };
				bMileage = true;
				ButtonElement selvehicle = new ButtonElement ("Vehicle", openVehicle);
				Root = new RootElement (Title) { new Section (string.Empty) { shiftDescription, eDate, Price, selvehicle, takerec }, 
					secRec
				};
			} else {
				Price = new EntryElement ("Price", strPrice) { Numeric = true, NumericDecimal = true, KeyPress = Price.KeyPress };
			
				Root = new RootElement (Title) { new Section (string.Empty) { shiftDescription, eDate, Price, Qty, claimAmount, vatAmount, calcvat,takerec }, 
					secRec
				};
			}
		}

		private Java.IO.File _dir;
		private Java.IO.File _file;
		string strFileName;
		Action openVehicle;
		int nSection;
		int nRow;

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			// _dir is set before any receipt can be taken, and eDate is created before MakeRoot
			// puts it into the section.
			CreateDirectoryForPictures ();
			eDate = new StringElement ("Date", DateTime.Today.ToString ());
			nSection = Vacancies.ExpenseCatID;
			nRow = Vacancies.ExpenseRow;
			MakeRoot (string.Empty);

			base.OnCreate (bundle);
			View layoutheader = FindViewById<View> (Resource.Id.viewheadbg);
			layoutheader.SetBackgroundColor (Vacancies.TintColor);

			Button btnSave = FindViewById<Button> (Resource.Id.shiftcommit);
			btnSave.SetTextSize (ComplexUnitType.Pt, 6);
			helper.ButtonColor (btnSave);
			btnSave.Visibility = ViewStates.Visible;
			btnSave.Click += (a, b) => {
				bSaving = true;
				SaveExpense ();
			
			};
			Button btnCancel = FindViewById<Button> (Resource.Id.shiftcancel);
			btnCancel.SetTextSize (ComplexUnitType.Pt, 6);
			helper.ButtonColor (btnCancel);
			btnCancel.Visibility = ViewStates.Visible;
			btnCancel.Click += (a, b) => {
				Intent sendback = new Intent ();
				SetResult (Result.Canceled, sendback);
				Finish ();
			};

			eDate.Value = Vacancies.ExpenseDate.ToString ("dd/MM/yyyy");

			// The bEdit extra from the starting intent chooses between editing the stored line at
			// nSection/nRow and starting a blank one. Only edit mode shows Delete.
			bEdit = Intent.GetBooleanExtra ("bEdit", false);
			if(bEdit) {
				Button btnDelete = FindViewById<Button> (Resource.Id.sd_shift_delete);
				btnDelete.SetTextSize (ComplexUnitType.Pt, 6);
				helper.ButtonColor (btnDelete);
				btnDelete.Visibility = ViewStates.Visible;
				btnDelete.Click += (a, b) => {
				
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("Delete this expense?");
					alert.SetPositiveButton(Resource.String.delete, (f, h) => {
						bDeleting = true;
						if (bEdit) {
							if (localexpense.Receipts != null && localexpense.Receipts.Count > 0) {
								for (int i = 0; i < localexpense.Receipts.Count; i++) {
									// Only the photos taken into the app's own folder are deleted; a picked
									// picture is the user's own file.
									if (System.IO.File.Exists (localexpense.Receipts [i].strPath) && System.IO.Path.GetDirectoryName (localexpense.Receipts [i].strPath) == _dir.AbsolutePath) {
										System.IO.File.Delete (localexpense.Receipts [i].strPath);
									}
								}
							}
							catlist.m_Categories [nSection].RemoveExpense (localexpense, catlist);
							datamap.DefaultExpenses.Save ();
						}
						// Receipts added during this session are also deleted when their files sit
						// in the agency folder.
						if (expense.Receipts != null && expense.Receipts.Count > 0) {
							for (int i = 0; i < expense.Receipts.Count; i++) {
								if (System.IO.File.Exists (expense.Receipts [i].strPath) && System.IO.Path.GetDirectoryName (expense.Receipts [i].strPath) == _dir.AbsolutePath) {
									System.IO.File.Delete (expense.Receipts [i].strPath);
								}
							}
						}

						Intent sendback = new Intent ();
						// The row is returned as -(row + 1), so even row 0 becomes negative: row 3
						// gives -4.
						Vacancies.ExpenseRow = -(Vacancies.ExpenseRow + 1);
						sendback.PutExtra ("bEdit", bEdit);
						SetResult (Result.Ok, sendback);
						Finish ();
				
					});
					alert.SetNegativeButton(Resource.String.cancel, (m, n) => { });
					alert.Show ();
				};

				// Loads the stored line and fills every static field from a new Expense built from
				// it.
				localexpense = catlist.m_Categories [nSection].m_Expenses [nRow];
				expense = new datamap.Expense (localexpense);
				Qty.Value = expense.Qty.ToString();
				Price.Value = expense.Price.ToString ();
				vatAmount.Value = expense.VatAmount.ToString();
				claimAmount.Value = expense.NetAmount.ToString();
				shiftDescription.Value = expense.strDescription;
				dtlocal = expense.date;
				eDate.Value = dtlocal.ToString ("dd/MM/yyyy");
			} else {
				localexpense = null;
				expense = new datamap.Expense ();
				Qty.Value = "1";
				Price.Value = string.Empty;
				vatAmount.Value = string.Empty;
				claimAmount.Value = string.Empty;
				shiftDescription.Value = string.Empty;
				// A new line takes the mileage flag that MakeRoot set from the category title.
				expense.bMileage = bMileage;
				dtlocal = Vacancies.ExpenseDate;
			}

		
			// Adds receipt buttons for a line loaded in edit mode, capturing per-receipt locals in
			// the same way as OnActivityResult.
			if (expense.Receipts == null) {
				expense.Receipts = new List<datamap.Receipt> ();
			}
			for (int i = 0; i < expense.Receipts.Count; i++) {
				string strFile = expense.Receipts[i].FileName;
				string strPath = expense.Receipts [i].strPath;
				ButtonElement btnReceipt = new ButtonElement (strFile, null);
				secRec.Add (btnReceipt);
				var e = expense.Receipts [i];
				btnReceipt.Click += () => {
					Vacancies.selected = e;
					Intent sendback = new Intent (this, typeof(showreceipt));
					sendback.PutExtra ("Filename", strFile);
					sendback.PutExtra ("Path", strPath);
					StartActivityForResult (sendback, ReceiptImageId);
				};
			}

			// Enter in Price or Qty recalculates, re-deriving VAT only when the VAT field already
			// shows a value. Handled stays false, so the key is not consumed.
			Price.KeyPress = (View.KeyEventArgs e) => {
				e.Handled = false;
				if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter) {
					CalcVat (!string.IsNullOrEmpty(vatAmount.Value));

				}
				return e.Handled;

			};
			Qty.KeyPress = (View.KeyEventArgs e) => {
				e.Handled = false;
				if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter) {
					CalcVat (!string.IsNullOrEmpty(vatAmount.Value));
				}
				return e.Handled;

			};
			// Enter in the VAT field takes the typed figure, capped at 20% of the net amount, and
			// marks it as user-set so that CalcVat keeps it. It then recomputes the totals and
			// consumes the key.
			vatAmount.KeyPress = (View.KeyEventArgs e) => {
				e.Handled = false;
				if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter) {
					try {
						expense.VatAmount = Convert.ToDecimal (vatAmount.Value);
						if (expense.VatAmount > expense.NetAmount * 0.2m) {
							expense.VatAmount = Math.Round (expense.NetAmount / 120 * 20, 2);
							vatAmount.Value = expense.VatAmount == 0 ? string.Empty : expense.VatAmount.ToString ();
						}
					} catch (Exception) {
						expense.VatAmount = 0;
						vatAmount.Value = string.Empty;
					}
					expense.bSelfVat = true;
					CalcVat (false);
					e.Handled = true;
				}
				return e.Handled;

			};

		}
	}
}
