/*
 * Android list adapters that turn in-memory lists and CoolStorage CSList collections into rows for
 * list views, one adapter class per kind of row data, plus small holder classes (Option, CVItem,
 * jobtype) for rows that have no datamap type. Each adapter keeps the Activity or Context and a
 * reference to the caller's list, so later changes to that list are seen the next time a row is
 * drawn. In GetView each adapter reuses the recycled convertView or inflates a row layout, then
 * fills its text and icons. Styling comes from the shared static Vacancies settings, read on every
 * call: text, title and tint colours, alternating row backgrounds and the current screen. Item ids
 * are plain positions, and the typed row object is fetched through GetItemAtPosition or the
 * indexer.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;

using Vici.CoolStorage;
using datamap;
using System.Linq;

namespace belreria
{
    /// <summary>
    /// Plain holder for one row of FileArrayAdapter. Name and Data are shown in the row, and Data
    /// together with Name also picks the row icon; the adapter never reads Path.
    /// </summary>
    public class Option
    {
        public string Name;
        public string Data;
        public string Path;
        public Option(string Name, string Data, string Path)
        {
            this.Name = Name;
            this.Data = Data;
            this.Path = Path;
        }
    }
    /// <summary>
    /// Typed adapter over a list of Option, so its indexer returns the Option itself. The layout to
    /// inflate is chosen by the caller at construction, unlike the other adapters here, which
    /// hard-code theirs.
    /// </summary>
    public class FileArrayAdapter : BaseAdapter<Option>
    {
        private Context context;
        /// <summary>
        /// Resource id of the row layout to inflate, not the id of a view inside it; GetView looks
        /// up the Name, Data and img views within that layout.
        /// </summary>
        private int id;
        private List<Option> items;

        public FileArrayAdapter(Context context, int textViewResourceId, List<Option> objects)
        {
            this.context = context; id = textViewResourceId; items = objects;
        }
        /// <summary>
        /// Reuses convertView when the list offers one, so inflation happens only for the first
        /// rows drawn. Every row, new or recycled, then has its text colour, both texts and its
        /// icon overwritten, so nothing from the previous row stays visible.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            if (v == null)
            {
                LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                // With a null root the row is inflated without a parent, and the list view
                // attaches it itself.
                v = inflater.Inflate(id, null);
            }
            // position must lie within items, or List<T> throws ArgumentOutOfRangeException. A
            // null Option leaves the view exactly as inflated or recycled.
            Option o = items[position];
            if (o != null)
            {
                TextView nameView = (TextView)v.FindViewById(Resource.Id.Name);
                TextView dataView = (TextView)v.FindViewById(Resource.Id.Data);

                // Colours are set on nameView and dataView before the null checks below, so those checks never
                // guard these two calls.
                nameView.SetTextColor(Vacancies.TextColor);
                dataView.SetTextColor(Vacancies.TextColor);

                if (nameView != null)
                    nameView.Text = o.Name.ToString();
                if (dataView != null)
                    dataView.Text = o.Data.ToString();

                ImageView imageCView = (ImageView)v.FindViewById(Resource.Id.img);
                // A row shows the folder icon when its Data is exactly "Folder" or its Name is
                // "..", which is the entry for the parent directory. Every other row gets the
                // document icon. The check reads the text just set on the views, so it relies on
                // nameView and dataView having been found.
                if (dataView.Text != "Folder" && nameView.Text != "..")
                {
                    imageCView.SetImageResource(Resource.Drawable.ic_action_document);
                }
                else
                {
                    imageCView.SetImageResource(Resource.Drawable.ic_action_collections_collection);
                }
            }
            return v;
        }

        /// <summary>
        /// The id is just the position, so ids change whenever items are inserted or removed ahead
        /// of a row.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Returns the Option at that position; indexing rules are the same as in GetView.
        /// </summary>
        public override Option this[int position]
        {
            get { return items[position]; }
        }

    }

    /// <summary>
    /// Row data for CVListAdapter: the text to show and an ID. An ID of -1 has a special meaning in
    /// the adapter.
    /// </summary>
    public class CVItem
    {
        public String title;
        public int ID;
        public CVItem(String t, int i)
        {
            this.title = t;
            this.ID = i;
        }
    }
    /// <summary>
    /// Adapter for a list of CVItem shown with the ImageAndText layout. The constructor's bDelete
    /// flag decides whether ordinary rows carry a trash icon.
    /// </summary>
    public class CVListAdapter : BaseAdapter
    {
        Activity context;
        /// <summary>
        /// Taken from Vacancies.bPhone once, at construction. The other adapters call
        /// Vacancies.IsPhone(context) instead, so a later change to Vacancies.bPhone does not reach
        /// an existing CVListAdapter.
        /// </summary>
        bool bPhone;
        public List<CVItem> items;
        /// <summary>
        /// Defaults to true, and the constructor's bDelete argument also defaults to true, so a
        /// caller passing only two arguments gets trash icons.
        /// </summary>
        bool bDel = true;
        public CVListAdapter(Activity context, List<CVItem> it, bool bDelete = true)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.bPhone;
            this.bDel = bDelete;
        }
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Returns the position itself, converted to a Java object, not the CVItem. Code that needs
        /// the row data calls GetItemAtPosition instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            CVItem item = items[position];
            // The layout's root must be a RelativeLayout; otherwise the as-cast yields null and
            // the first call on view throws. A recycled convertView is used as it is.
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageAndText, parent, false)) as RelativeLayout;
            // Stripes rows only when table views are on. Worked example: positions 0, 2 and 4 get
            // WindowColorA and positions 1, 3 and 5 get WindowColor. With striping off, a recycled
            // row keeps whatever background it already had.
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView image = view.FindViewById(Resource.Id.imageIcon) as ImageView;
            string text = string.Empty;

            text = item.title;

            // An ID of -1 marks the "new CV" entry and gets the new-document icon. Other rows get
            // a trash icon only when deleting is allowed, and no icon without deletion.
            if (item.ID == -1)
            {
                image.SetImageResource(Resource.Drawable.ic_action_new_document);
            }
            else if (bDel)
            {
                image.SetImageResource(Resource.Drawable.ic_action_collections_trash);
            }
            else
            {
                // Clearing the bitmap matters for recycled rows: without it, a row reused from a
                // deletable or "new" entry would still show that entry's icon.
                image.SetImageBitmap(null);
            }

            // With a non-zero screen, the icon is tinted by multiplying its pixels with TintColor.
            // With screen 0 no filter is set here, so the drawable's own colours show unless a
            // filter is left from earlier use of the same view.
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            // Only non-phone devices get 22-unit text; on phones the size from the layout is left
            // alone.
            if (!bPhone)
                textView.TextSize = 22;

            return view;
        }
        /// <summary>
        /// Typed access to the row behind a position, which GetItem does not give. Out-of-range
        /// positions throw like any List&lt;T&gt; index.
        /// </summary>
        public CVItem GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
    /// <summary>
    /// Adapter for calendar expense rows in the ImageAndText layout. Each row shows the description
    /// of the wrapped expense next to a fixed new-document icon, with the same striping and tint
    /// rules as CVListAdapter.
    /// </summary>
    public class CalExpenseListAdapter : BaseAdapter
    {
        Activity context;
        public List<ExpenseEx> items;

        bool bPhone;
        public CalExpenseListAdapter(Activity context, List<ExpenseEx> it)
            : base()
        {
            this.context = context;
            this.items = it;
            // Phone detection is done here, once per adapter, through the Activity rather than the
            // shared flag.
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ExpenseEx item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageAndText, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView image = view.FindViewById(Resource.Id.imageIcon) as ImageView;
            string text = string.Empty;

            // item._expense must be non-null; its strDescription becomes the row text and may be
            // empty.
            text = item._expense.strDescription;

            image.SetImageResource(Resource.Drawable.ic_action_new_document);

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            if (!bPhone)
                textView.TextSize = 22;

            return view;
        }
        public ExpenseEx GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
    /// <summary>
    /// Adapter for datamap.Receipt rows. Each row shows the receipt's FileName with a new-document
    /// icon, striped and tinted like the other ImageAndText lists.
    /// </summary>
    public class ReceiptListAdapter : BaseAdapter
    {
        Activity context;
        public List<datamap.Receipt> items;

        bool bPhone;
        public ReceiptListAdapter(Activity context, List<datamap.Receipt> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            datamap.Receipt item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageAndText, parent, false)) as RelativeLayout;
            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView image = view.FindViewById(Resource.Id.imageIcon) as ImageView;
            string text = string.Empty;

            // FileName is the only receipt field shown, and SetText accepts it even when it is
            // null.
            text = item.FileName;

            image.SetImageResource(Resource.Drawable.ic_action_new_document);

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            if (!bPhone)
                textView.TextSize = 22;

            return view;
        }
        public datamap.Receipt GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
    /// <summary>
    /// Adapter for citizenship rows in the ImageOnOff layout. Each row is a ticked or unticked
    /// toggle with its title, with no striping.
    /// </summary>
    public class CitizenListAdapter : BaseAdapter
    {
        Activity context;
        bool bPhone;
        public List<citizenship> items;
        public CitizenListAdapter(Activity context, List<citizenship> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            citizenship item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageOnOff, parent, false)) as RelativeLayout;

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            string text = string.Empty;

            text = item.title;

            // The tick reflects bOn at draw time. Example: after a caller flips bOn from false to
            // true, the next GetView for that row shows tick instead of untick. Both branches set
            // the image, so recycled rows are always correct.
            if (item.bOn)
            {
                image.SetImageResource(Resource.Drawable.tick);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.untick);
            }

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            if (!bPhone)
                textView.TextSize = 22;

            return view;
        }
        public citizenship GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
    /// <summary>
    /// Adapter over a CoolStorage CSList of AttributeItem, shown in the ImageOnOff layout as bold
    /// toggle rows keyed on each item's Visible flag.
    /// </summary>
    public class AttributeListAdapter : BaseAdapter
    {
        Activity context;
        public CSList<AttributeItem> items;
        bool bPhone;
        public AttributeListAdapter(Activity context, CSList<AttributeItem> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            // Count here is the CSList's own Count, which the list view calls often.
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            AttributeItem item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageOnOff, parent, false)) as RelativeLayout;

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;

            // Visible drives the tick state, so the list mirrors whatever value is stored on each
            // AttributeItem when the row is drawn.
            if (item.Visible)
            {
                image.SetImageResource(Resource.Drawable.tick);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.untick);
            }

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            if (!bPhone)
                textView.TextSize = 22;

            textView.SetText(item.Title, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            // Passing a null typeface keeps the view's current font family and only applies the
            // bold style.
            textView.SetTypeface(null, TypefaceStyle.Bold);

            return view;
        }
        public AttributeItem GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter over CSList&lt;Industry&gt; using the ImageOnOffCount layout. Each row has a
    /// visibility tick, a bold title followed by how many of the industry's job categories are
    /// visible, and a fixed icon in the count slot.
    /// </summary>
    public class IndustryListAdapter : BaseAdapter
    {
        Activity context;
        public CSList<Industry> items;

        int nimage;
        bool bPhone;
        public IndustryListAdapter(Activity context, CSList<Industry> it, int nimage)
            : base()
        {
            this.context = context;
            this.items = it;
            this.nimage = nimage;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Industry item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageOnOffCount, parent, false)) as RelativeLayout;

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView imageCount = view.FindViewById(Resource.Id.imageCount) as ImageView;

            if (item.Visible)
            {
                image.SetImageResource(Resource.Drawable.tick);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.untick);
            }

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            if (item != null)
            {
                string text = string.Empty;

                // Counts the related JobCats whose Visible column is 1 through a CoolStorage
                // filter expression, then shows it against the total. Worked example: Title
                // "Retail" with 3 visible of 10 categories gives "Retail (3 of 10)".
                int n = item.JobCats.Where("Visible = 1").CountFast;
                textView.SetText(item.Title + " (" + n.ToString() + " of " + item.JobCats.CountFast.ToString() + ")", TextView.BufferType.Normal);
                textView.SetTextColor(Vacancies.TextColor);

                // Size is chosen in steps, each overriding the last. Example: a phone 800 pixels
                // wide gets 12, then 14; a non-phone of any width ends at 22. A phone 700 pixels
                // wide or less stays at 12.
                textView.TextSize = 12;
                if (parent.Resources.DisplayMetrics.WidthPixels > 700)
                {
                    textView.TextSize = 14;
                }
                if (!bPhone)
                    textView.TextSize = 22;

                textView.SetTypeface(null, TypefaceStyle.Bold);
            }
            else
            {
                textView.SetText("Press here to toggle ON/OFF", TextView.BufferType.Normal);
            }

            // The count image always gets the new-document icon here, whatever the number of
            // visible categories.
            imageCount.SetImageResource(Resource.Drawable.ic_action_new_document);

            return view;
        }
        public Industry GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter over CSList&lt;JobCat&gt; in the ImageOnOff layout. It follows IndustryListAdapter
    /// without the count text: tick by Visible, then a bold title with larger text off phones.
    /// </summary>
    public class CategoryListAdapter : BaseAdapter
    {
        Activity context;
        public CSList<JobCat> items;

        int nimage;
        bool bPhone;
        public CategoryListAdapter(Activity context, CSList<JobCat> it, int nimage)
            : base()
        {
            this.context = context;
            this.items = it;
            this.nimage = nimage;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            JobCat item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageOnOff, parent, false)) as RelativeLayout;

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;

            // Tick or untick follows each category's stored Visible value.
            if (item.Visible)
            {
                image.SetImageResource(Resource.Drawable.tick);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.untick);
            }

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            if (item != null)
            {
                string text = string.Empty;

                textView.SetText(item.Title, TextView.BufferType.Normal);
                textView.SetTextColor(Vacancies.TextColor);
                textView.SetTypeface(null, TypefaceStyle.Bold);
                if (!bPhone)
                    textView.TextSize = 22;
            }
            else
            {
                textView.SetText("Press here to toggle ON/OFF", TextView.BufferType.Normal);
            }
            return view;
        }
        public JobCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter for datamap.filter rows in the FilterItem layout. Each filter's type decides which
    /// object its item field holds and so where the default label comes from.
    /// </summary>
    public class FilterListAdapter : BaseAdapter
    {
        Activity context;
        bool bPhone;
        public List<datamap.filter> items;
        public FilterListAdapter(Activity context, List<datamap.filter> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            datamap.filter item = items[position];

            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.FilterItem, parent, false)) as RelativeLayout;

            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView image = view.FindViewById(Resource.Id.imageIcon) as ImageView;
            string text = string.Empty;

            // Type 0 means item.item is an Industry and type 1 means an Attribute; a mismatched
            // object makes the cast throw InvalidCastException. In both cases a non-empty filter
            // title wins over the object's Title. Example: type 1 with title "" shows
            // attribute.Title, and with title "Salary" it shows "Salary".
            switch (item.type)
            {
                case 0:
                    datamap.Industry industry = (datamap.Industry)item.item;
                    if (string.IsNullOrEmpty(item.title))
                    {
                        text = industry.Title;
                    }
                    else
                    {
                        text = item.title;
                    }
                    break;
                case 1:
                    datamap.Attribute attribute = (datamap.Attribute)item.item;
                    if (string.IsNullOrEmpty(item.title))
                    {
                        text = attribute.Title;
                    }
                    else
                    {
                        text = item.title;
                    }
                    break;
                // Type 2, and any type not listed, leaves text as string.Empty, so the row shows
                // no label.
                case 2:

                    break;
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);

            if (!bPhone)
                textView.TextSize = 22;

            // The icon is the same for every filter type.
            image.SetImageResource(Resource.Drawable.ic_action_new_document);
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            return view;
        }
        public datamap.filter GetItemAtPosition(int position)
        {
            return items[position];
        }

    }

    /// <summary>
    /// Row data for JobTypeListAdapter: a label, an integer value kept for the caller, and the
    /// on/off state shown as a tick.
    /// </summary>
    public class jobtype
    {
        public string title;
        public int value;
        public bool bOn;

        public jobtype(string t, int v, bool b)
        {
            title = t; value = v; bOn = b;
        }
    }
    /// <summary>
    /// Adapter for jobtype rows in the ImageOnOff layout. Each row shows the title beside a tick or
    /// untick taken from bOn.
    /// </summary>
    public class JobTypeListAdapter : BaseAdapter
    {
        Activity context;
        bool bPhone;
        public List<jobtype> items;
        Agency ag;

        public JobTypeListAdapter(Activity context, List<jobtype> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
            // Loaded once per adapter from the agency number held in Vacancies.
            ag = Agency.ReadSafe(Vacancies.nAgency);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            jobtype item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.ImageOnOff, parent, false)) as RelativeLayout;

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            string text = string.Empty;

            text = item.title;

            // Both branches set an image, so a recycled row never keeps the previous row's tick
            // state.
            if (item.bOn)
            {
                image.SetImageResource(Resource.Drawable.tick);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.untick);
            }

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            if (!bPhone)
                textView.TextSize = 22;

            return view;
        }
        public jobtype GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter over CSList&lt;NewStory&gt; in the NewsItem layout. Each row has a read/unread
    /// marker, a bold title, a long-form date and a fixed icon; it can be built from a news
    /// category or from a ready list.
    /// </summary>
    public class NewsItemListAdapter : BaseAdapter
    {
        Activity context;
        public CSList<datamap.NewStory> items;
        bool bPhone;
        public NewsItemListAdapter(Activity context, datamap.NewCat it)
            : base()
        {
            this.context = context;
            // Takes the category's stories sorted by Date; in CoolStorage ordering a trailing
            // minus sorts descending, so the newest story is at position 0.
            this.items = it.NewStories.OrderedBy("Date-");
            this.bPhone = Vacancies.IsPhone(context);
        }
        /// <summary>
        /// Uses the given list in its existing order, with no sorting.
        /// </summary>
        public NewsItemListAdapter(Activity context, CSList<datamap.NewStory> it)
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            // Uses the CSList's CountFast rather than Count, unlike the other CSList adapters in
            // this file.
            get { return items.CountFast; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            datamap.NewStory item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.NewsItem, parent, false)) as RelativeLayout;

            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            ImageView imageIsRead = view.FindViewById(Resource.Id.newsIsRead) as ImageView;
            TextView textTitle = view.FindViewById(Resource.Id.newsTitle) as TextView;
            TextView textDate = view.FindViewById(Resource.Id.newsDate) as TextView;
            ImageView image = view.FindViewById(Resource.Id.imageIcon) as ImageView;


            // Viewed picks the read or unread marker, and every row sets one of the two, so
            // recycled rows stay correct.
            if (item.Viewed)
            {
                imageIsRead.SetImageResource(Resource.Drawable.newsread);
            }
            else
            {
                imageIsRead.SetImageResource(Resource.Drawable.newsunread);
            }

            if (Vacancies.screen != 0)
            {
                imageIsRead.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            textTitle.SetText(item.Title, TextView.BufferType.Normal);

            // For agency number 3001 the date view is set to Gone, so it takes no space in the
            // row. For any other agency the date is written with the pattern full weekday,
            // two-digit day, full month name, four-digit year.
            if (Vacancies.nAgency != 3001)
            {
                textDate.SetText(item.Date.ToString("dddd, dd MMMM yyyy"), TextView.BufferType.Normal);
            }
            else
            {
                textDate.Visibility = ViewStates.Gone;
            }

            // Titles use TitleColor while dates use the general TextColor, so the two lines can be
            // styled apart.
            textTitle.SetTextColor(Vacancies.TitleColor);
            textDate.SetTextColor(Vacancies.TextColor);
            textTitle.SetTypeface(null, TypefaceStyle.Bold);

            // Off phones both lines are enlarged, the title to 22 and the date to 18, which keeps
            // the title the larger of the two.
            if (!bPhone)
            {
                textTitle.TextSize = 22;
                textDate.TextSize = 18;
            }

            image.SetImageResource(Resource.Drawable.ic_action_new_document);
            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }
            return view;
        }
        public datamap.NewStory GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter over CSList&lt;NewCat&gt; in the CategoryItem layout. Each row shows the category
    /// title, trimmed of industry prefixes when a screen is active, with an unread marker and a
    /// document icon.
    /// </summary>
    public class NewsCatListAdapter : BaseAdapter
    {
        Activity context;
        bool bPhone;
        public CSList<datamap.NewCat> items;
        public NewsCatListAdapter(Activity context, ref CSList<datamap.NewCat> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            datamap.NewCat item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.CategoryItem, parent, false)) as RelativeLayout;

            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView imageCount = view.FindViewById(Resource.Id.imageIcon) as ImageView;

            // Every category gets the unread marker; the stories' Viewed flags are not checked
            // here.
            image.SetImageResource(Resource.Drawable.newsunread);

            string txt = item.Title;

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

                // The current screen picks the industry tag, shifted by one, so screen 1 uses
                // strIndustry[0]. screen must not exceed the array length, or indexing throws.
                string tag = Vacancies.strIndustry[Vacancies.screen - 1];

                // Removes every occurrence of the tag followed by a hyphen, then every "General-".
                // Worked example: with tag "Retail", "Retail-Offers" becomes "Offers" and
                // "General-News" becomes "News". Replace works anywhere in the text, not only at
                // the start. With screen 0 the title is shown unchanged.
                if (txt.Contains(tag + "-"))
                {
                    txt = txt.Replace(tag + "-", string.Empty);
                }
                if (txt.Contains("General-"))
                {
                    txt = txt.Replace("General-", string.Empty);
                }
            }

            textView.SetText(txt, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            textView.SetTypeface(null, TypefaceStyle.Bold);
            if (!bPhone)
                textView.TextSize = 22;

            // The second image always gets the new-document icon, tinted like the marker when a
            // screen is active.
            imageCount.SetImageResource(Resource.Drawable.ic_action_new_document);
            if (Vacancies.screen != 0)
            {
                imageCount.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }

            return view;
        }
        public datamap.NewCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Adapter over CSList&lt;ContactCat&gt;, built like NewsCatListAdapter: same CategoryItem
    /// layout, striping, unread marker, bold title and document icon.
    /// </summary>
    public class ContactCatListAdapter : BaseAdapter
    {
        Activity context;
        bool bPhone;
        public CSList<datamap.ContactCat> items;
        public ContactCatListAdapter(Activity context, CSList<datamap.ContactCat> it)
            : base()
        {
            this.context = context;
            this.items = it;
            this.bPhone = Vacancies.IsPhone(context);
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            datamap.ContactCat item = items[position];
            RelativeLayout view = (convertView ??
                    this.context.LayoutInflater.Inflate(
                        Resource.Layout.CategoryItem, parent, false)) as RelativeLayout;

            if (Vacancies.bTableViews)
            {
                if (position % 2 == 0)
                {
                    view.SetBackgroundColor(Vacancies.WindowColorA);
                }
                else
                {
                    view.SetBackgroundColor(Vacancies.WindowColor);
                }
            }

            ImageView image = view.FindViewById(Resource.Id.imageOn) as ImageView;
            TextView textView = view.FindViewById(Resource.Id.textView) as TextView;
            ImageView imageCount = view.FindViewById(Resource.Id.imageIcon) as ImageView;

            image.SetImageResource(Resource.Drawable.newsunread);
            string txt = item.Title;

            if (Vacancies.screen != 0)
            {
                image.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);

                // Titles are trimmed the same way as news categories: the tag of the active screen
                // plus a hyphen, then "General-", are removed wherever they appear.
                string tag = Vacancies.strIndustry[Vacancies.screen - 1];

                if (txt.Contains(tag + "-"))
                {
                    txt = txt.Replace(tag + "-", string.Empty);
                }
                if (txt.Contains("General-"))
                {
                    txt = txt.Replace("General-", string.Empty);
                }
            }

            textView.SetText(txt, TextView.BufferType.Normal);
            textView.SetTextColor(Vacancies.TextColor);
            textView.SetTypeface(null, TypefaceStyle.Bold);
            if (!bPhone)
                textView.TextSize = 22;

            // This icon is set on every row, so recycled views are always overwritten.
            imageCount.SetImageResource(Resource.Drawable.ic_action_new_document);
            if (Vacancies.screen != 0)
            {
                imageCount.SetColorFilter(Vacancies.TintColor, PorterDuff.Mode.Multiply);
            }
            return view;
        }
        public datamap.ContactCat GetItemAtPosition(int position)
        {
            return items[position];
        }
    }
}
