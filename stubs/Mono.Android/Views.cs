// Stand-in for Android.Views: the view tree, windows, menus, key and touch events, layout inflation.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Device;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public enum WindowFeatures
	{
		NoTitle = 1,
	}

	[Flags]
	public enum WindowManagerFlags
	{
		Dither = 0x1000,
	}

	[Flags]
	public enum SoftInput
	{
		AdjustResize = 0x10,
		AdjustPan = 0x20,
	}

	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
		Always = 2,
	}

	public enum Keycode
	{
		Back = 4,
		Enter = 66,
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
	}

	[Flags]
	public enum GravityFlags
	{
		Left = 3,
		CenterVertical = 16,
		Center = 17,
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code)
		{
			Action = action;
			KeyCode = code;
		}

		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;

		public MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public MotionEventActions Action { get; }
		public float GetX() { return x; }
		public float GetY() { return y; }
	}

	public class View : Java.Lang.Object
	{
		public interface IOnTouchListener
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
			{
				Handled = handled;
				KeyCode = keyCode;
				Event = e;
			}

			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus)
			{
				HasFocus = hasFocus;
			}

			public bool HasFocus { get; }
		}

		class Token : Android.OS.IBinder
		{
		}

		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public Android.Content.Res.Resources Resources { get { return Context.Resources; } }
		public virtual int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public Drawable Background { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		/// <summary>
		/// Each view gets its own token here, even when it is detached; on Android, views in one
		/// window share that window's token and a detached view gives null.
		/// </summary>
		public Android.OS.IBinder WindowToken { get; } = new Token();
		public Java.Lang.Object Tag { get; set; }
		public ViewGroup Parent { get; internal set; }

		/// <summary>The id's name in the app's Resource class (set when the view came from a layout).</summary>
		internal string IdName;

		public event EventHandler Click;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		/// <summary>Offers a key to the view's KeyPress handlers; true when one handled it.</summary>
		internal virtual bool DispatchKey(KeyEvent e)
		{
			if (KeyPress == null)
				return false;
			var args = new KeyEventArgs(true, e.KeyCode, e);
			KeyPress(this, args);
			return args.Handled;
		}

		internal void SetFocus(bool hasFocus)
		{
			FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			return false;
		}

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
			Background = drawable;
		}

		public void SetBackgroundResource(int resid)
		{
			Background = new Drawable { ResourceId = resid };
		}

		public View FindViewById(int id)
		{
			return Find(v => v.Id == id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		internal virtual View Find(Func<View, bool> match)
		{
			return match(this) ? this : null;
		}

		internal virtual IEnumerable<View> Children { get { return Enumerable.Empty<View>(); } }
	}

	public class ViewGroup : View
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public int ChildCount { get { return children.Count; } }

		public View GetChildAt(int index)
		{
			return children[index];
		}

		public void AddView(View child)
		{
			// There is no check for an existing parent here: Android throws IllegalStateException
			// when the child already has one, while this stub lets it join a second group.
			child.Parent = this;
			children.Add(child);
		}

		public void RemoveAllViews()
		{
			// Removed children keep their Parent here; Android detaches them, so their parent
			// becomes null.
			children.Clear();
		}

		internal override View Find(Func<View, bool> match)
		{
			if (match(this))
				return this;
			foreach (View child in children)
			{
				View found = child.Find(match);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override IEnumerable<View> Children { get { return children; } }
	}

	public class Window : Java.Lang.Object
	{
		readonly ViewGroup decor;

		internal Window(Context context)
		{
			decor = new ViewGroup(context);
		}

		public View DecorView { get { return decor; } }

		public View PeekDecorView()
		{
			return decor;
		}

		public View FindViewById(int id)
		{
			return decor.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		/// <summary>
		/// Flags are ignored here; Android applies them to the window.
		/// </summary>
		public void AddFlags(WindowManagerFlags flags)
		{
		}

		internal void SetContent(View view)
		{
			decor.RemoveAllViews();
			decor.AddView(view);
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		internal LayoutInflater(Context context)
		{
			this.context = context;
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view = Layouts.Inflate(context, resource);
			// When attachToRoot is false, the root is unused here; Android still uses it to give
			// the inflated view its layout parameters.
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}
	}

	public class ViewConfiguration : Java.Lang.Object
	{
		public static ViewConfiguration Get(Context context)
		{
			return new ViewConfiguration();
		}

		/// <summary>The phone has no hardware menu key: the menu is in the action bar.</summary>
		public bool HasPermanentMenuKey { get { return false; } }
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		int GroupId { get; }
		string TitleFormatted { get; }
		IMenuItem SetIcon(int iconRes);
		void SetShowAsAction(ShowAsAction actionEnum);
	}

	public interface IMenu
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem Add(string title);
		int Size();
		IMenuItem GetItem(int index);
	}

	/// <summary>The options menu that the device builds for the top activity.</summary>
	class Menu : IMenu
	{
		class Item : IMenuItem
		{
			public int ItemId { get; set; }
			public int GroupId { get; set; }
			public string TitleFormatted { get; set; }
			public int Icon;
			public IMenuItem SetIcon(int iconRes) { Icon = iconRes; return this; }
			/// <summary>
			/// The placement is ignored here; Android uses it to decide whether the item shows in
			/// the action bar.
			/// </summary>
			public void SetShowAsAction(ShowAsAction actionEnum) { }
		}

		readonly List<Item> items = new List<Item>();

		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new Item { GroupId = groupId, ItemId = itemId, TitleFormatted = title };
			items.Add(item);
			return item;
		}

		public IMenuItem Add(string title)
		{
			return Add(0, 0, 0, title);
		}

		public int Size()
		{
			return items.Count;
		}

		public IMenuItem GetItem(int index)
		{
			return items[index];
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags
	{
		None = 0,
	}

	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
		{
			return true;
		}
	}
}
