/*
 * Signs a user in or registers them with the agency server using their LinkedIn account, or links
 * LinkedIn to a user who is already signed in. OnCreate picks the path from Vacancies.accessToken2
 * and Vacancies.bLinkedReg: with no token it shows the page at Vacancies.dropurl, with a token and
 * bLinkedReg it runs Login, and otherwise it links the token to the stored GUID and refreshes the
 * CV list. Login and OnActivityResult read the member profile on a pool thread, register through
 * Vacancies.GetWeb and pass the parsed reply to DoLoginProcess, which stores the user, fetches
 * device, job-status and CV data and closes the screen. Branch and extra-detail screens started
 * with request codes 33 and 44 come back to OnActivityResult, which resumes the registration.
 * State passes between these steps through static Vacancies members such as strGUID, nBranch,
 * accessToken2 and progress.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using System;
using Android.Util;
using Android.Webkit;
using System.IO;
using System.Linq;
using System.Web;
using ZXing.Mobile;
using Vici.CoolStorage;
using Android.Telephony;
using Dropins.Chooser.Android;
using LinkedINSharp;
using LinkedINSharp.Model.People;


using Android.Runtime;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace belreria
{
    /// <summary>
    /// AdjustResize makes the window shrink when the soft keyboard opens, so the web view's form
    /// stays reachable.
    /// </summary>
    [Activity(Label = "Authorize LinkedIn", WindowSoftInputMode= Android.Views.SoftInput.AdjustResize)]
    public class authdrop : ActivityA
    {
        /// <summary>
        /// WebView found as webView2 in the layout; OnCreate and Reload point it at
        /// Vacancies.dropurl.
        /// </summary>
        WebView webItem;
        /// <summary>
        /// Client attached to webItem in OnCreate and kept for the life of the activity.
        /// </summary>
        WebViewClientEx wb;
        public authdrop()
        {

        }
        /// <summary>
        /// Menu contents come from Vacancies.Menus; returning true makes the menu show.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }
        /// <summary>
        /// Resumes a registration that Login paused to ask for a branch (request 33) or extra
        /// details (request 44). Unlike Login it skips the short social sign-in request and sends
        /// the full registration at once, then links the token with Send=1 and calls
        /// DoLoginProcess.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled branch or details screen stops the registration; for 3084 a chosen branch
            // goes on to the details first, as in Login.
            if (resultCode != Result.Ok)
                return;
            // For agency 3084 the details screen still has to run after a branch is chosen, so
            // this hands over to request 44 and registration starts when that screen returns Ok.
            // Any other Ok result, including 33 from other agencies, registers now.
            if (requestCode == 33 && Vacancies.nAgency == 3084 && string.IsNullOrEmpty(Vacancies.strExtra))
            {
                StartActivityForResult(new Intent(this, typeof(ExtraDetailsITS)), 44);
                return;
            }
            string strLinkID = "YOUR_LINKEDIN_CLIENT_ID";
            string strLinkSecret = "YOUR_LINKEDIN_CLIENT_SECRET";
            // The dialog is kept on Vacancies so the pool thread can hide it through
            // RunOnUiThread; each return path of the work item below hides it.
            Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
            // The member's profile and the requests block, so they run on a pool thread.
            System.Threading.ThreadPool.QueueUserWorkItem(x => {
            // A new client is built from accessToken2 each time and stored on Vacancies.client.
            Vacancies.client = new LinkedINRestClient(strLinkID, strLinkSecret, Vacancies.accessToken2);
            Person person = Vacancies.client.RetrieveCurrentMemberProfile(ProfileField.All);
            string emailAddress = person.EmailAddress;
            string strCit = person.Location.Country.Code;

            string firstName = person.FirstName;
            string lastName = person.LastName;
            // The access token doubles as the account password, both in the registration body and
            // in DoLoginProcess, which stores it in Vacancies.strPassword.
            string strPassword = Vacancies.accessToken2.Token;
            // Stays "Not Supplied" when the profile lists no phone; only the first listed number
            // is used.
            string strPhoneNo = "Not Supplied";
            if (person.PhoneNumbers.Count > 0)
            {
                strPhoneNo = person.PhoneNumbers[0].PhoneNumber;
            }
            string strState = string.Empty;
            string strExtra2 = string.Empty;
            string strHouseNo = string.Empty;
            string strStreet = string.Empty;
            string strTown = string.Empty;
            string strCountry = string.Empty;
            string strPost = string.Empty;
            string strCountryCode=string.Empty;
            if (person.Location != null)
            {
                strTown = person.Location.Name;
                strCountryCode = person.Location.Country.Code;
            }
            if (person.Positions.Count > 0)
            {
                // Job title of the first position; it reaches the server inside Nickname.
                strPost = person.Positions[0].Title;
            }
            string strSurname = string.Empty;

            // By default the branch number travels in strHouseNo, which is sent as extraPostCode;
            // DoLoginProcess parses the post code back into Vacancies.nBranch for some agencies.
            strHouseNo = Vacancies.nBranch.ToString();
            // With bExtra2 the branch number is replaced: two positions give strStreet the first
            // company's name and strHouseNo the second's, one position leaves strHouseNo "Not
            // provided", and none leaves both so; the values are also stored under the CJobTitle,
            // Address1, Address2, Town and PostCode keys.
            if (Vacancies.bExtra2)
            {
                strStreet = "Not provided";
                strHouseNo = "Not provided";
                if (person.Positions.Count > 0)
                {
                    strStreet = person.Positions[0].Company.Name;
                    if (person.Positions.Count > 1)
                    {
                        strHouseNo = person.Positions[1].Company.Name;
                    }
                }
                strCountry = "Not provided";
                NSUserDefaults.StandardUserDefaults.SetString(strPost, "CJobTitle");
                NSUserDefaults.StandardUserDefaults.SetString(strStreet, "Address1");
                NSUserDefaults.StandardUserDefaults.SetString(strCountry, "Address2");
                NSUserDefaults.StandardUserDefaults.SetString(strTown, "Town");
                NSUserDefaults.StandardUserDefaults.SetString(strHouseNo, "PostCode");
            }
            // Hand-built JSON body. Text fields go through JavaScriptStringEncode, and names cross
            // over: strHouseNo is sent as extraPostCode, strStreet as extraHouseNo and strCountry
            // as extraStreetAddress. extraStateProvince is always "!" since strState and strExtra2
            // stay empty, and Nickname is "!" plus the job title, e.g. "!Engineer". The password
            // is URL-encoded inside the JSON before the whole body is escaped again for the query
            // string.
            string pars = "{\"PushToken\":\"" + Vacancies.Token + "\",\"extraStateProvince\":\""+strState+"!"+strExtra2+"\",\"extraDateOfBirth\":\"\\/Date(1325376000000)\\/\",\"extraSex\":\"M\",\"extraPostCode\":\"" + HttpUtility.JavaScriptStringEncode(strHouseNo) + "\",\"extraCity\":\"" + HttpUtility.JavaScriptStringEncode(strTown) + "\",\"extraStreetAddress\":\"" + HttpUtility.JavaScriptStringEncode(strCountry) + "\",\"extraHouseNo\":\"" + HttpUtility.JavaScriptStringEncode(strStreet) + "\",\"EmailAddress\":\"" + HttpUtility.JavaScriptStringEncode(emailAddress) + "\",\"First_Name\":\"" + HttpUtility.JavaScriptStringEncode(firstName) + "\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\"" + Vacancies.DeviceId + "\",\"Nickname\":\"" + HttpUtility.JavaScriptStringEncode(strSurname+"!"+strPost) + "\",\"Phone\":\"" + HttpUtility.JavaScriptStringEncode(strPhoneNo) + "\",\"Last_Name\":\"" + HttpUtility.JavaScriptStringEncode(lastName) + "\",\"Citizenship\":\"" + HttpUtility.JavaScriptStringEncode(strCountryCode) + "\",\"Password\":\"" + HttpUtility.UrlEncode(strPassword) + "\"}";
            // An empty reply ends the registration with the dialog hidden and nothing stored.
            string result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register=" + System.Uri.EscapeDataString(pars), null, false);
            if (string.IsNullOrEmpty(result))
            {
                if (Vacancies.progress!=null)
                    RunOnUiThread(() => Vacancies.progress.Hide());
                return;
            }
            // Renames the ExtraDetails key so it binds to dataresult.ExtraDetail; the replace hits
            // any occurrence anywhere in the text.
            result = result.Replace("ExtraDetails", "ExtraDetail");
            datamap.dataresult registerResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(result);
            // A nonzero errorCode ends the attempt without a message, only hiding the dialog.
            if (registerResult.errorCode != 0)
            {
                if (Vacancies.progress != null)
                    RunOnUiThread(() => Vacancies.progress.Hide());
                return;
            }
            string strGUID = registerResult.data.GUID;
            Vacancies.strGUID = strGUID;
            // Links the LinkedIn token and secret to the new GUID. Send=1 follows a fresh
            // registration, Login uses Send=0 after a plain sign-in, and the link in OnCreate
            // sends no Send value. An empty reply only hides the dialog early; DoLoginProcess
            // still runs.
            result = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=1", null, false);
            if (string.IsNullOrEmpty(result) && Vacancies.progress != null)
                RunOnUiThread(() => Vacancies.progress.Hide());
            DoLoginProcess(registerResult, strPassword);
            if (Vacancies.progress != null)
                RunOnUiThread(() => Vacancies.progress.Hide());
            });
        }
        /// <summary>
        /// Completes a sign-in on the calling pool thread: copies the server's user data into the
        /// local User record and static Vacancies fields, then requests device, job-status and CV
        /// data in that order. An empty reply to any of those three returns at once, with the user
        /// already saved as signed in but the screen left open and bLinkedReg not cleared.
        /// </summary>
        public void DoLoginProcess(datamap.dataresult registerResult, string strPassword)
        {
            // Only the record with key 1 is used, created when missing, so repeated sign-ins
            // overwrite the same user.
            datamap.User user = CSObject<datamap.User, int>.ReadSafe(1);
            if (user == null)
            {
                user = CSObject<datamap.User>.New();
            }
            
            user.FirstName = registerResult.data.First_Name;
            user.LastName = registerResult.data.Last_Name;
            user.Email = registerResult.data.EmailAddress;
            user.GUID = registerResult.data.GUID;

            user.Nickname = registerResult.data.Nickname;
            // An empty phone from the server leaves any stored number in place.
            if(!string.IsNullOrEmpty(registerResult.data.Phone))
                user.PhoneNo = registerResult.data.Phone;
            user.Password = registerResult.data.Password;

            user.Citizenship = registerResult.data.Citizenship;
            vx.strCit = registerResult.data.Citizenship;
            Vacancies.strCitvalue = vx.strCit;
            Vacancies.strCitizen = string.Empty;
            // Overwritten further down by the strPassword argument, so Vacancies.strPassword ends
            // up holding the token passed in.
            Vacancies.strPassword = registerResult.data.Password;
            Vacancies.strGUID = user.GUID;


            if (registerResult.data.ExtraDetail != null)
            {


                // Only the first ExtraDetail entry is read; a null or empty array leaves the
                // address fields as they were.
                if (registerResult.data.ExtraDetail.Length > 0)
                {
                    user.Line1 = registerResult.data.ExtraDetail[0].extraHouseNo;
                    user.Line2 = registerResult.data.ExtraDetail[0].extraStreetAddress;
                    user.City = registerResult.data.ExtraDetail[0].extraCity;
                    user.PostCode = registerResult.data.ExtraDetail[0].extraPostCode;
                    // For these agencies the post code is read as a branch number, matching
                    // registration, which sends the branch in extraPostCode. E.g. "12" sets
                    // nBranch to 12, while "Not provided" makes Convert.ToInt32 throw and the
                    // empty catch keeps the old branch.
                    if (Vacancies.nAgency == 3084 || Vacancies.nAgency == 3091 || Vacancies.nAgency == 3061 || Vacancies.nAgency == 3094)
                    {
                        if (!string.IsNullOrEmpty(user.PostCode))
                        {
                            try
                            {
                                Vacancies.nBranch = Convert.ToInt32(user.PostCode);
                            }
                            catch
                            {

                            }
                        }
                    }
                    user.Eligible = registerResult.data.ExtraDetail[0].extraStateProvince;

                }
            }
            // The record is saved as signed in before the follow-up requests, so a later empty
            // reply still leaves the user signed in.
            user.SignedIn = true;
            user.Save();
            Vacancies.signedin = true;
            Vacancies.strPhoneNo = user.PhoneNo;
            Vacancies.strPassword = strPassword;

            // The DeviceMD5 JSON is placed in the query string without escaping.
            string pars = "{\"DeviceMD5\":\"" + Vacancies.DeviceId + "\"}";
            string result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=device&GUID=" + registerResult.data.GUID + "&Device=" + pars, null, false);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            else
            {
                datamap.deviceresult deviceResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.deviceresult>(result);

                // On success the server's phone replaces the local one and the record is saved a
                // second time.
                if (deviceResult.errorCode == 0)
                {
                    Vacancies.strPhoneNo = deviceResult.data.Phone;
                    user.PhoneNo = deviceResult.data.Phone;
                    user.Save();
                }

            }
            // Vacancies.strGUID was set from user.GUID above, so this matches the GUID used in the
            // device request.
            result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            if (!string.IsNullOrEmpty(result))
            {
                datamap.statusresult statusResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult>(result);
                if (statusResult != null)
                {
                    if (statusResult.errorCode == 0)
                    {
                        if (statusResult.data != null)
                        {
                            if (statusResult.data.Count > 0)
                            {
                                // Each entry's JOBID is replaced by the result of looking that id
                                // up in the local job table; entries whose lookup yields 0 are
                                // dropped by the next loop.
                                foreach (datamap.retap status in statusResult.data)
                                {
                                    string strp = "select jobid from job where JobID={0}";
                                    status.JOBID = CSDatabase.GetScalar<int>(string.Format(strp, status.JOBID.ToString()));
                                }
                                // Walks backwards so RemoveAt does not shift entries not yet
                                // visited; e.g. ids [5, 0, 0] remove index 2, then 1, and leave
                                // [5].
                                for (int i = statusResult.data.Count - 1; i >= 0; i--)
                                {
                                    if (statusResult.data[i].JOBID == 0)
                                    {
                                        statusResult.data.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        // The filtered result is written to App.json and becomes Vacancies.status
                        // whenever errorCode is 0, even when data is null or empty.
                        string fN = System.IO.Path.Combine(Vacancies.strPath, "App.json");

                        using (var streamWriter = new StreamWriter(fN))
                        {
                            streamWriter.Write(Newtonsoft.Json.JsonConvert.SerializeObject(statusResult));
                            streamWriter.Close();
                            Vacancies.status = statusResult;
                        }
                    }
                }
            }
            result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + registerResult.data.GUID, null, false);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            else
            {
                datamap.cvresult cvResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult>(result);
                if (cvResult.errorCode == 0)
                {
                    // Unlike App.json, CV.json receives the raw reply text rather than a
                    // reserialized object.
                    var streamWriter = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                    streamWriter.Write(result);
                    streamWriter.Close();
                    Vacancies.myCV = cvResult;
                }
            }

            // bLinkedReg is cleared only after all three requests returned data.
            Vacancies.bLinkedReg = false;
            // When bFromAvail or bFromcallme is set, both are reset and this screen just closes;
            // otherwise it closes and opens Profile with SingleTop and NewTask.
            if (Vacancies.bFromAvail || Vacancies.bFromcallme)
            {
                Vacancies.bFromAvail = false;
                Vacancies.bFromcallme = false;
                Finish();
            }
            else
            {
                this.Finish();
                Intent intent = new Intent(this, typeof(Profile));
                 intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                this.StartActivity(intent);
            }
        }
        /// <summary>
        /// Signs in with LinkedIn, registering the member first when the server asks for it. A
        /// short register request with Social, the token as password and the email comes first;
        /// errorCode 0 goes straight to DoLoginProcess, errorCode 3 leads to the full registration
        /// also used by OnActivityResult, and any other code ends the attempt.
        /// </summary>
        public void Login()
        {
            Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
            // The member's profile and the requests block, so they run on a pool thread.
            System.Threading.ThreadPool.QueueUserWorkItem(x => {
            string strLinkID = "YOUR_LINKEDIN_CLIENT_ID";
            string strLinkSecret = "YOUR_LINKEDIN_CLIENT_SECRET";
            Vacancies.client = new LinkedINRestClient(strLinkID, strLinkSecret, Vacancies.accessToken2);
            Person person = Vacancies.client.RetrieveCurrentMemberProfile(ProfileField.All);
            string emailAddress = person.EmailAddress;
            string strCit = person.Location.Country.Code;

            string firstName = person.FirstName;
            string lastName = person.LastName;
            string strPassword = Vacancies.accessToken2.Token;
            string strPhoneNo = "Not Supplied";
            if (person.PhoneNumbers.Count > 0)
            {
                strPhoneNo = person.PhoneNumbers[0].PhoneNumber;
            }
            string strState = string.Empty;
            string strExtra2 = string.Empty;
            string strHouseNo = string.Empty;
            string strStreet = string.Empty;
            string strTown = string.Empty;
            string strCountry = string.Empty;
            string strPost = string.Empty;
            string strCountryCode=string.Empty;
            if (person.Location!=null)
            {
                strTown = person.Location.Name;
                strCountryCode = person.Location.Country.Code;
            }
            if (person.Positions.Count > 0)
            {
                strPost = person.Positions[0].Title;
            }
            string strSurname = string.Empty;
            strHouseNo = Vacancies.nBranch.ToString();
            if (Vacancies.bExtra2)
            {
                strStreet = "Not provided";
                strHouseNo = "Not provided";
                if (person.Positions.Count > 0)
                {
                    strStreet = person.Positions[0].Company.Name;
                    if (person.Positions.Count > 1)
                    {
                        strHouseNo = person.Positions[1].Company.Name;
                    }
                }
                strCountry = "Not provided";
                NSUserDefaults.StandardUserDefaults.SetString(strPost, "CJobTitle");
                NSUserDefaults.StandardUserDefaults.SetString(strStreet, "Address1");
                NSUserDefaults.StandardUserDefaults.SetString(strCountry, "Address2");
                NSUserDefaults.StandardUserDefaults.SetString(strTown, "Town");
                NSUserDefaults.StandardUserDefaults.SetString(strHouseNo, "PostCode");
            }
            // Quotes are written as %22 by hand; email and token are URL-encoded, while braces,
            // colons and commas go into the query unescaped.
            string pars = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register={%22Social%22:%22true%22,%22Password%22:%22" + HttpUtility.UrlEncode(strPassword) + "%22,%22EmailAddress%22:%22" + HttpUtility.UrlEncode(emailAddress) + "%22}";
            string result = Vacancies.GetWeb(pars, null, false);
            if (string.IsNullOrEmpty(result))
            {
                if (Vacancies.progress != null)
                    RunOnUiThread(() => Vacancies.progress.Hide());
                return;
            }
            result = result.Replace("ExtraDetails", "ExtraDetail");
            datamap.dataresult registerResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(result);
            if(registerResult.errorCode == 0)
            {
                // With bLinkedReg set, the token is linked to the account with Send=0 before the
                // sign-in completes.
                if (Vacancies.bLinkedReg)
                {
                    string strGUID = registerResult.data.GUID;
                    Vacancies.strGUID = strGUID;
                    result = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=0", null, false);
                    if (string.IsNullOrEmpty(result) && Vacancies.progress != null)
                        RunOnUiThread(() => Vacancies.progress.Hide());
                }
                DoLoginProcess(registerResult, strPassword);

            }
            else
            {
                // errorCode 3 is the only code that leads to registration; for any other code the
                // same reply is parsed again below and fails the errorCode check there.
                if (registerResult.errorCode == 3)
                {
                    if (Vacancies.nAgency == 3061)
                    {
                        // For agency 3061 the Vacancies.screen value is sent in place of the
                        // branch number.
                        strHouseNo = Vacancies.screen.ToString();
                    }
                    if (Vacancies.nAgency == 3091 || Vacancies.nAgency == 3084  || Vacancies.nAgency == 3094)
                    {
                        // With no branch chosen yet, the branch screen starts under request 33 and
                        // this attempt ends; OnActivityResult takes over when it returns.
                        if (Vacancies.nBranch == 0)
                        {
                            Intent intent = new Intent(this, typeof(branch));
                            StartActivityForResult(intent, 33);
                            if (Vacancies.progress != null)
                                RunOnUiThread(() => Vacancies.progress.Hide());
                            return;

                        }
                        else
                        {
                            strHouseNo = Vacancies.nBranch.ToString();
                        }
                    }
                    // Agency 3084 also needs Vacancies.strExtra before registering, collected by
                    // ExtraDetailsITS under request 44.
                    if(Vacancies.nAgency == 3084 && string.IsNullOrEmpty(Vacancies.strExtra))
                    {
                        Intent intent=new Intent(this, typeof(ExtraDetailsITS));
                        StartActivityForResult(intent, 44);
                        if (Vacancies.progress != null)
                            RunOnUiThread(() => Vacancies.progress.Hide());
                        return;
                    }
                    // Same body as in OnActivityResult, except that strHouseNo may hold the
                    // Vacancies.screen value for agency 3061.
                    string pars2 = "{\"PushToken\":\"" + Vacancies.Token + "\",\"extraStateProvince\":\""+strState+"!"+strExtra2+"\",\"extraDateOfBirth\":\"\\/Date(1325376000000)\\/\",\"extraSex\":\"M\",\"extraPostCode\":\"" + HttpUtility.JavaScriptStringEncode(strHouseNo) + "\",\"extraCity\":\"" + HttpUtility.JavaScriptStringEncode(strTown) + "\",\"extraStreetAddress\":\"" + HttpUtility.JavaScriptStringEncode(strCountry) + "\",\"extraHouseNo\":\"" + HttpUtility.JavaScriptStringEncode(strStreet) + "\",\"EmailAddress\":\"" + HttpUtility.JavaScriptStringEncode(emailAddress) + "\",\"First_Name\":\"" + HttpUtility.JavaScriptStringEncode(firstName) + "\",\"Availability\":1,\"HasWorkPermit\":true,\"RequireSponsorship\":false,\"DeviceMD5\":\"" + Vacancies.DeviceId + "\",\"Nickname\":\"" + HttpUtility.JavaScriptStringEncode(strSurname+"!"+strPost) + "\",\"Phone\":\"" + HttpUtility.JavaScriptStringEncode(strPhoneNo) + "\",\"Last_Name\":\"" + HttpUtility.JavaScriptStringEncode(lastName) + "\",\"Citizenship\":\"" + HttpUtility.JavaScriptStringEncode(strCountryCode) + "\",\"Password\":\"" + HttpUtility.UrlEncode(strPassword) + "\"}";
                    result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=register&Register=" + System.Uri.EscapeDataString(pars2), null, false);
                    if (string.IsNullOrEmpty(result))
                    {
                        if (Vacancies.progress != null)
                            RunOnUiThread(() => Vacancies.progress.Hide());
                        return;
                    }
                }
                // Reached with either the full registration reply or, for codes other than 3, the
                // first reply again, which then returns at the errorCode check.
                result = result.Replace("ExtraDetails", "ExtraDetail");
                registerResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.dataresult>(result);
                if (registerResult.errorCode != 0)
                {
                    if (Vacancies.progress != null)
                        RunOnUiThread(() => Vacancies.progress.Hide());
                    return;
                }
                string strGUID = registerResult.data.GUID;
                Vacancies.strGUID = strGUID;
                result = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token + "&Send=1", null, false);
                if (string.IsNullOrEmpty(result) && Vacancies.progress != null)
                    RunOnUiThread(() => Vacancies.progress.Hide());
                DoLoginProcess(registerResult, strPassword);
            }
            if(Vacancies.progress != null)
                RunOnUiThread(() => Vacancies.progress.Hide());
            });
        }
        /// <summary>
        /// Vacancies.DoMenu handles every item, and this screen closes whichever item is picked.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Vacancies.DoMenu(this, item.ItemId);
            this.Finish();
            return true;
        }
        /// <summary>
        /// Rebuilds the page: calls Vacancies.linkedin, restores the web view background and
        /// reloads Vacancies.dropurl.
        /// </summary>
        public void Reload()
        {
            Vacancies.linkedin();
            // API 15 gets the window color; other levels get a transparent web view so the window
            // background shows through.
            if (Build.VERSION.SdkInt == BuildVersionCodes.IceCreamSandwichMr1)
            {
                webItem.SetBackgroundColor(Vacancies.WindowColor);
            }
            else
            {
                webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            webItem.LoadUrl(Vacancies.dropurl);
        }
        protected override void OnCreate(Bundle bundle)
        {
            
            // RequestWindowFeature has to come before SetContentView; the title bar is removed
            // only below Honeycomb.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            SetContentView(Resource.Layout.authdrop);
            // Caption follows Vacancies.bLinkedReg, the same flag that chooses Login further down.
            if (Vacancies.bLinkedReg)
                Caption = "Login with LinkedIn";
            else
                Caption = "Authorize LinkedIn";
            base.OnCreate(bundle);
            ViewGroup mainView = (ViewGroup)Window.DecorView;
            wb = new WebViewClientEx();
            webItem = FindViewById<WebView>(Resource.Id.webView2);
            webItem.SetWebViewClient(wb);
            // bImages picks Vacancies.background as the window drawable; otherwise the window gets
            // a plain WindowColor.
            if (Vacancies.bImages)
            {
                mainView.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                mainView.SetBackgroundColor(Vacancies.WindowColor);
            }

            if (Build.VERSION.SdkInt == BuildVersionCodes.IceCreamSandwichMr1)
            {
                webItem.SetBackgroundColor(Vacancies.WindowColor);
            }
            else
            {
                webItem.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            // JavaScript is enabled so the page loaded from Vacancies.dropurl can run its scripts.
            webItem.Settings.JavaScriptEnabled = true;
            Vacancies.linkedin();
            // The token is checked after Vacancies.linkedin() runs; with a token, bLinkedReg
            // selects Login, otherwise the token is linked to the current Vacancies.strGUID and
            // the CV list is refreshed.
            if (Vacancies.accessToken2 != null)
            {
                if (Vacancies.bLinkedReg)
                    Login();
                else
                {
                    Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
                    System.Threading.ThreadPool.QueueUserWorkItem(x => {
                    // The link reply is not checked; only the listcvs reply decides what happens
                    // next.
                    string result = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token, null, false);
                    result = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
                    if (string.IsNullOrEmpty(result))
                    {
                        RunOnUiThread(() => Vacancies.progress.Hide());
                        return;
                    }
                    else
                    {
                        datamap.cvresult cvResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult>(result);
                        if (cvResult.errorCode == 0)
                        {
                            var streamWriter = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                            streamWriter.Write(result);
                            streamWriter.Close();
                            Vacancies.myCV = cvResult;
                            // FileAdded becomes 2 and the screen closes only when listcvs
                            // succeeds; otherwise the dialog is hidden and the screen stays open.
                            Vacancies.FileAdded = 2;
                            Finish();
                        }
                    }
                    RunOnUiThread(() => Vacancies.progress.Hide());
                    });
                }
            }
            else
            {
                // Without a token the page at Vacancies.dropurl is loaded into the web view while
                // the progress dialog is shown.
                Vacancies.progress = ProgressDialog.Show(this, "Connecting to LinkedIn              ", "Please Wait...", true);
                webItem.LoadUrl(Vacancies.dropurl);
            }
        }
    }
}
