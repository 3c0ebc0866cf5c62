using Android.Content;
using Gcm.Client;

namespace belreria
{
	/// <summary>Receives push registrations and messages for the app through GcmService.</summary>
	public class GcmBroadcastReceiver : GcmBroadcastReceiverBase<GcmService>
	{
		public static string[] SENDER_IDS = new string[] { "YOUR_GCM_SENDER_ID" };
	}

	/// <summary>
	/// Keeps the push token ("lasttoken") and the last message ("last_msg") in the app's preferences,
	/// where the splash screen and the home screen read them.
	/// </summary>
	public class GcmService : GcmServiceBase
	{
		protected override void OnRegistered(Context context, string registrationId)
		{
			Keep(context, "lasttoken", registrationId);
		}

		protected override void OnMessage(Context context, Intent intent)
		{
			Keep(context, "last_msg", intent.GetStringExtra("message"));
		}

		static void Keep(Context context, string key, string value)
		{
			ISharedPreferencesEditor editor = context.GetSharedPreferences(context.PackageName, FileCreationMode.Private).Edit();
			editor.PutString(key, value);
			editor.Commit();
		}
	}
}
