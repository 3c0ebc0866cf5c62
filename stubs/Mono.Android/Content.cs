// Stand-in for Android.Content: contexts, intents, shared preferences, resources and assets, all served by the device stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Device;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
		Append = 32768,
	}

	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 0x40000000,
		SingleTop = 0x20000000,
		NewTask = 0x10000000,
		ClearTop = 0x04000000,
		ClearWhenTaskReset = 0x00080000,
	}

	public class ActivityNotFoundException : Exception
	{
	}

	/// <summary>Base of the application and the activities.</summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string TelephonyService = "phone";
		public const string ConnectivityService = "connectivity";
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";

		public string PackageName { get { return Phone.PackageName; } }
		public Res.Resources Resources { get { return Res.Resources.Instance; } }
		public Res.AssetManager Assets { get { return Res.AssetManager.Instance; } }
		public ContentResolver ContentResolver { get { return new ContentResolver(); } }
		public PM.PackageManager PackageManager { get { return new PM.PackageManager(); } }
		public Java.IO.File FilesDir { get { return new Java.IO.File(Phone.FilesDir); } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public virtual void StartActivity(Intent intent)
		{
			Phone.StartActivity(this, intent, -1);
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public object GetSystemService(string name)
		{
			switch (name)
			{
			case TelephonyService:
				return new Telephony.TelephonyManager();
			case ConnectivityService:
				return new Net.ConnectivityManager();
			case InputMethodService:
				return new Views.InputMethods.InputMethodManager();
			case LayoutInflaterService:
				return new Views.LayoutInflater(this);
			}
			return null;
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// The mode is ignored by this stub, and every call returns a new object backed by the
			// same file.
			return new SharedPreferences(name);
		}

		public Stream OpenFileOutput(string name, FileCreationMode mode)
		{
			return new FileStream(Path.Combine(Phone.FilesDir, name), mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create);
		}

		public Stream OpenFileInput(string name)
		{
			return new FileStream(Path.Combine(Phone.FilesDir, name), FileMode.Open, FileAccess.Read);
		}
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionCall = "android.intent.action.CALL";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		public readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

		public Intent()
		{
		}

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		/// <summary>The activity class this intent starts inside the app, or null for an intent sent outside.</summary>
		public Type Component { get; set; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }

		public static Intent CreateChooser(Intent target, string title)
		{
			Intent chooser = new Intent(ActionChooser);
			chooser.Extras[ExtraIntent] = target;
			chooser.Extras[ExtraTitle] = title;
			return chooser;
		}

		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, string[] value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, bool value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, Java.Lang.ICharSequence value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, Android.Net.Uri value) { Extras[name] = value; return this; }

		public string GetStringExtra(string name)
		{
			object value;
			// This stub turns any stored value into text with ToString, unlike Android, which
			// returns null when the extra is not a string.
			return Extras.TryGetValue(name, out value) && value != null ? value.ToString() : null;
		}

		public bool GetBooleanExtra(string name, bool defaultValue)
		{
			object value;
			return Extras.TryGetValue(name, out value) && value is bool ? (bool)value : defaultValue;
		}

		/// <summary>The intent as the device prints it: action, data, type and extras.</summary>
		public override string ToString()
		{
			var parts = new List<string> { Action ?? Component?.FullName };
			if (Data != null)
				parts.Add(Data.ToString());
			if (Type != null)
				parts.Add("type=" + Type);
			foreach (var extra in Extras)
			{
				object value = extra.Value is string[] ? string.Join(",", (string[])extra.Value) : extra.Value;
				parts.Add(extra.Key + "=" + (value is Intent ? "[" + value + "]" : value));
			}
			return string.Join(" ", parts);
		}
	}

	public interface IDialogInterface
	{
		void Dismiss();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
		bool Contains(string key);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor Remove(string key);
		bool Commit();
	}

	/// <summary>Preferences kept as one file per name under the device's prefs folder: a line per key, "type key=value".</summary>
	class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		static readonly object sync = new object();
		readonly string file;
		readonly Dictionary<string, string> pending = new Dictionary<string, string>();

		public SharedPreferences(string name)
		{
			file = Path.Combine(Phone.PrefsDir, name + ".prefs");
		}

		Dictionary<string, string> Load()
		{
			var values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = Uri.UnescapeDataString(line.Substring(eq + 1));
				}
			return values;
		}

		string Get(string key)
		{
			lock (sync)
			{
				string value;
				return Load().TryGetValue(key, out value) ? value : null;
			}
		}

		public bool GetBoolean(string key, bool defValue) { string v = Get(key); return v == null ? defValue : v == "True"; }
		/// <summary>
		/// This stub stores values without their types, so a string "5" reads back through GetInt
		/// and "True" through GetBoolean. Android throws ClassCastException on such a type
		/// mismatch.
		/// </summary>
		public int GetInt(string key, int defValue) { string v = Get(key); return v == null ? defValue : int.Parse(v); }
		public string GetString(string key, string defValue) { return Get(key) ?? defValue; }
		public bool Contains(string key) { return Get(key) != null; }
		public ISharedPreferencesEditor Edit() { return new SharedPreferences(Path.GetFileNameWithoutExtension(file)); }
		public ISharedPreferencesEditor PutBoolean(string key, bool value) { pending[key] = value.ToString(); return this; }
		public ISharedPreferencesEditor PutInt(string key, int value) { pending[key] = value.ToString(); return this; }
		public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = value; return this; }
		public ISharedPreferencesEditor Remove(string key) { pending[key] = null; return this; }

		public bool Commit()
		{
			lock (sync)
			{
				var values = Load();
				foreach (var change in pending)
				{
					if (change.Value == null)
						values.Remove(change.Key);
					else
						values[change.Key] = change.Value;
				}
				pending.Clear();
				File.WriteAllLines(file, values.Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));
			}
			// A write failure throws out of File.WriteAllLines in this stub, unlike Android, where
			// Commit returns false.
			return true;
		}
	}

	/// <summary>Answers queries for file URIs: one row whose _data column is the file's path.</summary>
	public class ContentResolver : Java.Lang.Object
	{
		class FileCursor : Android.Database.ICursor
		{
			readonly string[] columns;
			readonly string path;

			public FileCursor(string[] columns, string path)
			{
				this.columns = columns;
				this.path = path;
			}

			public int Count { get { return 1; } }
			public bool MoveToFirst() { return true; }
			public int GetColumnIndex(string columnName) { return Array.IndexOf(columns, columnName); }
			public string GetString(int columnIndex) { return columns[columnIndex] == "_data" ? path : null; }
			public void Close() { }
		}

		public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			// This stub answers only file URIs of files that exist and gives null for anything
			// else, unlike Android, which passes content URIs to their provider.
			return uri.Scheme == "file" && File.Exists(uri.Path) ? new FileCursor(projection, uri.Path) : null;
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}

	public enum PackageInfoFlags
	{
		MatchDefaultOnly = 0x10000,
	}

	public class ResolveInfo : Java.Lang.Object
	{
	}

	/// <summary>The phone has an app for every outward action (browser, dialler, mail, camera, files).</summary>
	public class PackageManager : Java.Lang.Object
	{
		public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
		{
			return new List<ResolveInfo> { new ResolveInfo() };
		}
	}
}

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	public class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; }
	}

	/// <summary>The app's resource values, read from Resources/values of the app with the device's --set overrides.</summary>
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		public Android.Util.DisplayMetrics DisplayMetrics { get { return new Android.Util.DisplayMetrics(); } }
		/// <summary>
		/// This stub always reports portrait, unlike Android, which reports the screen's current
		/// orientation.
		/// </summary>
		public Configuration Configuration { get { return new Configuration { Orientation = Orientation.Portrait }; } }

		public string GetString(int id) { return Phone.Value(id); }
		public bool GetBoolean(int id) { return bool.Parse(Phone.Value(id)); }
		public int GetInteger(int id) { return int.Parse(Phone.Value(id)); }
	}

	/// <summary>The app's Assets folder.</summary>
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();

		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(Phone.AppDir, "Assets", fileName));
		}
	}
}
