/*
 * Lists the signed-in user's CVs in one of two modes. When the "Select" intent extra is exactly
 * "false", bMode stays true: three fixed rows start file upload, the Dropbox chooser and authdrop,
 * and tapping a CV offers to delete it. Otherwise tapping a CV offers to apply for
 * Vacancies.strJobRef with it. Both choices go through the MESSAGE_DIALOG confirmation, whose OK
 * handler makes the web calls on the UI thread and refreshes Vacancies.myCV and its CV.json cache.
 * OnResume and OnActivityResult append CVs added by FileList or the Dropbox chooser.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using belreria;
using System.IO;
using Dropins.Chooser.Android;
namespace belreria
{
    [Activity (Label = "Your CVs")]
    public class CVList : ActivityA
    {
    	protected Dialog currentDialog;
	   	protected const int MESSAGE_DIALOG = 2;
        private string dialogMessage;
    	private List<CVItem> CVItems;
    	private CVListAdapter listAdapter;
    	private DBChooser chooser = null;
    	private const int dropboxRequest = 0;
			/// <summary>
			/// ID and nPos are the server ID and list position of the tapped CV; they are set
			/// before the confirmation dialog and used by its OK handler.
			/// </summary>
			int ID = -1;
			int nPos = -1;
			/// <summary>
			/// True for manage mode and false for select mode; it is fixed in OnCreate from the
			/// intent.
			/// </summary>
			bool bMode = true;
      protected override Dialog OnCreateDialog(int id)
      {
			  AlertDialog.Builder builder;
        switch (id)
        {
          // Dialog 1 is a plain notice with an OK button; OnPrepareDialog does not update it, so
          // its text is the one set when it was first created.
          case 1:
            builder = new Android.App.AlertDialog.Builder (this);
            builder.SetMessage(dialogMessage);

            builder.SetPositiveButton(Resource.String.OK, (s, b) => {
              return;
            });
            return builder.Create ();

					case MESSAGE_DIALOG:
						builder = new Android.App.AlertDialog.Builder (this);
						builder.SetMessage ("                                 "); // OK, so this is a hack. But this message is only useful for the parent class
		        builder.SetPositiveButton (Resource.String.OK, (s, b) => {
        		  System.Console.WriteLine ("OK");
							if (!bMode)
							{
								// The job reference is URL-encoded, and the current filters from
								// Vacancies.SendFilters are sent along under the name "Filters".
								string strURL = Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=applyjob&GUID=" +Vacancies.strGUID +"&DeviceMD5="+Vacancies.DeviceId+ "&Ref=" + System.Web.HttpUtility.UrlEncode(Vacancies.strJobRef)+ "&CVID="+ID.ToString();
								string strReceived = Vacancies.uploadWeb(strURL, "Filters", Vacancies.SendFilters (), false);
                // The message starts as a communication error, becomes the received confirmation
                // once any reply arrives, and is replaced by the server's errorMessage when
                // errorCode is non-zero.
                string strErrorMessage = "Communication Error, Please try again.";
								Vacancies.Success = false;
								if (!string.IsNullOrEmpty(strReceived)) 
								{
									var objJSON = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult1> (strReceived);
									strErrorMessage = "Your job application has been received.";
									if (objJSON.errorCode != 0)
										strErrorMessage = objJSON.errorMessage;
									else
									{
										// After a successful application the job status list is
										// fetched again; Vacancies.Success turns true only if that
										// call returns errorCode 0.
										string strReceived2 = Vacancies.GetWeb (Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=jobstatus&GUID=" +Vacancies.strGUID,null,false);
										if (!string.IsNullOrEmpty(strReceived2)) 
										{
											var objJSONJobs = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult> (strReceived2);
											if (objJSONJobs.errorCode == 0)
											{
												Vacancies.Success = true;
												if ((objJSONJobs.data!=null)&&(objJSONJobs.data.Count>0))
												{
													foreach(datamap.retap r in objJSONJobs.data)
													{
														// Each JOBID is mapped through the local job table,
														// and entries whose lookup gives 0 are removed next,
														// walking backwards so that RemoveAt does not shift
														// entries still to be checked.
														r.JOBID = Vici.CoolStorage.CSDatabase.GetScalar<int>(String.Format("select jobid from job where jobID='{0}'",r.JOBID.ToString()));
														}
													for (int i = objJSONJobs.data.Count-1;i>=0;i--)
													 {
													 	if (objJSONJobs.data[i].JOBID==0)
													 	 objJSONJobs.data.RemoveAt(i);
													 }
												}
												var sw2 = new StreamWriter (Path.Combine (Vacancies.strPath, "App.json"));
												sw2.Write (Newtonsoft.Json.JsonConvert.SerializeObject (objJSONJobs));
												sw2.Close ();			
												Vacancies.status = objJSONJobs;
											}
										}
									}
								}
								// These steps run on every outcome of the apply path, including a
								// failed request.
								Vacancies.strMessage = strErrorMessage;
								Vacancies.bApplied = true;
								Finish();
							}
							else
							{
								// When deleting, only a non-empty deletecv reply triggers the list
								// refresh and the row removal.
								string strURL = Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=deletecv&GUID=" +Vacancies.strGUID+"&ID="+ID.ToString();
								string strReceived = Vacancies.GetWeb(strURL,null,false);
								if (!string.IsNullOrEmpty(strReceived)) 
								{
									strReceived = Vacancies.GetWeb (Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=listcvs&GUID=" +Vacancies.strGUID, null, false);
									if (!string.IsNullOrEmpty(strReceived)) 
									{
										var objJSONCV = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult> (strReceived);
										if (objJSONCV.errorCode == 0)
										{
									 		Vacancies.myCV = objJSONCV;
											var sw = new StreamWriter (Path.Combine (Vacancies.strPath, "CV.json"));
											sw.Write (strReceived);
											sw.Close ();
										}
									}
									// nPos counts the three fixed rows, as the adapter does; for
									// example, the first CV sits at position 3 and is removed by
									// RemoveAt(3). The row is removed even when the list refresh
									// fails, since only the deletecv reply is checked.
									if (nPos!=-1)
									{
										listAdapter.items.RemoveAt(nPos);
										listAdapter.NotifyDataSetChanged();
									}
								}
							}
        		});
        		builder.SetNegativeButton (Resource.String.Close, (s, b) => {
        		  System.Console.WriteLine ("Close"); 
        		});
				        return builder.Create ();
          default:
            return base.OnCreateDialog(id);
        }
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
      /// Works like the single-argument form but shows dialog i, which is how dialog 1 is shown.
      /// </summary>
      protected void showCustomDialog(string text,int i)
      {
        //Dismiss any currently showing dialog
        dismissDialog();
        dialogMessage = text;
        ShowDialog (i);
      }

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
			
      public override bool OnCreateOptionsMenu(IMenu menu)
      {
        Vacancies.Menus(menu);
        return true;
      }
			
      public override bool OnOptionsItemSelected(IMenuItem item)
      {
        Vacancies.DoMenu(this,item.ItemId,-1);
        Finish();
        return true;
      }
			protected override void OnResume()
			{
				base.OnResume();
				// FileAdded 1 appends the last CV of myCV.data; FileAdded 2 appends it only when
				// it is named "LinkedIn Profile" and no row already has that title.
				if (Vacancies.FileAdded!=0)
				{
					if (Vacancies.myCV!=null)
					{
						datamap.CV c = Vacancies.myCV.data[Vacancies.myCV.data.Count-1];
						if (Vacancies.FileAdded==2)
						{
							if (c.name=="LinkedIn Profile")
							{
								CVItem it = listAdapter.items.Find (x => x.title == c.name);
								if (it==null)
			          listAdapter.items.Add(new CVItem(c.name,c.ID));
							}
						}
						else if (Vacancies.FileAdded==1)
			      listAdapter.items.Add(new CVItem(c.name,c.ID));
			      // The adapter is refreshed for both FileAdded values.
			      listAdapter.NotifyDataSetChanged();
		      }
				  // FileAdded is reset to 0 so that the same addition is not applied again on the
				  // next resume.
				  Vacancies.FileAdded =  0;	
				} 
    }
		
		    protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        // Other request codes are handed to the base class; any result other than Ok ends here.
        if (requestCode != dropboxRequest)
        base.OnActivityResult (requestCode, resultCode, data);
        if (resultCode!=Result.Ok)
        	return;
	          //... get the result as a new Result object.
	          DBChooser.Result result = new DBChooser.Result (data);
	          string strFileName = result.Name;
	          string strEncodedlink = result.Link.ToString ();
	          // The Dropbox direct link and file name are posted with the user's GUID to
	          // Vacancies.strDrop. The reply is not read; the CV list is fetched afterwards
	          // instead.
	          Vacancies.uploadWeb2(Vacancies.strDrop,new string[]{"data","name","GUID"},new string[]{strEncodedlink,strFileName,Vacancies.strGUID},true);

						string strReceived = Vacancies.GetWeb (Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=listcvs&GUID=" +Vacancies.strGUID, null, false);
		        if (!string.IsNullOrEmpty(strReceived)) 
		        {
			        var objJSONCV = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult> (strReceived);
			        if (objJSONCV.errorCode == 0)
			        {
				 				Vacancies.myCV = objJSONCV;
								var sw = new StreamWriter (Path.Combine (Vacancies.strPath, "CV.json"));
								sw.Write (strReceived);
								sw.Close ();
							}
		        }
				if (Vacancies.myCV!=null)
					{
						// The new CV is the one not listed yet; a failed upload leaves none.
						datamap.CV c = Vacancies.myCV.data.Find (x => listAdapter.items.Find (y => y.ID == x.ID) == null);
						if (c!=null)
	          listAdapter.items.Add(new CVItem(c.name,c.ID));
	          listAdapter.NotifyDataSetChanged();
 
	        }
    }

   
		protected override void OnCreate (Bundle bundle)
        {
			if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
				RequestWindowFeature (WindowFeatures.NoTitle);
			SetContentView(Resource.Layout.cv);
			chooser = new DBChooser (Vacancies.dropboxAppKey);
			Caption="Your CVs";
			string strMode = this.Intent.GetStringExtra("Select");
			// Any value other than "false" selects apply mode. For example, a missing extra gives
			// null, which is not "false", so bMode becomes false and the caption asks for a CV.
			if (strMode!="false")
				bMode = false;
			if (!bMode)
				Caption="Please select a CV";
         base.OnCreate(bundle);
		       Android.Views.ViewGroup layout =  (ViewGroup)Window.PeekDecorView ();
    	if (Vacancies.bImages) {
			layout.SetBackgroundDrawable (Vacancies.background);
		} else {
			layout.SetBackgroundColor(Vacancies.WindowColor);
		}
        CVItems = new List<CVItem> () ;
        if (bMode)
        {
					// The three fixed rows take positions 0 to 2, which listView_ItemClick relies
					// on; each has ID -1.
					CVItems.Add(new CVItem("Upload CV",-1));
		      CVItems.Add(new CVItem("Add Dropbox CV",-1));
		      CVItems.Add(new CVItem("Authorise LinkedIn",-1));        
        }
	    // A signed-out user leaves at once, before any request is made.
	    if (!Vacancies.signedin)
        {
        	Finish();
        	return;
        }
			// The server list is fetched only when Vacancies.myCV holds no copy.
			if (Vacancies.myCV==null)
			{
				string strReceived = Vacancies.GetWeb (Vacancies.strAPI +Vacancies.nAgency.ToString()+ "&Request=listcvs&GUID=" +Vacancies.strGUID, null, false);
        if (!string.IsNullOrEmpty(strReceived)) 
        {
	        var objJSONCV = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult> (strReceived);
	        if (objJSONCV.errorCode == 0)
	        {
		 				Vacancies.myCV = objJSONCV;
						var sw = new StreamWriter (Path.Combine (Vacancies.strPath, "CV.json"));
						sw.Write (strReceived);
						sw.Close ();
					}
        }
      } 
			if (Vacancies.myCV!=null)
			{
				foreach (datamap.CV c in Vacancies.myCV.data)
					CVItems.Add(new CVItem(c.name,c.ID));
      } 
	    listAdapter = new CVListAdapter (this, CVItems,bMode);
	    var listView = FindViewById<ListView>(Resource.Id.listView1);
	    // When Vacancies.bTableViews is set, list dividers are hidden.
	    if (Vacancies.bTableViews)
	      listView.DividerHeight = 0;

	    listView.Adapter = listAdapter;
	    listView.ItemClick += listView_ItemClick;	    
    }

    private void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
    {
      var position = e.Position;
      if (bMode)
      {
	      // In manage mode positions 0, 1 and 2 are the fixed rows and any higher position is a
	      // CV; in select mode every row is a CV.
	      if (position==0)
	      {
	        Intent intent = new Intent (this, typeof(FileList));
			    intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
	        this.StartActivity (intent);
	      }
	      else if (position==1)
	      {
					// Below Android 3.1 the Dropbox chooser is not launched, and dialog 1 shows a
					// notice instead.
					if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.HoneycombMr1)
					showCustomDialog ("Sorry. Not supported on Android verions below 3.1",1);
					else
					chooser.ForResultType (DBChooser.ResultType.DirectLink).Launch (this, dropboxRequest);
	      }
	      else if (position==2)
	      {
	        Intent intent = new Intent (this, typeof(authdrop));
			    intent.SetFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
	        this.StartActivity (intent);
	      }
	      else
	      {
	      	CVItem listItem = listAdapter.GetItemAtPosition(position);
          nPos = position;
 	      	ID = listItem.ID;
        	showCustomDialog ("Delete CV "+listItem.title+"?");
        }
      }
      else
      {
				CVItem listItem = listAdapter.GetItemAtPosition(position);
         nPos = position;
				ID = listItem.ID;
        showCustomDialog ("Apply with "+listItem.title+"?");
  
      }
    }
  }
}
