// Stand-in for the Gcm.Client push library: registration hands the app's service a token made from the device
// and the sender ids, and the device's "push TEXT" command delivers a message to it.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Device;

namespace Gcm.Client
{
	public class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}

	/// <summary>The app's push service: told its registration id and each message.</summary>
	public abstract class GcmServiceBase : Java.Lang.Object
	{
		protected internal abstract void OnRegistered(Context context, string registrationId);
		protected internal abstract void OnMessage(Context context, Intent intent);
	}

	/// <summary>The app's receiver names its service.</summary>
	public abstract class GcmBroadcastReceiverBase<TService> : Java.Lang.Object where TService : GcmServiceBase, new()
	{
	}

	public static class GcmClient
	{
		static GcmServiceBase service;

		[ModuleInitializer]
		internal static void AddCommand()
		{
			Phone.Commands["push"] = text =>
			{
				if (service == null)
					throw new CommandException("the app has not registered for push messages");
				service.OnMessage(Android.App.Application.Context, new Intent().PutExtra("message", text));
			};
		}

		public static void Register(Context context, params string[] senderIds)
		{
			Type receiver = context.GetType().Assembly.GetTypes().First(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(GcmBroadcastReceiverBase<>));
			service = (GcmServiceBase)Activator.CreateInstance(receiver.BaseType.GetGenericArguments()[0]);
			byte[] hash = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Phone.DeviceId + "/" + string.Join(",", senderIds)));
			string token = Convert.ToHexString(hash).ToLowerInvariant();
			Phone.Post(() => service.OnRegistered(Android.App.Application.Context, token));
		}
	}
}
