/*
 * Shows a month calendar for the expense claim held in Vacancies.ExpenseClaim, lists the expenses
 * of the chosen day, and sends the claim to the server. OnCreate wires up the calendar callbacks,
 * the two buttons and the list. Choosing a day stores it in Vacancies.ExpenseDate and calls
 * HasExpense, which rebuilds the list adapter from the claim's categories. SendClaim passes
 * sign-in, approval and confirmation checks and a declaration dialog, then on a pool thread
 * uploads unsent receipts, posts the claim as JSON, and starts a new empty claim that keeps the
 * details and vehicle. Two expandable list adapters render dictionaries of grouped "keyword,value"
 * strings.
 */
using System;
using System.Net;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Data;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Vici.CoolStorage;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;
using belreria;


namespace belreria
{
    /// <summary>
    /// Calendar screen for the current claim; the three static fields below are shared by every
    /// instance of this activity and are reassigned in OnCreate.
    /// </summary>
    [Activity(Label = "")]
    public class Expenses : ActivityA
    {
        protected Android.App.Dialog currentDialog;
        string dialogMessage;
        protected const int MESSAGE_DIALOG = 2;
        /// <summary>
        /// Holds the window's decor view, set in OnCreate and used to apply the background and to
        /// find the two buttons.
        /// </summary>
        ViewGroup view;

        /// <summary>
        /// Set in OnCreate and OnResume; the send worker also redraws it through RunOnUiThread
        /// after a successful submit.
        /// </summary>
        static CalendarMonthView calendarView;
        /// <summary>
        /// Replaced on each HasExpense call, so listView_ItemClick always reads from the adapter
        /// the list is currently showing.
        /// </summary>
        static CalExpenseListAdapter expenseAdapter;
        /// <summary>
        /// Assigned in OnCreate before the first HasExpense call, because HasExpense attaches its
        /// new adapter to this list.
        /// </summary>
        static ListView lst;

        public Expenses()
        {
        }

        /// <summary>
        /// Menu items come from Vacancies.Menus, so this screen shows the same menu as the others
        /// that call it.
        /// </summary>
        public override Boolean OnCreateOptionsMenu(IMenu menu)
        {
            Vacancies.Menus(menu);
            return true;
        }

        public override Boolean OnOptionsItemSelected(IMenuItem item)
        {
            // Vacancies.DoMenu handles the chosen item, and this screen then closes whichever item
            // was picked; the method always reports the item as handled.
            Vacancies.DoMenu(this,item.ItemId,11);
			Finish();
            return true;
        }

        /// <summary>
        /// Scans every category's expenses for those whose date part equals _date, wraps each match
        /// with its category index and row, and shows these in the list through a new adapter. It
        /// returns whether any matched. An empty result still attaches an empty adapter, which
        /// clears the list. _date is compared exactly with ex.date.Date, so it must carry no time
        /// of day.
        /// </summary>
        bool HasExpense(DateTime _date)
        {
            bool bFound = false;

            List<datamap.ExpenseEx> objs = new List<datamap.ExpenseEx>();

            // s is the category's position in m_Categories and goes up after every category,
            // matched or not. Example: no match in category 0 and a match at row 2 of category 1
            // gives ExpenseEx(1, 2, ...).
            int s = 0;

            foreach (datamap.ExpenseCategory sect in Vacancies.ExpenseClaim.m_Categories)
            {
                for (int i=0;i<sect.m_Expenses.Count;i++)
                {
                    if (sect.m_Expenses[i].date.Date == _date)
                    {
                        objs.Add(new datamap.ExpenseEx(s, i, sect.m_Expenses[i]));
                        bFound = true;
                    }
                }
                s++;
            }

            // A fresh adapter is built instead of updating the old one, so the list's positions
            // always match the objs just found.
            expenseAdapter = new CalExpenseListAdapter(this, objs);
            lst.Adapter = expenseAdapter;
            expenseAdapter.NotifyDataSetChanged();

            return bFound;
        }

