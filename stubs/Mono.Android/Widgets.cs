// Stand-in for Android.Widget and Android.Webkit: the widgets, lists and adapters the app uses, with the state the device prints.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Device;

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	public enum ChoiceMode
	{
		None = 0,
		Single = 1,
	}

	public class TextView : View
	{
		public enum BufferType
		{
			Normal = 0,
		}

		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; set; } = string.Empty;
		public float TextSize { get; set; } = 14;
		public GravityFlags Gravity { get; set; }
		public Color TextColor { get; private set; }

		public void SetText(string text, BufferType type)
		{
			Text = text;
		}

		public void SetText(int resid)
		{
			Text = Context.GetString(resid);
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public void SetTextSize(Android.Util.ComplexUnitType unit, float size)
		{
			// The unit is ignored and the number is kept as given, so TextSize reads back 20 after
			// SetTextSize(Sp, 20); Android converts the size by its unit, and its TextSize returns
			// pixels.
			TextSize = size;
		}

		/// <summary>
		/// Does nothing here; Android draws the text in the given typeface and style.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style)
		{
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public Drawable Drawable { get; set; }

		public void SetImageResource(int resId)
		{
			Drawable = new Drawable { ResourceId = resId };
		}

		public void SetImageBitmap(Bitmap bm)
		{
			Drawable = new BitmapDrawable(bm);
		}

		public void SetImageURI(Android.Net.Uri uri)
		{
			// This stub reads the URI's path as a file, and a missing file leaves a BitmapDrawable
			// holding null; Android resolves content URIs through the content resolver.
			Drawable = new BitmapDrawable(BitmapFactory.DecodeFile(uri.Path));
		}

		/// <summary>
		/// Does nothing here, unlike Android, which tints the image with the colour.
		/// </summary>
		public void SetColorFilter(Color color, PorterDuff.Mode mode)
		{
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
		}
	}

	public class ScrollView : ViewGroup
	{
		public ScrollView(Context context) : base(context)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}

		public LinearLayout(Context context) : base(context)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context)
		{
		}
	}

	public class Toast : Java.Lang.Object
	{
		string text;

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			// The duration is ignored here, and Show reports the text rather than drawing a toast.
			return new Toast { text = text };
		}

		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
		{
		}

		public void Show()
		{
			Phone.Report("toast: " + text);
		}
	}

	public interface IListAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		/// <summary>
		/// Does nothing here; Android notifies the adapter's registered observers, so the lists
		/// showing it redraw.
		/// </summary>
		public void NotifyDataSetChanged()
		{
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		int GetChildrenCount(int groupPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		public abstract int GroupCount { get; }
		public abstract bool HasStableIds { get; }
		public abstract Java.Lang.Object GetGroup(int groupPosition);
		public abstract long GetGroupId(int groupPosition);
		public abstract int GetChildrenCount(int groupPosition);
		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
		public abstract long GetChildId(int groupPosition, int childPosition);
		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable(int groupPosition, int childPosition);

		public void NotifyDataSetChanged()
		{
		}
	}

	public class AdapterView : ViewGroup
	{
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		/// <summary>The row views the adapter returned, handed back to it as convertView as a real list recycles them.</summary>
		internal readonly Dictionary<int, View> Rows = new Dictionary<int, View>();

		public AdapterView(Context context) : base(context)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		internal bool HasItemClick { get { return ItemClick != null; } }

		internal void PerformItemClick(View view, int position, long id)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
		}
	}

	public class ListView : AdapterView
	{
		IListAdapter adapter;

		public ListView(Context context) : base(context)
		{
		}

		public IListAdapter Adapter
		{
			get { return adapter; }
			set { adapter = value; Rows.Clear(); }
		}

		public int DividerHeight { get; set; }
		public ChoiceMode ChoiceMode { get; set; }
		public Color CacheColorHint { get; set; }

		internal View Row(int position)
		{
			View old;
			Rows.TryGetValue(position, out old);
			return Rows[position] = adapter.GetView(position, old, this);
		}
	}

	public class ExpandableListView : ListView
	{
		public class GroupClickEventArgs : EventArgs
		{
			public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id)
			{
				Handled = handled;
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				Id = id;
			}

			public bool Handled { get; set; }
			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public long Id { get; }
		}

		public class ChildClickEventArgs : EventArgs
		{
			public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
			{
				Handled = handled;
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				ChildPosition = childPosition;
				Id = id;
			}

			public bool Handled { get; set; }
			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public int ChildPosition { get; }
			public long Id { get; }
		}

		readonly HashSet<int> expanded = new HashSet<int>();
		readonly Dictionary<long, View> childRows = new Dictionary<long, View>();

		public ExpandableListView(Context context) : base(context)
		{
		}

		public IExpandableListAdapter ExpandableListAdapter { get; private set; }

		public event EventHandler<GroupClickEventArgs> GroupClick;
		public event EventHandler<ChildClickEventArgs> ChildClick;

		public void SetAdapter(IExpandableListAdapter adapter)
		{
			ExpandableListAdapter = adapter;
			Rows.Clear();
			childRows.Clear();
			expanded.Clear();
		}

		public bool ExpandGroup(int groupPos) { return expanded.Add(groupPos); }
		public bool CollapseGroup(int groupPos) { return expanded.Remove(groupPos); }
		public bool IsGroupExpanded(int groupPosition) { return expanded.Contains(groupPosition); }

		internal View GroupRow(int group)
		{
			View old;
			Rows.TryGetValue(group, out old);
			return Rows[group] = ExpandableListAdapter.GetGroupView(group, IsGroupExpanded(group), old, this);
		}

		internal View ChildRow(int group, int child)
		{
			View old;
			long key = ((long)group << 32) | (uint)child;
			childRows.TryGetValue(key, out old);
			return childRows[key] = ExpandableListAdapter.GetChildView(group, child, child == ExpandableListAdapter.GetChildrenCount(group) - 1, old, this);
		}

		/// <summary>A click on a group: the handlers first; unless they handled it, the group opens or closes.</summary>
		internal void ClickGroup(int group)
		{
			// The group position is passed as the id here; Android passes the adapter's GetGroupId
			// for that group.
			var args = new GroupClickEventArgs(false, this, GroupRow(group), group, group);
			if (GroupClick != null)
			{
				args.Handled = true;
				GroupClick(this, args);
			}
			if (!args.Handled && !CollapseGroup(group))
				ExpandGroup(group);
		}

		internal void ClickChild(int group, int child)
		{
			// The child position is passed as the id here, where Android passes the adapter's
			// GetChildId, and handlers are called even when the group is not expanded.
			ChildClick?.Invoke(this, new ChildClickEventArgs(true, this, ChildRow(group, child), group, child, child));
		}
	}
}

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return false;
		}

		public virtual void OnPageFinished(WebView view, string url)
		{
		}
	}

	/// <summary>Keeps the page it was given (a URL or HTML) and a history; pages are not fetched.</summary>
	public class WebView : ViewGroup
	{
		readonly List<KeyValuePair<string, string>> history = new List<KeyValuePair<string, string>>();
		WebViewClient client = new WebViewClient();

		public WebView(Context context) : base(context)
		{
		}

		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }

		/// <summary>The HTML of the page when it was given as data.</summary>
		internal string Data { get; private set; }

		public void SetWebViewClient(WebViewClient client)
		{
			this.client = client;
		}

		public void LoadUrl(string url)
		{
			Show(url, null);
		}

		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			Show(baseUrl, data);
		}

		void Show(string url, string data)
		{
			Url = url;
			Data = data;
			history.Add(new KeyValuePair<string, string>(url, data));
			Phone.Post(() => client.OnPageFinished(this, url));
		}

		public bool CanGoBack()
		{
			return history.Count > 1;
		}

		public void GoBack()
		{
			history.RemoveAt(history.Count - 1);
			var page = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
			Show(page.Key, page.Value);
		}

		public void StopLoading()
		{
		}

		/// <summary>A tap on a link of the page: the client may take it, otherwise the view goes there.</summary>
		internal void FollowLink(string url)
		{
			if (!client.ShouldOverrideUrlLoading(this, url))
				LoadUrl(url);
		}
	}
}
