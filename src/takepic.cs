/*
 * Lets the user either photograph with a camera app or pick an existing image, then uploads the
 * chosen file with WebClient.UploadFile. The upload URL is built from Vacancies.strAPI, the agency
 * number and Vacancies.strGUID. OnCreate reads the "Take" int from NSUserDefaults, and only when
 * it is 0 does it create the pictures folder and show the take-or-pick dialog; each button sets it
 * to 1 once the camera or chooser has started. OnActivityResult finishes the activity on any
 * non-Ok result. Otherwise it resolves a file path and uploads on a thread-pool thread, posting
 * the progress and outcome dialogs back to the UI thread. A success or an empty reply sets "Take"
 * back to 0, while an exception leaves it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.IO;
using System.Threading;


namespace belreria
{
	[Activity (Label = "takepic")]			
	public class takepic : ActivityA
	{
		/// <summary>
		/// _dir is set by CreateDirectoryForPictures and is left unchanged if the agency record is
		/// not found. _file is the camera output file, read again in OnActivityResult for
		/// TakeImageId.
		/// </summary>
		Java.IO.File _dir;
		Java.IO.File _file;	
		string strFileName;
		/// <summary>
		/// PickImageId and TakeImageId are request codes passed to StartActivityForResult and
		/// matched in OnActivityResult's switch.
		/// </summary>
		public const int PickImageId = 1000;
		public const int TakeImageId = 2000;
		public const int ReceiptImageId = 3000;
		/// <summary>
		/// Dialog id 1 is the take-or-pick prompt opened by ShowDialog(1); any other id goes to the
		/// base class.
		/// </summary>
		protected override Dialog OnCreateDialog (int id)
		{
			switch (id) {
			case 1:

				AlertDialog.Builder builder=new AlertDialog.Builder(this);
				builder.SetMessage("Do you want to take or pick a picture?");
				builder.SetPositiveButton(Resource.String.pic,delegate(object sender,DialogClickEventArgs e){
					try{
						// The camera app is told to write to a new GUID-named .png inside _dir.
						// OnActivityResult then finds the picture through _file rather than
						// through the returned Intent.
						Intent intent = new Intent(MediaStore.ActionImageCapture);	
						intent.AddFlags(ActivityFlags.ClearTop);
						intent.AddFlags(ActivityFlags.ClearWhenTaskReset);
						strFileName =  String.Format("{0}.png", System.Guid.NewGuid());
						_file = new Java.IO.File(_dir, strFileName );
						intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
						StartActivityForResult(intent, TakeImageId);
						// Setting "Take" to 1 after launching stops a later OnCreate from showing
						// the dialog again. If launching throws, the catch stores 0 instead.
						NSUserDefaults.StandardUserDefaults.SetInt(1, "Take");
					}
					catch(Exception ex)
					{
						NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
					}
				});

				builder.SetNegativeButton(Resource.String.pick,delegate(object sender,DialogClickEventArgs e){
					try
					{
						strFileName = String.Format("{0}.png", System.Guid.NewGuid());
						Intent imageIntent = new Intent(Intent.ActionGetContent,MediaStore.Images.Media.ExternalContentUri);
						imageIntent.SetType("image/*");
						StartActivityForResult(Intent.CreateChooser(imageIntent, "Pick Picture"),PickImageId);
						NSUserDefaults.StandardUserDefaults.SetInt(1, "Take");
					}
					catch(Exception exc)
					{
						NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
					}
				});
				return builder.Create();
			}
			return base.OnCreateDialog(id);
		}
		/// <summary>
		/// True when at least one activity resolves ACTION_IMAGE_CAPTURE with MATCH_DEFAULT_ONLY.
		/// OnCreate shows the dialog only in that case.
		/// </summary>
		private bool IsThereAnAppToTakePictures() {
			Intent intent = new Intent(MediaStore.ActionImageCapture);
			IList<Android.Content.PM.ResolveInfo> availableActivities = PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
			return availableActivities != null && availableActivities.Count > 0;
		}	
		void CreateDirectoryForPictures ()
		{

			// Pictures go into a folder named after the agency under the public Pictures
			// directory, which Mkdirs creates along with any missing parents. If ReadSafe returns
			// null, _dir is left unchanged.
			datamap.Agency objAgency = datamap.Agency.ReadSafe(Vacancies.nAgency);
			if(objAgency!=null)
			{
			_dir = new Java.IO.File(
				Android.OS.Environment.GetExternalStoragePublicDirectory(
					Android.OS.Environment.DirectoryPictures), objAgency.Name);
			if (!_dir.Exists())
			{
				_dir.Mkdirs();
			}
			}
		}
		void TakeAPicture (object sender, EventArgs eventArgs)
		{
			ShowDialog (1);
		}
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The value -1 stays when the read throws, and since only 0 opens the folder and
			// dialog steps, a failed read does neither.
			int key=-1;
			try{
				key=NSUserDefaults.StandardUserDefaults.IntForKey("Take");
			}
			catch(Exception ex){
				AlertDialog.Builder builder1=new AlertDialog.Builder(this);
				builder1.SetMessage("Key");
				builder1.SetPositiveButton(Resource.String.ok,delegate(object sender,DialogClickEventArgs e){
					return;
				});
				builder1.Show();
			}
			// Each step has its own try, so a failure shows a short alert and the next step still
			// runs. For example, a folder error still lets the dialog appear.
			try{
				if(key==0)
					CreateDirectoryForPictures ();
				}
				catch(Exception ex){
				AlertDialog.Builder builder1=new AlertDialog.Builder(this);
				builder1.SetMessage("Directory");
				builder1.SetPositiveButton(Resource.String.ok,delegate(object sender,DialogClickEventArgs e){
					return;
				});
				builder1.Show();
			}
		
			try{
				if (key==0 && IsThereAnAppToTakePictures ()) {						
					ShowDialog (1);
				}
			}	
			catch(Exception ex){
				AlertDialog.Builder builder1=new AlertDialog.Builder(this);
				builder1.SetMessage(ex.Message);
				builder1.SetPositiveButton(Resource.String.ok,delegate(object sender,DialogClickEventArgs e){
					return;
				});
				builder1.Show();
			}
	
		}
		/// <summary>
		/// Handles a PickImageId result. It first takes the path from the MediaStore data column
		/// for the Uri, then falls back to Uri.Path when that is null or empty, and uploads only
		/// when File.Exists confirms a local file. A null data does nothing and leaves the activity
		/// open.
		/// </summary>
		private void ProcessPick(Intent data)
		{
			
			AlertDialog.Builder builder = new AlertDialog.Builder(this);
			if (data != null) {
				string strPath = string.Empty;
				Android.Net.Uri fileUri = null;
				if (data.Data != null) {
					fileUri = data.Data;
					strPath = getRealPathFromURI(fileUri);
				}
				if (string.IsNullOrEmpty (strPath) && fileUri != null) {
					strPath = fileUri.Path;
				}

				if(System.IO.File.Exists(strPath))
				{
					// The progress dialog is shown on the UI thread before the work item is
					// queued, and every outcome below hides it inside RunOnUiThread.
					var progress = ProgressDialog.Show(this,"Sending               ","Please Wait...",true);
					
					// UploadFile blocks until the server replies, so it runs on a pool thread.
					// Dialogs are touched only inside RunOnUiThread.
					ThreadPool.QueueUserWorkItem(_=>{														
						WebClient client = new WebClient();
						string strURL = Vacancies.strAPI+Vacancies.nAgency.ToString() +"&Request=SendImage&GUID="+Vacancies.strGUID;
						
						byte[] bytes = null;
						try{
							bytes = client.UploadFile(strURL,strPath);
						}
						catch(Exception ex){
							RunOnUiThread (() => {
								progress.Hide();
								builder.SetMessage(ex.Message);
								builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
									this.Finish();
									return;
								});
								builder.Show();
							});
							return;
						}
						finally{
							// The finally block disposes the client on the success path and also
							// after the catch block returns.
							client.Dispose();
						}
						
						// An empty reply body counts as failure, and any non-empty reply counts as
						// success whatever its content.
						string webout = System.Text.Encoding.UTF8.GetString (bytes);
						
						if (string.IsNullOrEmpty(webout)) {
							
							RunOnUiThread (() => {
								progress.Hide();
								builder.SetMessage("Image Failed To Sent.");
								builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
									this.Finish();
									return;
								});
								
								builder.Show();
								
							
							NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
							});
							
							return;
						}
						RunOnUiThread (() => {
							progress.Hide();
							builder.SetMessage("Your Image has been sent.");
							builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
								// On this path "Take" returns to 0 only when the user presses OK.
								// The camera path instead resets it as soon as the success dialog
								// is built.
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
								this.Finish();
								return;
							});
							
							builder.Show();
						});
																	
					});
				}
				else
				{
				// A path with no existing file behind it, such as a Uri that resolves to nothing
				// on disk, ends in this alert, which finishes the activity on OK.
				builder.SetMessage("File Not Found.");
				builder.SetPositiveButton(Resource.String.ok,delegate(object sender,DialogClickEventArgs e){
					this.Finish();
					return;
				});
				
				builder.Show();
				}
			}
		}
		/// <summary>
		/// A cancelled or failed result finishes the activity and goes no further.
		/// </summary>
		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if (resultCode != Result.Ok) {
				
				this.Finish ();
				return;
			}
			
			switch (requestCode) {			
			case TakeImageId:

				AlertDialog.Builder builder = new AlertDialog.Builder(this);
				Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
				// The result Intent is not read here. The picture is located through _file, which
				// was set before the camera was launched.
				Android.Net.Uri fileUri = Android.Net.Uri.FromFile(_file);
				string strPath=getRealPathFromURI (fileUri);
				// When the MediaStore query gives no path for this file Uri, fileUri.Path, the
				// file's own path, is used instead.
				if (string.IsNullOrEmpty (strPath)) {
					strPath = fileUri.Path;
				}

				
				
				if(System.IO.File.Exists(strPath))
				{
					var progress = ProgressDialog.Show(this,"Sending               ","Please Wait...",true);
					
					ThreadPool.QueueUserWorkItem(_=>{
						WebClient client = new WebClient();
						string strURL = Vacancies.strAPI+Vacancies.nAgency.ToString() +"&Request=SendImage&GUID="+Vacancies.strGUID;
						
						byte[] bytes = null;
						try{
							bytes = client.UploadFile(strURL,strPath);
						}
						catch(Exception ex){
							RunOnUiThread (() => {
								progress.Hide();
								builder.SetMessage(ex.Message);
								builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
									this.Finish();
									return;
								});
								builder.Show();
							});
							return;
						}
						finally{
							client.Dispose();
						}
						
						string webout = System.Text.Encoding.UTF8.GetString (bytes);
						
						if (string.IsNullOrEmpty(webout)) {
							
							RunOnUiThread (() => {
								progress.Hide();
								builder.SetMessage("Image Failed To Sent.");
								builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
									this.Finish();
									return;
								});
								
								builder.Show();
								
								
								NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
							});
							
							return;
						}
						RunOnUiThread (() => {
							progress.Hide();
							builder.SetMessage("Your Image has been sent.");
							builder.SetPositiveButton(Resource.String.ok,delegate(object senderr,DialogClickEventArgs e){
								this.Finish();
								return;
							});
							// Here "Take" is reset as soon as the success dialog is built, not
							// when OK is pressed.
							NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
							builder.Show();
						});
					});
				}else{
					
					builder.SetMessage("File Not Found.");
					builder.SetPositiveButton(Resource.String.ok,delegate(object sender,DialogClickEventArgs e){
						this.Finish();
						return;
					});
					builder.Show();
				}
				
				break;
			case PickImageId:
				ProcessPick(data);
				break;
			}
			
		}
		protected override void OnResume ()
		{
			base.OnResume ();
		}
		/// <summary>
		/// Queries the ContentResolver for the MediaStore DATA column of the Uri and returns the
		/// first row's value. It returns null when the cursor is null or empty, or when anything
		/// throws, such as a Uri the resolver cannot handle.
		/// </summary>
		public string getRealPathFromURI(Android.Net.Uri contentUri) 
		{ 
			try {
				string[] proj = { MediaStore.Images.Media.InterfaceConsts.Data }; 
				Android.Database.ICursor cursor = ContentResolver.Query(contentUri, proj, null, null, null);

				try {
				if (cursor != null && cursor.Count > 0) {
					cursor.MoveToFirst ();
					int columnIndex = cursor.GetColumnIndex (MediaStore.Images.Media.InterfaceConsts.Data);

					return cursor.GetString (columnIndex);
				}
				return null;
				} finally {
					if (cursor != null)
						cursor.Close ();
				}
			} catch {
				return null;
			}
		}
	}
}
