/*
 * Shows the current expense claim as an expandable list, and lets the user add, edit and remove
 * expenses through ExpenseView. There is one group per category, keyed by its description, and one
 * "ddd dd MMM,description" row per expense. State passes through static fields of Vacancies: a
 * click sets ExpenseCatID and ExpenseRow before ExpenseView starts, and OnActivityResult reads
 * them back to patch dictGroup in place instead of rebuilding it. The Done button switches between
 * the whole claim and only the expenses dated Vacancies.ExpenseDate, rebuilding dictGroup each
 * time. Shown lets the click and result handlers map visible row numbers to indexes in m_Expenses.
 */
using System;
using System.Collections.Generic;
using Vici.CoolStorage;
using datamap;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Provider;
using System.Diagnostics;
using Android.Graphics;
using MonoDroid.Dialog;

namespace belreria
    {
    [Activity(Label = "Expenses")]
    public class expenselist : ActivityA
        {
        private View clicked;
        private int nPos;
        /// <summary>
        /// Window decor view, used in OnCreate to look up the Done button.
        /// </summary>
        private ViewGroup view;
        /// <summary>
        /// Adapter over dictGroup, built in OnCreate; each change to dictGroup is followed by
        /// ex.NotifyDataSetChanged so the list redraws.
        /// </summary>
        private ExpenseListAdapter ex;
        /// <summary>
        /// Keys are category descriptions and lists hold "ddd dd MMM,description" rows of the shown
        /// expenses in the order of each category's m_Expenses; nPos is the row clicked.
        /// </summary>
        Dictionary<string, List<string>> dictGroup = new Dictionary<string, List<string>>();
        List<string> lstKeys = new List<string>();
        /// <summary>
        /// Read once when the activity object is created, while OnActivityResult reads
        /// Vacancies.ExpenseClaim directly, so both must refer to the same claim while this list is
        /// open.
        /// </summary>
        public datamap.ExpenseClaim catlist = Vacancies.ExpenseClaim;
        public override bool OnCreateOptionsMenu(IMenu menu)
            {
            // Vacancies.Menus fills the menu; returning true lets Android show it.
            Vacancies.Menus(menu); return true;
            }

        public override bool OnOptionsItemSelected(IMenuItem item)
            {
            // Vacancies.DoMenu handles the item with this activity and the value 3, and the list
            // is then closed whichever item was picked.
            Vacancies.DoMenu(this, item.ItemId, 3);
            Finish();
            return true;
            }

        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, global::Android.Content.Intent data)
            {
            base.OnActivityResult(requestCode, resultCode, data);
            // Canceled results leave dictGroup untouched, so only a confirmed add, edit or delete
            // changes the list.
            if (resultCode == global::Android.App.Result.Ok)
                {
                // A missing bEdit extra reads as false and is handled as an add.
                if (data.GetBooleanExtra("bEdit", false))
                    {
                    // A non-negative ExpenseRow means the row was edited and is re-rendered in
                    // place; a negative one encodes a deletion of the clicked row.
                    if (Vacancies.ExpenseRow >= 0)
                        {
                        var ExpRow = Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].m_Expenses[Vacancies.ExpenseRow];
                        dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription][nPos] = ExpRow.date.ToString("ddd dd MMM") + "," + ExpRow.strDescription;
                        }
                    else
                        {
                        dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription].RemoveAt(nPos);
                        }
                    }
                else
                    {
                    // For an add, ExpenseRow must point at the new expense that ExpenseView
                    // created in that category; its row goes in at its place among the shown.
                    var ExpRow = Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].m_Expenses[Vacancies.ExpenseRow];
                    // Example: shown rows A and C plus a new same-day D appended to m_Expenses
                    // give FindAll(Shown) = [A, C, D], so the row is inserted at index 2. The new
                    // expense must pass Shown, or IndexOf gives -1 and List.Insert throws
                    // ArgumentOutOfRangeException.
                    dictGroup[Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].strDescription].Insert(Vacancies.ExpenseClaim.m_Categories[Vacancies.ExpenseCatID].m_Expenses.FindAll(Shown).IndexOf(ExpRow), ExpRow.date.ToString("ddd dd MMM") + "," + ExpRow.strDescription);
                    }
                // Needed after every branch above, since dictGroup is changed in place.
                ex.NotifyDataSetChanged();
                }
            }
        /// <summary>Whether the list shows the expense: all of the claim, or the day view's (its button then reads "View Claim").</summary>
        bool Shown(datamap.Expense expense)
            {
            return FindViewById<Button>(Resource.Id.Done).Text == "View Day" || expense.date.Date == Vacancies.ExpenseDate.Date;
            }

        protected override void OnResume()
            {
            base.OnResume();
            }

        protected override void OnCreate(Android.OS.Bundle bundle)
            {
            base.OnCreate(bundle);
            // Android accepts window features only before SetContentView, so the no-title request
            // comes first; from Honeycomb on it is skipped.
            if (global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.Honeycomb)
                RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.expenses);

            Caption = "Standard";
			
            base.OnCreate(bundle);
            view = (ViewGroup)Window.PeekDecorView();

            Agency agency = Agency.ReadSafe(Vacancies.nAgency);
			
			View layoutheader = FindViewById<View>(belreria.Resource.Id.relTop);
					layoutheader.SetBackgroundColor(Vacancies.TintColor);
			
            Android.Widget.Button btnView = (Android.Widget.Button)view.FindViewById(Resource.Id.Done);
            btnView.SetTextSize(Android.Util.ComplexUnitType.Mm, 6);
			helper.ButtonColor(btnView);
            btnView.Visibility = Android.Views.ViewStates.Visible;
            // The button text is the state: "View Day" means the full claim is shown and a click
            // narrows to Vacancies.ExpenseDate; any other text widens back to the full claim.
            btnView.Click += ((a, b) =>
                {
                    if (btnView.Text == "View Day")
                        {
                        btnView.SetText("View Claim", TextView.BufferType.Normal);
                        // Clearing first is required because Dictionary.Add throws on a key
                        // already present; for the same reason, two categories with the same
                        // strDescription make any rebuild throw.
                        dictGroup.Clear();
                        foreach (datamap.ExpenseCategory cat in catlist.m_Categories)
                            {
                            List<string> lstCatExpenses = new List<string>();
                            foreach (datamap.Expense expense in cat.m_Expenses)
                                {
                                // Only the date part is compared, so an expense at any time of
                                // that day is kept; a category with none still gets an empty
                                // group, keeping group positions equal to category indexes.
                                if (expense.date.Date == Vacancies.ExpenseDate.Date)
                                    {
                                    lstCatExpenses.Add(expense.date.ToString("ddd dd MMM") + "," + expense.strDescription);
                                    }
                                }
                            dictGroup.Add(cat.strDescription, lstCatExpenses);
                            }
                        ex.NotifyDataSetChanged();
                        }
                    else
                        {
                        btnView.SetText("View Day", TextView.BufferType.Normal);
                        dictGroup.Clear();
                        foreach (datamap.ExpenseCategory cat in catlist.m_Categories)
                            {
                            List<string> lstCatExpenses = new List<string>();
                            foreach (datamap.Expense expense in cat.m_Expenses)
                                {
                                lstCatExpenses.Add(expense.date.ToString("ddd dd MMM") + "," + expense.strDescription);
                                }
                            dictGroup.Add(cat.strDescription, lstCatExpenses);
                            }
                        ex.NotifyDataSetChanged();
                        }
                });

            ExpandableListView ev = FindViewById<ExpandableListView>(Resource.Id.elvExpandable);
           
            // The first build lists every expense, which Shown treats as the state where the
            // button reads "View Day".
            foreach (datamap.ExpenseCategory cat in catlist.m_Categories)
                {
                List<string> lstCatExpenses = new List<string>();
                foreach (datamap.Expense expense in cat.m_Expenses)
                    {
                    lstCatExpenses.Add(expense.date.ToString("ddd dd MMM") + "," + expense.strDescription);
                    }
                dictGroup.Add(cat.strDescription, lstCatExpenses);
                
                }
            ex = new ExpenseListAdapter(this, dictGroup);
            ev.SetAdapter(ex);
            ev.DividerHeight = 0;

            ev.ChoiceMode = Android.Widget.ChoiceMode.Single;

            // Groups are expanded only here in OnCreate, not after the Done button rebuilds
            // dictGroup.
            for (int i = 0; i < dictGroup.Count; i++)
                {
                ev.ExpandGroup(i);
                }

            ev.GroupClick += (sender, e) =>
                {
                    clicked = e.ClickedView;

                    // Group positions are used as indexes into catlist.m_Categories, so groups
                    // must stay in category order. The "Claim Details" header opens claimdetails
                    // without asking for a result, so this list is not patched afterwards; any
                    // other header starts an add in that category.
                    switch (catlist.m_Categories[e.GroupPosition].strDescription)
                        {
                        case "Claim Details":
                            Intent i = new Intent(this, typeof (claimdetails));
                            StartActivity(i);
                            break;
                        default:
                            Vacancies.ExpenseCatID = e.GroupPosition;
                            Intent intent = new Intent(this, typeof (ExpenseView));
                            intent.PutExtra("bEdit", false);
                            StartActivityForResult(intent, 0);
                            break;
                        }
                    // Marking the click handled stops the default expand or collapse, so a group
                    // header acts only as a button.
                    e.Handled = true;
                };

            ev.ChildClick += (sender, e) =>
                {
                    Vacancies.ExpenseCatID = e.GroupPosition;
                    // In the day view the rows are only the day's, so the row's expense is found among them.
                    nPos = e.ChildPosition;
                    // Example: a category holds A (the shown day), B (another day) and C (the
                    // shown day). In the day view the rows are A and C, so clicking row 1 picks C
                    // and ExpenseRow becomes 2. In the full view every expense passes Shown and
                    // ExpenseRow equals nPos.
                    Vacancies.ExpenseRow = catlist.m_Categories[e.GroupPosition].m_Expenses.IndexOf(catlist.m_Categories[e.GroupPosition].m_Expenses.FindAll(Shown)[nPos]);
                    Intent intent = new Intent(this, typeof (ExpenseView));
                    intent.PutExtra("bEdit", true);
                    StartActivityForResult(intent, 0);
                    e.Handled = true;
                };

            }

        }
    }
