// The device: a stand-in for an Android phone that runs the app in-process. It keeps the phone's storage,
// runs one UI thread with the activity stack, dialogs and lifecycle, and executes the commands the README lists.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Device
{
	/// <summary>A command the device refuses (unknown view, nothing to answer...); reported, the app goes on.</summary>
	public class CommandException : Exception
	{
		public CommandException(string message) : base(message)
		{
		}
	}

	public static partial class Phone
	{
		class KilledException : Exception
		{
		}

		public static string DataDir, FilesDir, SdCard, PrefsDir, AppDir, DeviceId, PackageName;
		public static Assembly App;
		public static Type ResourceClass;
		public static Application Application;
		public static bool Connected = true;
		public static volatile bool Ended;

		/// <summary>Commands added by other stand-ins (MonoDroid.Dialog elements, push messages): name to handler of the rest of the line.</summary>
		public static readonly Dictionary<string, Action<string>> Commands = new Dictionary<string, Action<string>>();

		internal static readonly List<Activity> Stack = new List<Activity>();
		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		static readonly List<string> reports = new List<string>();
		static BlockingCollection<Action> queue;
		static Thread ui;
		static volatile bool busy;
		static long last;
		static Tuple<Activity, int, Intent> pending;

		public static Activity Top { get { lock (Stack) return Stack.Count > 0 ? Stack[Stack.Count - 1] : null; } }
		public static bool OnUiThread { get { return Thread.CurrentThread == ui; } }

		/// <summary>Boots the phone with the app: storage in dataDir, resource overrides "type/name=value", then the [Application] class and the launcher activity.</summary>
		public static void Start(Assembly app, string dataDir, IEnumerable<string> sets)
		{
			App = app;
			AppDir = Path.GetDirectoryName(app.Location);
			PackageName = app.GetName().Name;
			DataDir = Path.GetFullPath(dataDir);
			FilesDir = Path.Combine(DataDir, "files");
			SdCard = Path.Combine(DataDir, "sdcard");
			PrefsDir = Path.Combine(DataDir, "prefs");
			foreach (string dir in new[] { FilesDir, SdCard, PrefsDir })
				Directory.CreateDirectory(dir);
			System.Environment.SetEnvironmentVariable("HOME", FilesDir);
			System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", FilesDir);
			string idFile = Path.Combine(DataDir, "device-id");
			if (!File.Exists(idFile))
				File.WriteAllText(idFile, new Random().Next(100000000, 999999999).ToString() + new Random().Next(100000, 999999).ToString());
			DeviceId = File.ReadAllText(idFile).Trim();
			Ended = false;
			Stack.Clear();
			Dialogs.Clear();
			reports.Clear();
			Layouts.Load(sets);
			foreach (AssemblyName name in app.GetReferencedAssemblies())
				System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(Assembly.Load(name).ManifestModule.ModuleHandle);
			queue = new BlockingCollection<Action>();
			ui = new Thread(Loop) { IsBackground = true, Name = "ui" };
			ui.Start();
			Type appType = app.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Application)) && t.IsDefined(typeof(ApplicationAttribute)));
			Type launcher = app.GetTypes().First(t => ((ActivityAttribute)Attribute.GetCustomAttribute(t, typeof(ActivityAttribute)))?.MainLauncher == true);
			Post(() =>
			{
				Application = appType == null ? new Application() : (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
				Application.OnCreate();
				Launch(null, new Intent(Application, launcher), -1);
			});
			WaitIdle();
		}

		public static void Stop()
		{
			Ended = true;
			queue?.CompleteAdding();
			ui?.Join(5000);
		}

		/// <summary>Queues work for the UI thread.</summary>
		public static void Post(Action action)
		{
			if (Ended)
				return;
			Interlocked.Exchange(ref last, DateTime.UtcNow.Ticks);
			try
			{
				queue.Add(action);
			}
			catch (InvalidOperationException)
			{
			}
		}

		static void Loop()
		{
			foreach (Action action in queue.GetConsumingEnumerable())
			{
				if (Ended)
					continue;
				busy = true;
				try
				{
					action();
				}
				catch (KilledException)
				{
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
					Report("crash: " + ex.GetType().Name + ": " + ex.Message);
					Ended = true;
				}
				finally
				{
					busy = false;
					Interlocked.Exchange(ref last, DateTime.UtcNow.Ticks);
				}
			}
		}

		/// <summary>Waits until the UI queue is empty, no progress dialog shows and nothing was queued for 200 ms; at most 30 s.</summary>
		public static void WaitIdle()
		{
			DateTime deadline = DateTime.UtcNow.AddSeconds(30);
			while (DateTime.UtcNow < deadline && !Ended)
			{
				Thread.Sleep(20);
				bool progress;
				lock (Dialogs)
					progress = Dialogs.Any(d => d is ProgressDialog);
				if (queue.Count == 0 && !busy && !progress && DateTime.UtcNow.Ticks - Interlocked.Read(ref last) >= TimeSpan.TicksPerMillisecond * 200)
					return;
			}
		}

		public static void Report(string line)
		{
			lock (reports)
				reports.Add(line);
		}

		internal static List<string> TakeReports()
		{
			lock (reports)
			{
				var lines = reports.ToList();
				reports.Clear();
				return lines;
			}
		}

		/// <summary>Process.KillProcess: the app ends; work after it on the UI thread does not run.</summary>
		internal static void Kill()
		{
			Report("process killed");
			Ended = true;
			if (OnUiThread)
				throw new KilledException();
		}

		internal static void StartActivity(Context from, Intent intent, int requestCode)
		{
			// An intent without a component starts nothing here: it is only reported, and when a
			// result is wanted the caller is stopped until the result command answers it. Android
			// would resolve such an intent to another app or throw ActivityNotFoundException.
			if (intent.Component == null)
			{
				Report("intent out: " + intent);
				if (requestCode >= 0)
					Post(() =>
					{
						pending = Tuple.Create((Activity)from, requestCode, intent);
						Cover((Activity)from);
					});
				return;
			}
			Post(() => Launch(from as Activity, intent, requestCode));
		}

		static void Launch(Activity caller, Intent intent, int requestCode)
		{
			Type type = intent.Component;
			int existing;
			lock (Stack)
				existing = Stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
			// Only the ClearTop, SingleTop and NoHistory flags and the NoHistory attribute shape
			// the stack; no launch mode declared on the activity is consulted.
			if ((intent.Flags & ActivityFlags.ClearTop) != 0 && existing >= 0)
			{
				while (Stack.Count - 1 > existing)
					Destroy(Top);
				// In this single-top case and the one after it, the kept instance gets no
				// OnNewIntent call and the new intent is dropped, unlike Android, which delivers
				// it to that instance.
				if ((intent.Flags & ActivityFlags.SingleTop) != 0)
				{
					Uncover(Top);
					return;
				}
				Destroy(Top);
			}
			else if ((intent.Flags & ActivityFlags.SingleTop) != 0 && Top != null && Top.GetType() == type && !Top.IsFinishing)
				return;
			Activity previous = Top;
			if (previous != null && previous.Resumed)
			{
				previous.Resumed = false;
				previous.Lifecycle("pause");
			}
			var activity = (Activity)Activator.CreateInstance(type);
			activity.Intent = intent;
			activity.Caller = caller;
			activity.RequestCode = requestCode;
			lock (Stack)
				Stack.Add(activity);
			activity.Lifecycle("create");
			activity.Lifecycle("start");
			activity.Lifecycle("resume");
			activity.Resumed = true;
			activity.OnWindowFocusChanged(true);
			if (previous != null)
			{
				var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(previous.GetType(), typeof(ActivityAttribute));
				if (attribute?.NoHistory == true || (previous.Intent.Flags & ActivityFlags.NoHistory) != 0)
					Destroy(previous);
				else if (Stack.Contains(previous))
					Cover(previous);
			}
		}

		static void Cover(Activity activity)
		{
			if (activity.Resumed)
			{
				activity.Resumed = false;
				activity.Lifecycle("pause");
			}
			if (!activity.Stopped)
			{
				activity.Stopped = true;
				activity.Lifecycle("stop");
			}
		}

		static void Uncover(Activity activity)
		{
			if (activity.Stopped)
			{
				activity.Stopped = false;
				activity.Lifecycle("restart");
				activity.Lifecycle("start");
			}
			if (!activity.Resumed)
			{
				activity.Resumed = true;
				activity.Lifecycle("resume");
			}
		}

		static void Destroy(Activity activity)
		{
			Cover(activity);
			activity.IsFinishing = true;
			activity.Lifecycle("destroy");
			lock (Stack)
				Stack.Remove(activity);
			lock (Dialogs)
				Dialogs.RemoveAll(d => d.Context == activity);
		}

		internal static void Finish(Activity activity)
		{
			if (!Stack.Contains(activity))
				return;
			bool top = activity == Top;
			Destroy(activity);
			if (activity.Caller != null && activity.RequestCode >= 0 && Stack.Contains(activity.Caller))
				activity.Caller.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
			if (top && Top != null)
				Uncover(Top);
			// The app ends once its last activity finishes, while an Android process can outlive
			// its activities.
			if (Stack.Count == 0)
			{
				Report("app closed");
				Ended = true;
			}
		}

		/// <summary>The answer to the last intent sent out for a result: ok with a file (picked or photographed), or cancel.</summary>
		static void Answer(bool ok, string file)
		{
			if (pending == null)
				throw new CommandException("no intent waits for a result");
			var waiting = pending;
			pending = null;
			Intent data = null;
			if (ok && file != null)
			{
				file = Path.GetFullPath(file);
				object output;
				if (waiting.Item3.Extras.TryGetValue(Android.Provider.MediaStore.ExtraOutput, out output))
				{
					string target = ((Android.Net.Uri)output).Path;
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.Copy(file, target, true);
					file = target;
				}
				data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(file)));
			}
			else if (ok)
				data = new Intent();
			waiting.Item1.DeliverResult(waiting.Item2, ok ? Result.Ok : Result.Canceled, data);
			if (waiting.Item1 == Top)
				Uncover(waiting.Item1);
		}

		internal static void ShowDialog(Dialog dialog)
		{
			lock (Dialogs)
				if (!Dialogs.Contains(dialog))
					Dialogs.Add(dialog);
		}

		internal static void DismissDialog(Dialog dialog)
		{
			lock (Dialogs)
				Dialogs.Remove(dialog);
			Interlocked.Exchange(ref last, DateTime.UtcNow.Ticks);
		}
	}
}
