// Stand-in for Android.Runtime, Android.OS, Android.Net, Android.Telephony, Android.Provider, Android.Util,
// Android.Text and Android.Database: the members the app calls, answered from the device stand-in.
using System;
using System.Collections.Generic;
using Device;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	public static class ResourceIdManager
	{
		static bool done;

		/// <summary>Lets libraries see the app's resource ids, through the app's own Resource.UpdateIdValues.</summary>
		public static void UpdateIdValues()
		{
			if (done || Phone.ResourceClass == null)
				return;
			done = true;
			Phone.ResourceClass.GetMethod("UpdateIdValues")?.Invoke(null, null);
		}
	}
}

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		Honeycomb = 11,
		HoneycombMr1 = 12,
		IceCreamSandwich = 14,
		IceCreamSandwichMr1 = 15,
		JellyBean = 16,
		Kitkat = 19,
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Always KitKat here; Android reports the API level of the device it runs on.
			/// </summary>
			public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Kitkat; } }
		}
	}

	public interface IBinder
	{
	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		T Get<T>(string key, T fallback)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}

		public void PutBoolean(string key, bool value) { values[key] = value; }
		public void PutInt(string key, int value) { values[key] = value; }
		public void PutDouble(string key, double value) { values[key] = value; }
		public void PutString(string key, string value) { values[key] = value; }
		public bool GetBoolean(string key) { return Get(key, false); }
		public int GetInt(string key) { return Get(key, 0); }
		public double GetDouble(string key) { return Get(key, 0.0); }
		public string GetString(string key) { return Get<string>(key, null); }
	}

	public static class Process
	{
		public static int MyPid()
		{
			return System.Environment.ProcessId;
		}

		public static void KillProcess(int pid)
		{
			// The pid is ignored: Android kills the process with that id, while this stub always
			// calls Phone.Kill.
			Phone.Kill();
		}
	}

	public static class Environment
	{
		public static string DirectoryPictures = "Pictures";
		public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File(Phone.SdCard); } }
		public static Java.IO.File RootDirectory { get { return new Java.IO.File(Phone.DataDir); } }

		public static Java.IO.File GetExternalStoragePublicDirectory(string type)
		{
			return new Java.IO.File(Phone.SdCard, type);
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public static Uri FromFile(Java.IO.File file)
		{
			return new Uri("file://" + file.AbsolutePath);
		}

		public string Scheme { get { int i = text.IndexOf(':'); return i > 0 ? text.Substring(0, i) : null; } }

		public string Path
		{
			get
			{
				System.Uri uri;
				return System.Uri.TryCreate(text, UriKind.Absolute, out uri) ? System.Uri.UnescapeDataString(uri.AbsolutePath) : text;
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected { get { return Phone.Connected; } }
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		public NetworkInfo ActiveNetworkInfo { get { return Phone.Connected ? new NetworkInfo() : null; } }
	}
}

namespace Android.Telephony
{
	public enum PhoneType
	{
		None = 0,
		Gsm = 1,
	}

	public class TelephonyManager : Java.Lang.Object
	{
		public string DeviceId { get { return Phone.DeviceId; } }
		/// <summary>
		/// Always GSM here, whatever the device; Android reports the radio's actual type.
		/// </summary>
		public PhoneType PhoneType { get { return PhoneType.Gsm; } }
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			/// <summary>The device's android_id: the device id in hex.</summary>
			public static string GetString(Android.Content.ContentResolver resolver, string name)
			{
				return name == "android_id" ? long.Parse(Phone.DeviceId).ToString("x16") : null;
			}
		}
	}

	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";

		public static class Images
		{
			public static class Media
			{
				public static Android.Net.Uri ExternalContentUri { get { return Android.Net.Uri.Parse("content://media/external/images/media"); } }

				public static class InterfaceConsts
				{
					public const string Data = "_data";
				}
			}
		}
	}
}

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5,
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// Fixed at 720 by 1280 pixels with density 2 here; Android gives the real screen's values.
		/// </summary>
		public int WidthPixels { get { return 720; } }
		public int HeightPixels { get { return 1280; } }
		public float Density { get { return 2f; } }
	}
}

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence
	{
	}

	public static class Html
	{
		class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string text;

			public Spanned(string text)
			{
				this.text = text;
			}

			public override string ToString()
			{
				return text;
			}
		}

		/// <summary>The text of the markup: line breaks for br and paragraph ends, tags dropped, entities decoded.</summary>
		public static ISpanned FromHtml(string source)
		{
			// Only plain text comes back here, with none of the spans for bold, links or other
			// styling that Android's fromHtml builds.
			string text = System.Text.RegularExpressions.Regex.Replace(source, "<br\\s*/?>|</p>|</div>|</tr>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
			return new Spanned(System.Net.WebUtility.HtmlDecode(text));
		}
	}
}

namespace Android.Database
{
	public interface ICursor
	{
		int Count { get; }
		bool MoveToFirst();
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		void Close();
	}
}
