// Stand-in for Android.App: the application, activities and dialogs, run by the device stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Device;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}

	public class Application : Context
	{
		public Application()
		{
		}

		public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
		{
		}

		/// <summary>The running application.</summary>
		public static Context Context { get { return Phone.Application; } }

		public virtual void OnCreate()
		{
		}
	}

	public class ActionBar : Java.Lang.Object
	{
		/// <summary>
		/// Empty in this stub, so no background is set, unlike Android, which applies the drawable
		/// to the bar.
		/// </summary>
		public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d)
		{
		}
	}

	public class Activity : Context
	{
		internal readonly Dictionary<int, Dialog> ManagedDialogs = new Dictionary<int, Dialog>();
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal bool Resumed;
		internal bool Stopped;
		string title;

		public Activity()
		{
			Window = new Window(this);
		}

		public Intent Intent { get; set; }
		public Window Window { get; }
		/// <summary>
		/// This stub always gives a non-null action bar, unlike Android, where ActionBar is null
		/// when the theme has no action bar.
		/// </summary>
		public ActionBar ActionBar { get; } = new ActionBar();
		public Application Application { get { return Phone.Application; } }
		public Context BaseContext { get { return this; } }
		public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
		public View CurrentFocus { get; internal set; }
		public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
		public bool IsFinishing { get; internal set; }

		public string Title
		{
			get
			{
				if (title != null)
					return title;
				var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
				return attribute?.Label ?? GetType().Name;
			}
			set { title = value; }
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		protected virtual Dialog OnCreateDialog(int id) { return null; }
		protected virtual void OnPrepareDialog(int id, Dialog dialog, Bundle args) { }
		public virtual void OnLowMemory() { }
		public virtual void OnWindowFocusChanged(bool hasFocus) { }
		public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
		public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		public virtual bool OnTouchEvent(MotionEvent e) { return false; }

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back)
				return false;
			OnBackPressed();
			return true;
		}

		/// <summary>The focused view's key handlers first, then the activity's OnKeyDown for a key going down.</summary>
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			if (CurrentFocus != null && CurrentFocus.DispatchKey(e))
				return true;
			return e.Action == KeyEventActions.Down && OnKeyDown(e.KeyCode, e);
		}

		internal void Lifecycle(string step, Bundle bundle = null)
		{
			switch (step)
			{
			case "create": OnCreate(bundle); break;
			case "start": OnStart(); break;
			case "restart": OnRestart(); break;
			case "resume": OnResume(); break;
			case "pause": OnPause(); break;
			case "stop": OnStop(); break;
			case "destroy": OnDestroy(); break;
			case "save": OnSaveInstanceState(bundle); break;
			case "restore": OnRestoreInstanceState(bundle); break;
			}
		}

		internal void DeliverResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}

		internal bool CreateMenu(IMenu menu) { return OnCreateOptionsMenu(menu); }
		internal bool SelectMenu(IMenuItem item) { return OnOptionsItemSelected(item); }
		/// <summary>A view that takes touches gets them first, in the touch's own coordinates (the device lays nothing out), then the activity.</summary>
		internal bool Touch(MotionEvent e) { return Window.DecorView.Find(v => v.Visibility == ViewStates.Visible && v.OnTouchEvent(e)) != null || OnTouchEvent(e); }

		/// <summary>
		/// Ignored by this stub, unlike Android, which turns the window feature on or off for the
		/// activity.
		/// </summary>
		public void RequestWindowFeature(WindowFeatures featureId)
		{
		}

		public void SetContentView(int layoutResID)
		{
			SetContentView(Layouts.Inflate(this, layoutResID));
		}

		public void SetContentView(View view)
		{
			Window.SetContent(view);
			CurrentFocus = Window.DecorView.Find(v => v is EditText);
		}

		public View FindViewById(int id)
		{
			return Window.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Phone.StartActivity(this, intent, requestCode);
		}

		public void StartActivityForResult(Type activityType, int requestCode)
		{
			StartActivityForResult(new Intent(this, activityType), requestCode);
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public void Finish()
		{
			IsFinishing = true;
			Phone.Post(() => Phone.Finish(this));
		}

		public void RunOnUiThread(Action action)
		{
			if (Phone.OnUiThread)
				action();
			else
				Phone.Post(action);
		}

		public void ShowDialog(int id)
		{
			if (!Phone.OnUiThread)
			{
				Phone.Post(() => ShowDialog(id));
				return;
			}
			Dialog dialog;
			if (!ManagedDialogs.TryGetValue(id, out dialog))
			{
				dialog = OnCreateDialog(id);
				if (dialog == null)
					return;
				ManagedDialogs[id] = dialog;
			}
			OnPrepareDialog(id, dialog, null);
			dialog.Show();
		}
	}

	public class ListActivity : Activity
	{
		ListView list;

		public ListView ListView
		{
			get
			{
				if (list == null)
				{
					// The layout's own list (@android:id/list) when it has one, else a list as the whole screen.
					list = Window.DecorView.Find(v => v is ListView && v.IdName == "list") as ListView;
					if (list == null)
						SetContentView(list = new ListView(this));
					// When the layout has no @android:id/list, this stub falls back to a list that
					// fills the screen, unlike Android, which throws for a content view without
					// that list.
					list.ItemClick += (s, e) => OnListItemClick(list, e.View, e.Position, e.Id);
				}
				return list;
			}
		}

		public IListAdapter ListAdapter
		{
			get { return ListView.Adapter; }
			set { ListView.Adapter = value; }
		}

		protected virtual void OnListItemClick(ListView l, View v, int position, long id)
		{
		}
	}

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		public Dialog(Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public bool IsShowing { get; private set; }
		public string TitleText { get; protected set; }

		public void SetTitle(string title)
		{
			TitleText = title;
		}

		public void Show()
		{
			if (!Phone.OnUiThread)
			{
				Phone.Post(Show);
				return;
			}
			IsShowing = true;
			Phone.ShowDialog(this);
		}

		public void Dismiss()
		{
			IsShowing = false;
			Phone.DismissDialog(this);
		}

		/// <summary>
		/// This stub dismisses the dialog, unlike Android, where Hide only hides the window and
		/// keeps the dialog undismissed so it can be shown again.
		/// </summary>
		public void Hide()
		{
			Dismiss();
		}

		/// <summary>What the device prints for the dialog.</summary>
		internal virtual IEnumerable<string> Describe()
		{
			yield return "dialog: " + TitleText;
		}

		/// <summary>A press of a button (-1 positive, -2 negative, -3 neutral) or a choice of item N (N >= 0).</summary>
		internal virtual bool Press(int which)
		{
			return false;
		}
	}

	public class AlertDialog : Dialog
	{
		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder(Context context)
			{
				dialog = new AlertDialog(context);
			}

			public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
			public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.items = items; dialog.itemClick = handler; return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-1, dialog.Context.GetString(textId), handler); }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-1, text, handler); }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-2, dialog.Context.GetString(textId), handler); }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-2, text, handler); }

			Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.buttons[which] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
				return this;
			}

			public AlertDialog Create()
			{
				// This stub returns the same dialog on every call, unlike Android, which builds a
				// new dialog each time Create is called.
				return dialog;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}

		readonly SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
		string message;
		string[] items;
		EventHandler<DialogClickEventArgs> itemClick;

		AlertDialog(Context context) : base(context)
		{
		}

		public void SetMessage(string message)
		{
			this.message = message;
		}

		internal override IEnumerable<string> Describe()
		{
			yield return "dialog: " + (TitleText != null ? TitleText + ": " : "") + message;
			for (int i = 0; items != null && i < items.Length; i++)
				yield return "  [" + i + "] " + items[i];
			foreach (var button in buttons.Reverse())
				yield return "  " + (button.Key == -1 ? "positive" : button.Key == -2 ? "negative" : "neutral") + ": " + button.Value.Key;
		}

		internal override bool Press(int which)
		{
			if (which >= 0 && items != null && which < items.Length)
			{
				Dismiss();
				itemClick?.Invoke(this, new DialogClickEventArgs(which));
				return true;
			}
			KeyValuePair<string, EventHandler<DialogClickEventArgs>> button;
			if (!buttons.TryGetValue(which, out button))
				return false;
			Dismiss();
			button.Value?.Invoke(this, new DialogClickEventArgs(which));
			return true;
		}
	}

	public class ProgressDialog : Dialog
	{
		readonly string message;

		ProgressDialog(Context context, string title, string message) : base(context)
		{
			TitleText = title;
			this.message = message;
		}

		/// <summary>
		/// The indeterminate argument is ignored by this stub, unlike Android, which uses it to
		/// choose between a spinning and a measured progress display.
		/// </summary>
		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			var dialog = new ProgressDialog(context, title, message);
			dialog.Show();
			return dialog;
		}

		internal override IEnumerable<string> Describe()
		{
			yield return "progress: " + TitleText?.Trim() + " " + message;
		}
	}

	public class DatePickerDialog : Dialog
	{
		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(DateTime date)
			{
				Date = date;
			}

			public DateTime Date { get; }
		}

		readonly EventHandler<DateSetEventArgs> callBack;
		DateTime date;

		/// <summary>Months count from 0, as on Android.</summary>
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			this.callBack = callBack;
			date = new DateTime(year, monthOfYear + 1, dayOfMonth);
		}

		internal override IEnumerable<string> Describe()
		{
			yield return "date picker: " + date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>Set (positive) gives the date picked, or the one it opened with.</summary>
		internal override bool Press(int which)
		{
			if (which != -1)
				return false;
			Dismiss();
			callBack?.Invoke(this, new DateSetEventArgs(date));
			return true;
		}

		/// <summary>The device's "date dd/MM/yyyy": picks the date on the open date picker and sets it.</summary>
#pragma warning disable CA2255
		[System.Runtime.CompilerServices.ModuleInitializer]
#pragma warning restore CA2255
		internal static void AddCommand()
		{
			Phone.Commands["date"] = rest =>
			{
				DatePickerDialog picker;
				lock (Phone.Dialogs)
					picker = Phone.Dialogs.LastOrDefault() as DatePickerDialog;
				if (picker == null || !DateTime.TryParseExact(rest, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out picker.date))
					throw new CommandException("no date picker takes " + rest);
				picker.Press(-1);
			};
		}
	}
}