        /// <summary>
        /// Runs after OnCreate and on every return from another screen such as ExpenseView, so
        /// edits made there show on the calendar and in the list.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // calendarView and expenseAdapter are static and outlive this activity instance; they are rebuilt
            // here only when calendarView has not been set.
            if (calendarView == null)
            {
                calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendarView);

                ListView lst = FindViewById<ListView>(Resource.Id.ListView02);

                List<datamap.ExpenseEx> objs = new List<datamap.ExpenseEx>();
                expenseAdapter = new CalExpenseListAdapter(this, objs);
                lst.Adapter = expenseAdapter;
            }

            // Redraw makes the calendar call IsDateExpense for each day; the chosen day's expenses
            // are loaded again after it.
            expenseAdapter.NotifyDataSetChanged();

            calendarView.Redraw();
            // Vacancies.ExpenseDate holds the last chosen day, set to today in OnCreate and
            // updated by OnDateSelect; .Date drops any time part before the comparison in
            // HasExpense.
            HasExpense(Vacancies.ExpenseDate.Date);
        }

        /// <summary>
        /// Runs a chain of checks, and each failing check shows a dialog and returns. The user must
        /// be signed in, the server must not answer "NO" to the approval request, and the claim
        /// details must be confirmed. Only then does the declaration dialog appear, and its OK
        /// button starts the upload.
        /// </summary>
        void SendClaim()
        {
            if (Vacancies.signedin)
            {
                WebClient myWebClient = new WebClient();
                string url = Vacancies.strProdUrl + "allowed.aspx?Agency=" + Vacancies.nAgency.ToString()
                    + "&GUID=" + Vacancies.strGUID;
                // This request runs on the UI thread and waits for the server reply; when it
                // fails, nothing is sent.
                Byte[] PageHTMLBytes;
                try
                {
                    PageHTMLBytes = myWebClient.DownloadData(url);
                }
                catch (Exception allowedError)
                {
                    AlertDialog.Builder failBuilder = new AlertDialog.Builder(this);
                    failBuilder.SetMessage("Claim Submit Failed. Please try again." + allowedError.Message);
                    failBuilder.SetPositiveButton(Resource.String._OK, (obj, e2) => { });
                    failBuilder.Show();
                    return;
                }
                UTF8Encoding oUTF8 = new UTF8Encoding();
                string result = oUTF8.GetString(PageHTMLBytes);
                // Only the exact reply "NO" blocks sending; any other text, including an empty
                // reply, lets the claim continue.
                if (result == "NO")
                {
                    // The agency record is read by Vacancies.nAgency and may be null, which both
                    // branches check; when it is present, its first office must exist because
                    // Offices[0] is read.
                    datamap.Agency ag = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
                    AlertDialog.Builder notApprovedBuilder = new AlertDialog.Builder(this);

                    if (Vacancies.IsPhone(this))
                    {
                        notApprovedBuilder.SetMessage("Sorry, you have not yet been approved. Ring us so we can complete the process?");
                        notApprovedBuilder.SetPositiveButton(Resource.String.strYes, (object sender, DialogClickEventArgs e) =>
                        {
                            if (ag != null)
                            {
                                // ActionCall dials the agency's first office number at once,
                                // without opening the dialler first.
                                var uri = Android.Net.Uri.Parse("tel:" + ag.Offices[0].Telephone.Trim());
                                var intent = new Intent(Intent.ActionCall, uri);
                                StartActivity(intent);
                            }
                        });
                        notApprovedBuilder.SetNegativeButton(Resource.String.strCancel, (sender, e) => { });

                    }
                    else
                    {
                        // On a non-phone device the number is shown in the message instead of
                        // being dialled, when the agency record could be read.
                        string phone = ag != null ? " on " + ag.Offices[0].Telephone.Trim() : string.Empty;
                        notApprovedBuilder.SetMessage("Sorry, you have not yet been approved. Ring us" + phone + " so we can complete the process.");
                        notApprovedBuilder.SetPositiveButton(Resource.String._OK, (sender, e) => { });

                    }

                    notApprovedBuilder.Show();
                    return;
                }

                // A confirmation goes stale after 30 seconds from Vacancies.lasttime. For example,
                // details confirmed 45 seconds ago are marked unconfirmed and must be confirmed
                // again, while at 20 seconds the stored flag stands.
                if ((DateTime.Now - Vacancies.lasttime).TotalSeconds > 30)
                {
                    Vacancies.ExpenseClaim.ClaimDetails.bConfirmed = false;
                }

                // The user is sent to claimdetails and must press Send again afterwards; nothing
                // resumes sending by itself.
                if (Vacancies.ExpenseClaim.ClaimDetails.IsConfirmed() == false)
                {
                    AlertDialog.Builder confirmBuilder = new AlertDialog.Builder(this);
                    confirmBuilder.SetMessage("Please confirm your claim details are correct before sending.");
                    confirmBuilder.SetPositiveButton(Resource.String._OK, (sender, e) =>
                    {
                        var intent = new Intent(this, typeof(claimdetails));
                        StartActivity(intent);
                    });
                    confirmBuilder.Show();
                    return;
                }

                // This is the last check before sending: Cancel does nothing, and OK starts the
                // upload.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("I declare that the expenses I have claimed were incurred wholly, necessarily and exclusively in the execution of my duties as an employee of Example Staffing"
                         + ". I confirm that I have read and understood the Example Staffing expenses policy as found in the information section of this App and agree that I will comply with the policy and explanatory notes.");
                builder.SetNegativeButton(Resource.String.strCancel, (sender, e) => { });
                builder.SetPositiveButton(Resource.String._OK, (sender, e) =>
                {

                    // The progress dialog is created on the UI thread. The worker later replaces
                    // it at each stage, so the captured progress variable is reassigned, and every
                    // Hide acts on the dialog currently shown.
                    var progress = ProgressDialog.Show(this, "Sending Receipts         ", "Please Wait...", true);

                    // The network work runs on a pool thread, and every dialog change goes back
                    // through RunOnUiThread. Receipts are uploaded with the same myWebClient used
                    // for the approval check.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        // result is the outer local captured by this lambda; it is cleared here
                        // and then holds each server reply in turn.
                        result = "";
                        string strImageRequest;

                        // This is the base request for receipt images; each receipt's FileName is
                        // appended to it, and the file is read from rec.strPath.
                        strImageRequest = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=expenseimage2&GUID=" + Vacancies.strGUID + "&FileName=";

                        // nIm counts every receipt visited in this pass, including ones already on
                        // the server, and its value appears in the progress title.
                        int nIm = 0;

                        foreach (datamap.ExpenseCategory sect in Vacancies.ExpenseClaim.m_Categories)
                        {
                            foreach (datamap.Expense ex in sect.m_Expenses)
                            {
                                // Expenses without receipts may have a null Receipts list, so they
                                // are skipped.
                                if (ex.Receipts != null)
                                {
                                    foreach (datamap.Receipt rec in ex.Receipts)
                                    {
                                        try
                                        {

                                            // Receipts already flagged bSavedOnServer are skipped,
                                            // so sending again after a failure uploads only those
                                            // still unsent. The flag is set only after UploadFile
                                            // returns without throwing.
                                            if (rec.bSavedOnServer == false)
                                            {
                                                Byte[] ResponseBytes;
                                                // Upload the receipt image to the server
                                                ResponseBytes = myWebClient.UploadFile(strImageRequest + rec.FileName, rec.strPath);
                                                result = System.Text.Encoding.UTF8.GetString(ResponseBytes);

                                                rec.bSavedOnServer = true;
                                            }
                                        }
                                        catch (Exception uploadError)
                                        {
                                            // When an upload fails, the claim is saved with the
                                            // flags of the receipts already sent, an error is
                                            // shown, and the whole worker returns, so the claim
                                            // itself is not posted.
                                            RunOnUiThread(() =>
                                            {
                                                progress.Hide();

                                                // Save the Claim
                                                datamap.DefaultExpenses.Save();

                                                AlertDialog.Builder failBuilder = new AlertDialog.Builder(this);
                                                failBuilder.SetMessage("Claim Submit Failed. Please try again." + uploadError.Message);
                                                failBuilder.SetPositiveButton(Resource.String._OK, (obj, e2) => { });
                                                failBuilder.Show();
                                            });
                                            return;
                                        }
                                        nIm++;
                                        // nShown copies the count at this point, because the UI
                                        // callback runs later and nIm may have grown by then.
                                        int nShown = nIm;
                                        RunOnUiThread(() =>
                                        {
                                            // The dialog is swapped for a new one whose title
                                            // carries the running receipt count.
                                            progress.Hide();
                                            progress = ProgressDialog.Show(this, "Uploading Receipts " + nShown.ToString(), "Please Wait...", true);
                                        });
                                    }
                                }
                            }
                        }

                        // Every receipt is on the server by this point; the dialog changes to show
                        // that the claim itself is being sent.
                        RunOnUiThread(() =>
                        {
                            progress.Hide();
                            progress = ProgressDialog.Show(this, "Sending Claim       ", "Please Wait...", true);
                        });

                        // The whole claim is serialized with Json.NET after the receipt flags have
                        // been updated. It is sent below as the single form field "Data" in a
                        // POST.
                        string SerializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(Vacancies.ExpenseClaim);

                        string strRequest = Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=expense&GUID=" + Vacancies.strGUID;
                        // A separate WebClient is used for the claim post.
                        WebClient webClient = new WebClient();
                        NameValueCollection postData = new NameValueCollection()
                        {
                                { "Data", SerializedObject }
                        };

                        // Reuses the PageHTMLBytes local from the approval check; a failed post
                        // leaves the reply empty.
                        try
                        {
                            PageHTMLBytes = webClient.UploadValues(strRequest, "POST", postData);

                            result = oUTF8.GetString(PageHTMLBytes);
                        }
                        catch (Exception)
                        {
                            result = "";
                        }

                        // Only an empty or null reply, or a failed post, is treated as failure; any
                        // other text counts as success.
                        if (string.IsNullOrEmpty(result))
                        {
                            RunOnUiThread(() =>
                            {
                                progress.Hide();

                                // Save the Claim
                                datamap.DefaultExpenses.Save();

                                AlertDialog.Builder failBuilder = new AlertDialog.Builder(this);
                                failBuilder.SetMessage("Claim Submit Failed. Please try again.");
                                failBuilder.SetPositiveButton(Resource.String._OK, (obj, e2) => { });
                                failBuilder.Show();
                            });
                            return;
                        }

                        // Write out a JSON Record of the Claim
                        String root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                        // The name is "Claim" followed by the local time as
                        // day-month-year_hour-minute-second with 12-hour hours; no extension is
                        // added.
                        string strFilePath = "Claim" + DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                        string strPath = System.IO.Path.Combine(root, strFilePath);
                        // The record goes to the MyDocuments special folder, written again from
                        // the claim as it was posted.
                        StreamWriter sw = new StreamWriter(strPath);
                        sw.Write(Newtonsoft.Json.JsonConvert.SerializeObject(Vacancies.ExpenseClaim));
                        sw.Close();

                        // Store these before creating a new Expense Claim
                        datamap.Vehicle veh = Vacancies.ExpenseClaim.Vehicle;
                        datamap.BaseExpense det = Vacancies.ExpenseClaim.ClaimDetails;
                        // The kept details are marked unconfirmed, so the next claim must be
                        // confirmed again before it can be sent.
                        det.bConfirmed = false;

                        // Create a new Expense Claim
                        Vacancies.ExpenseClaim = datamap.DefaultExpenses.Empty();

                        // Retain the Claim Details between claims
                        Vacancies.ExpenseClaim.ClaimDetails = det;
                        Vacancies.ExpenseClaim.Vehicle = veh;

                        // Save the Claim
                        datamap.DefaultExpenses.Save();

                        // Redrawing the calendar makes IsDateExpense run against the new empty
                        // claim, which clears the expense marks.
                        RunOnUiThread(() =>
                        {
                            progress.Hide();
                            calendarView.Redraw();

                            AlertDialog.Builder doneBuilder = new AlertDialog.Builder(this);
                            doneBuilder.SetMessage("Your expense claim has been submitted.");
                            doneBuilder.SetPositiveButton(Resource.String._OK, (obj, e2) => { });
                            doneBuilder.Show();
                        });
                    });

                });

                builder.Show();

            }
            else
            {
                // Reached when Vacancies.signedin is false; OK opens the Profile screen to sign
                // in.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please Login to send your claim.");
                builder.SetPositiveButton(Resource.String._OK, (sender, e) =>
                {
                    var intent = new Intent(this, typeof(Profile));
                    StartActivity(intent);
                });
                builder.Show();
            }
            return;
        }

        /// <summary>
        /// The clicked position indexes straight into expenseAdapter, because HasExpense always
        /// rebuilds the adapter from the rows shown.
        /// </summary>
        private void listView_ItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            // Select one of the entries in the current day.
            datamap.ExpenseEx ex = expenseAdapter.GetItemAtPosition(e.Position);

            // Category index and row are passed through Vacancies and not through the intent, so
            // ExpenseView can locate the expense in Vacancies.ExpenseClaim.
            Vacancies.ExpenseCatID = ex._nSection;
            Vacancies.ExpenseRow = ex._nRow;

            var intent = new Intent(this, typeof(ExpenseView));
            intent.PutExtra("bEdit", true);
            // The list and calendar are refreshed by OnResume when ExpenseView closes.
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Sets up the layout, background, buttons, list and calendar callbacks.
        /// Vacancies.ExpenseDate is reset to today each time the screen is created, and the claim
        /// is loaded through DefaultExpenses.Get only when none is already in memory.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            Caption = "Standard - Expenses";

            SetContentView(Resource.Layout.expenses);
            base.OnCreate(bundle);

            // Initialise date
            Vacancies.ExpenseDate = DateTime.Today;
            if (Vacancies.ExpenseClaim == null)
            {
                // If not retrieve the expense claim
                Vacancies.ExpenseClaim = datamap.DefaultExpenses.Get();
            }

            view = (ViewGroup)Window.PeekDecorView();
            // Vacancies.bImages chooses between the shared background drawable and a plain window
            // colour.
            if (Vacancies.bImages)
            {
                view.SetBackgroundDrawable(Vacancies.background);
            }
            else
            {
                view.SetBackgroundColor(Vacancies.WindowColor);
            }

            View v = FindViewById<View>(Resource.Id.viewTint);
            v.SetBackgroundColor(Vacancies.TintColor);

            Button button = (Button)view.FindViewById(Resource.Id.Exp_ButtonExpenses);
            button.SetTextSize(Android.Util.ComplexUnitType.Pt, 6f);
            helper.ButtonColor(button);
            button.Visibility = ViewStates.Visible;
            // Opens the expenselist screen with SingleTop and NewTask flags.
            button.Click += delegate
            {
                var intent = new Intent(this, typeof(expenselist));
                intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                StartActivity(intent);
            };

            Button sendButton = (Button)view.FindViewById(Resource.Id.Exp_ButtonSend);
            sendButton.SetTextSize(Android.Util.ComplexUnitType.Pt, 6f);
            // Each press runs the full SendClaim checks again from the start.
            sendButton.Click += delegate
            {
                SendClaim();
            };
            helper.ButtonColor(sendButton);
            sendButton.Visibility = ViewStates.Visible;

            lst = FindViewById<ListView>(Resource.Id.ListView02);
            lst.ItemClick += new EventHandler<ListView.ItemClickEventArgs>(listView_ItemClick);
            // The list first shows today's expenses; this also creates expenseAdapter before
            // NotifyDataSetChanged is called on it.
            HasExpense(DateTime.Now.Date);
            expenseAdapter.NotifyDataSetChanged();

            // The calendar is set up after HasExpense, whose callbacks below rely on the claim
            // loaded above.
            calendarView = FindViewById<CalendarMonthView>(Resource.Id.calendarView);
            calendarView.SetDate(DateTime.Now, true);
            // Every day tapped replaces the list's contents, even when that day has no expenses.
            calendarView.OnDateSelect = (date) =>
            {
                // New expenses are for the chosen day, and the list shows its expenses.
                Vacancies.ExpenseDate = date;
                HasExpense(date);
            };

            // A month change is only written to the console; the list keeps the day chosen last.
            calendarView.OnMonthChanged = (obj) => Console.WriteLine("Month changed! New date: {0}", obj.ToShortDateString());
            // Only today and earlier days can be chosen; comparing date parts lets all of today
            // count.
            calendarView.IsDateAvailable = date => (date.Date <= DateTime.Today.Date);
            // Every day is reported as marked, whatever it holds.
            calendarView.IsDateMarked = date => true;
            // The days the calendar asks about are looked up in the claim; the list keeps the
            // chosen day's entries.
            calendarView.IsDateExpense = date =>
            {

                // True when any category holds any expense whose date part equals the given day.
                // The calendar's date must be at midnight for this exact comparison to match.
                return Vacancies.ExpenseClaim.m_Categories.Exists(sect => sect.m_Expenses.Exists(ex => ex.date.Date == date));
            };

        }

    }

    /// <summary>
    /// Renders a dictionary as an expandable list: each key is a group heading, and its string list
    /// supplies the children. Child strings are split at the first comma into keyword and value
    /// text views. Group order is taken once from the dictionary's keys in the constructor.
    /// </summary>
    class ExpenseListAdapter : BaseExpandableListAdapter
    {
        Dictionary<string, List<string>> _dictGroup;
        List<string> _lstGroupID;
        private Activity _activity;

        public ExpenseListAdapter(Activity activity, Dictionary<string, List<string>> dictGroup)
        {
            this._dictGroup = dictGroup;
            this._activity = activity;
            // This key list fixes the group order, and groupPosition indexes into it in every
            // lookup below.
            this._lstGroupID = dictGroup.Keys.ToList();
        }

        /// <summary>
        /// The child string is converted to Java.Lang.Object implicitly on return.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]][childPosition];
        }

        /// <summary>
        /// Ids are positions, and HasStableIds reports them as stable.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return _dictGroup[_lstGroupID[groupPosition]].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild,
            View convertView, ViewGroup parent)
        {
            string strChild = _dictGroup[_lstGroupID[groupPosition]][childPosition];
            // A recycled row view is reused as it is; a new one is inflated only when the list
            // passes none.
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.ExpHeader2, null);
            }

            TextView tvKeyword = convertView.FindViewById<TextView>(Resource.Id.tv_SubGroupIDKeyword);
            TextView tvValue = convertView.FindViewById<TextView>(Resource.Id.tv_SubGroupIDValue);

            tvKeyword.SetTextColor(Color.Black);
            tvValue.SetTextColor(Color.Black);

            // Split at the first comma: "Parking,4.00" gives "Parking" and "4.00", "a,b,c" gives
            // "a" and "b,c", and a string with no comma becomes the keyword with an empty value.
            string strUse = strChild;
            int pos = strUse.IndexOf(",");
            string strKeyword, strValue = "";
            if (pos == -1)
            {
                strKeyword = strUse;
            }
            else
            {
                strKeyword = strUse.Substring(0, pos);
                strValue = strUse.Substring(pos + 1);
            }
            tvKeyword.SetText(strKeyword, TextView.BufferType.Normal);
            tvValue.SetText(strValue, TextView.BufferType.Normal);

            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return _lstGroupID[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// The group row shows the dictionary key unchanged in tv_GroupName.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            string strGroup = _lstGroupID[groupPosition];
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.ExpHeader, null);
            }

            TextView tvKeyword = convertView.FindViewById<TextView>(Resource.Id.tv_GroupName);
            tvKeyword.SetText(strGroup, TextView.BufferType.Normal);

            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// The count is read from the dictionary on each call.
        /// </summary>
        public override int GroupCount
        {
            get { return _dictGroup.Count; }
        }

        public override bool HasStableIds
        {
            get { return true; }
        }
    }

        /// <summary>
        /// Works like ExpenseListAdapter, but a child's first character sets its style, and group
        /// keys hold a name and a value separated by a comma. A child starting with "*" or "_"
        /// loses that character and is shown in the plain typeface; any other child is shown bold.
        /// Groups use the ExpHeader1 layout with a second text view for the value.
        /// </summary>
        class ExpendListAdapter : BaseExpandableListAdapter
        {
            Dictionary<string, List<string>> _dictGroup;
            List<string> _lstGroupID;
            private Activity _activity;

            // constructor
            public ExpendListAdapter(Activity activity, Dictionary<string, List<string>> dictGroup)
            {
                this._dictGroup = dictGroup;
                this._activity = activity;
                this._lstGroupID = dictGroup.Keys.ToList();
            }

            public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
            {
                return _dictGroup[_lstGroupID[groupPosition]][childPosition];
            }

            public override long GetChildId(int groupPosition, int childPosition)
            {
                return childPosition;
            }

            public override int GetChildrenCount(int groupPosition)
            {
                return _dictGroup[_lstGroupID[groupPosition]].Count;
            }

            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild,
                View convertView, ViewGroup parent)
            {
                string strChild = _dictGroup[_lstGroupID[groupPosition]][childPosition];
                if (convertView == null)
                {
                    convertView = _activity.LayoutInflater.Inflate(Resource.Layout.ExpHeader2, null);
                }

                TextView tvKeyword = convertView.FindViewById<TextView>(Resource.Id.tv_SubGroupIDKeyword);
                TextView tvValue = convertView.FindViewById<TextView>(Resource.Id.tv_SubGroupIDValue);

                tvKeyword.SetTextColor(Color.Black);
                tvValue.SetTextColor(Color.Black);

                string strUse = strChild;
                // A recycled view may have been bold, so the plain typeface is set first.
                tvKeyword.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                tvValue.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                // Child strings must be non-empty, because their first character is read here. For
                // example, "*Fuel,10.00" shows plain "Fuel" and "10.00", while "Total,30.00" shows
                // both parts in bold.
                if (strUse.Substring(0, 1) == "*")
                {
                    strUse = strUse.Substring(1);
                 }
                else if (strUse.Substring(0,1) == "_")
                {
                    strUse = strUse.Substring(1);
                }
                else
                {
                    tvKeyword.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                    tvValue.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }

                // The rest is split at its first comma, exactly as in ExpenseListAdapter.
                int pos = strUse.IndexOf(",");
                string strKeyword, strValue = "";
                if (pos == -1)
                {
                    strKeyword = strUse;
                }
                else
                {
                    strKeyword = strUse.Substring(0, pos);
                    strValue = strUse.Substring(pos + 1);
                }
                tvKeyword.SetText(strKeyword, TextView.BufferType.Normal);
                tvValue.SetText(strValue, TextView.BufferType.Normal);

                return convertView;
            }


            public override Java.Lang.Object GetGroup(int groupPosition)
            {
                return _lstGroupID[groupPosition];
            }

            public override long GetGroupId(int groupPosition)
            {
                return groupPosition;
            }

            public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
            {
                string strGroup = _lstGroupID[groupPosition];
                if (convertView == null)
                {
                    convertView = _activity.LayoutInflater.Inflate(Resource.Layout.ExpHeader1, null);
                }

                // Every group key must contain a comma, since pos is used without a -1 check. For
                // example, "Travel,45.00" puts "Travel" in tv_GroupName and "45.00" in
                // tv_TotalProfit.
                int pos = strGroup.IndexOf(",");
                string strKeyword = strGroup.Substring(0, pos);
                string strValue = strGroup.Substring(pos + 1);

                TextView tvKeyword = convertView.FindViewById<TextView>(Resource.Id.tv_GroupName);
                tvKeyword.SetText(strKeyword,TextView.BufferType.Normal);
                TextView tvValue = convertView.FindViewById<TextView>(Resource.Id.tv_TotalProfit);
                tvValue.SetText(strValue, TextView.BufferType.Normal);

                return convertView;
            }

            public override bool IsChildSelectable(int groupPosition, int childPosition)
            {
                return true;
            }

            /// <summary>
            /// The count is read from the dictionary on each call, while positions index the key
            /// list taken in the constructor.
            /// </summary>
            public override int GroupCount
            {
                get { return _dictGroup.Count; }
            }

            public override bool HasStableIds
            {
                get { return true; }
            }
        }

        
}
