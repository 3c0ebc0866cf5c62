/*
 * Lets the user browse external storage for a CV document and upload the chosen file. OnCreate
 * starts the listing at the external storage root, and fill rebuilds the adapter for one folder.
 * OnListItemClick either navigates or stores the tapped file in pickfile and asks for
 * confirmation. The confirmation dialog is built once in OnCreateDialog and gets its text from
 * dialogMessage in OnPrepareDialog, so showCustomDialog sets that field before ShowDialog.
 * Accepting uploads pickfile on a pool thread, reloads the CV list, caches it as CV.json, sets
 * Vacancies.myCV and FileAdded to 1 and closes the activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Vici.CoolStorage;
using System.Linq;

using System.Net;
using System.Text;

using datamap;
using System.IO;
using File = Java.IO.File;

namespace belreria
{
    [Activity (Label = "FileList")]
    public class FileList : ListActivity
    {
    	string strLast = string.Empty;
			private File currentDir;
			private FileArrayAdapter adapter;
    	protected Dialog currentDialog;
    	private string dialogMessage;
    	protected const int MESSAGE_DIALOG = 2;
			/// <summary>
			/// The file the user last tapped; it is set just before the confirmation dialog is
			/// shown and is read by that dialog's OK handler.
			/// </summary>
			File pickfile;
      protected override Dialog OnCreateDialog(int id)
      {
			if (id == MESSAGE_DIALOG) {
          AlertDialog.Builder builder = new Android.App.AlertDialog.Builder (this);
          // An AlertDialog created without a message has no message view, so a non-empty
          // placeholder is needed here for the SetMessage call in OnPrepareDialog to show the real
          // text.
          builder.SetMessage ("                                 "); // OK, so this is a hack. But this message is only useful for the parent class
          builder.SetPositiveButton (Resource.String.OK, (sender, args) => {
            System.Console.WriteLine ("OK");
						var progress = ProgressDialog.Show(this,"Sending               ","Please Wait...",true);
						// The upload and the list request block, so they run on a pool thread.
						System.Threading.ThreadPool.QueueUserWorkItem(_=>{
						try {
						WebClient client = new System.Net.WebClient();
						// The file name is escaped because it goes into the query string; the file
						// itself is sent as the request body by UploadFile.
						string uri = Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=addcv&GUID=" +Vacancies.strGUID+ "&FileName=" + System.Uri.EscapeDataString(pickfile.Name)+"&EC=1";
	          byte[] response = null;
						try {
							response = client.UploadFile(uri,pickfile.AbsolutePath);
						} catch (Exception) {
						}
	          string s = response == null ? null : Encoding.UTF8.GetString (response);
						// A failed upload or an empty reply leaves the dialog closed and the
						// activity open, with nothing cached.
						if (string.IsNullOrEmpty(s)) 
							return;
						// The upload reply is only checked for being non-empty; the CV list is
						// then fetched again so that the cached copy includes the new file.
						s = Vacancies.GetWeb (Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=listcvs&GUID=" +Vacancies.strGUID, null, false);
		        if (string.IsNullOrEmpty(s)) 
							return;	
						var objJSON = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult> (s);
		        // Only a zero errorCode updates the cache; any other code leaves the activity open
		        // once the progress dialog is hidden.
		        if (objJSON.errorCode == 0)
		        {
							string strFile = Path.Combine (Vacancies.strPath, "CV.json");
							var sw = new StreamWriter (strFile);
							sw.Write (s);
							sw.Close ();
		 					Vacancies.myCV = objJSON;
							// A FileAdded value of 1 tells CVList.OnResume to append the last CV
							// of myCV to its list.
							Vacancies.FileAdded = 1;
							this.Finish();
						}
						} finally {
							// The progress dialog belongs to the UI thread, so it is hidden
							// through RunOnUiThread on every exit path, including the early
							// returns.
							RunOnUiThread (() => progress.Hide ());
						}
						});
          }
          );

          builder.SetNegativeButton (Resource.String.Close, (s, b) => {
            System.Console.WriteLine ("Close");
          }
          );
          return builder.Create ();
        }

        return base.OnCreateDialog(id);
      }

      protected override void OnPrepareDialog(int id, Dialog dialog, Android.OS.Bundle args)
      {
        if (id == MESSAGE_DIALOG) {
          (dialog as AlertDialog).SetMessage(dialogMessage);
          currentDialog = dialog;
        }
        else
          base.OnPrepareDialog(id, dialog, args);
      }

      /// <summary>
      /// Dismisses whatever dialog is showing, then stores the text that OnPrepareDialog copies
      /// into the dialog each time it is shown.
      /// </summary>
      protected void showCustomDialog(string text)
      {
        //Dismiss any currently showing dialog
        dismissDialog();
        dialogMessage = text;
        ShowDialog (MESSAGE_DIALOG);
      }
      
      protected void dismissDialog()
      {
        if (currentDialog != null)
          if (currentDialog.IsShowing)
            currentDialog.Dismiss();
			}

			protected override void OnCreate (Bundle bundle)
        {
			// The window feature has to be requested before base.OnCreate and SetContentView;
			// older versions use the layout's own title bar instead.
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
				RequestWindowFeature (WindowFeatures.NoTitle);
		
        		base.OnCreate(bundle);
			SetContentView(Resource.Layout.filelist);
	      	View vHeader = this.Window.FindViewById<View> (Resource.Id.ListTitle); 
	      	// The parent of the ListTitle view is the title bar, which is tinted with the app
	      	// colour.
	      	View vTitleBar = (View) vHeader.Parent;
			vTitleBar.SetBackgroundColor (Vacancies.TintColor);
						
			if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Honeycomb && (this.ActionBar != null))
				this.ActionBar.SetBackgroundDrawable(new ColorDrawable (Color.ParseColor ("#000000")));

			ViewGroup layout =  (ViewGroup)Window.PeekDecorView ();
			// The Help button appears only when a stored Contact titled '_CVHelp_A' exists; the
			// click looks that contact up again and opens it in ContactItem.
			Contact ct = Contact.All().Where("Title ='_CVHelp_A'").FirstOrDefault();
			
			if (ct!=null)
			{
				View vTB = this.FindViewById<View> (Resource.Id.title_bar_left_menu);
				vTB.SetBackgroundColor (Vacancies.TintColor);
	        	Button button = (Button)layout.FindViewById (Resource.Id.title_bar_right_menu);
	        	button.Text="Help";
	            button.SetTextSize(Android.Util.ComplexUnitType.Pt,6);
	            helper.ButtonColor(button);
	        	button.Visibility = ViewStates.Visible;
		        button.Click += (object sender, EventArgs e) => 
		        {
							Contact ct2 = Contact.All().Where("Title ='_CVHelp_A'").FirstOrDefault();
							if (ct2!=null)
							{
								Vacancies.ContactID = ct2.ContactID;
								StartActivity (typeof(ContactItem));
							}
		        };
	        }
				if (Vacancies.bImages) {
					layout.SetBackgroundDrawable (Vacancies.background);
				} else {
					layout.SetBackgroundColor(Vacancies.WindowColor);
					this.ListView.SetBackgroundColor(Vacancies.WindowColor);
				}
				// A transparent cache colour hint keeps the list from painting a solid colour over
				// the background while it scrolls.
				ListView.CacheColorHint = Color.Transparent;
			
        currentDir = new File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
        fill(currentDir);

    }
	  protected override void OnListItemClick(ListView l, View v, int position, long id)
	  {
	     // Option.Data tells the row kind: "Folder", "Parent Directory", or a file size text for
	     // documents.
	     Option o = adapter[position];
	     if(o.Data=="Folder")
	     {
	       fill(new File(o.Path));
	     }

	     else if(o.Data=="Parent Directory")
	     {
	        // The ".." row carries the folder being shown, so its ParentFile is the folder to
	        // open; nothing happens when that path is the system root directory.
	        if (o.Path==Android.OS.Environment.RootDirectory.AbsolutePath)
	        	return;
	        File parentDirectory = new File(o.Path);
	        fill(parentDirectory.ParentFile);
	     }
	     else
	     {
	     	File file = new File(o.Path);
				// Rows named or tagged "sdcard" are not offered as CVs.
				if ((file.Name=="sdcard")||(o.Data=="sdcard"))
					return;
     	 	pickfile = file;
	      showCustomDialog ("Use File "+file.Name+" as CV?");
	      }
	     base.OnListItemClick(l, v, position, id);
	  }

	  /// <summary>
	  /// Builds the rows for folder f. Sub-folders come first, then documents with an allowed
	  /// extension, with a ".." row on top except at the external storage root.
	  /// </summary>
	  private void fill(File f)
	  {
	    // ListFiles returns null for unreadable folders, which leave the previous listing and title in place.
	    File[] dirs = f.ListFiles();
	    if (dirs == null)
	      return;
	    this.Title = f.Name;
	    if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
	    {
	    TextView proptitle = this.FindViewById<TextView> (Resource.Id.ListTitle);
	      proptitle.Text=this.Title;
	      proptitle.SetTextColor(Vacancies.MenuColor);
	    }
	    List<Option> list = new List<Option>();
	    List<Option> dlist = new List<Option>();

	    try
	      {
	    foreach(File file in dirs)
	    {
	        if(file.IsDirectory)
	          list.Add(new Option(file.Name,"Folder",file.AbsolutePath));
	        else
	        {
	        	// The extension must be one of these.
	        	string[] strExtensions={".DOCX",".PDF",".TXT",".DOC",".RTF"};
	        	// Extensions are compared in upper case. For example, "cv.Pdf" gives ".PDF" and is
	        	// listed, while "notes.md" gives ".MD" and is skipped; a name without a dot gives
	        	// an empty extension and is skipped too.
	        	string fileExt = System.IO.Path.GetExtension(file.AbsolutePath).ToUpper();
	        	if (strExtensions.Contains(fileExt))
	          	 dlist.Add(new Option(file.Name,"File Size: "+file.Length(),file.AbsolutePath));
	        }
	      }
	      list.AddRange(dlist);
	      // At the storage root the title becomes "sdcard" and no ".." row is added, so the list
	      // never leads above that folder.
	      if(!string.Equals(f.AbsolutePath, Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, StringComparison.OrdinalIgnoreCase))
	      {
	        list.Insert(0,new Option("..","Parent Directory",f.AbsolutePath));
	      }
	      else
	      base.Title="sdcard";
	      adapter = new FileArrayAdapter (this,Resource.Layout.fileview,list);
		  ListAdapter= adapter;
	    }catch(Exception ex)
	    {

	    }
    }
	}}
