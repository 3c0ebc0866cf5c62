// Stand-in for the Dropbox Chooser (Dropins.Chooser.Android): the chooser is an intent sent out of the app, and
// its answer (the device's "result ok FILE") is the picked file as a direct link.
using Android.App;
using Android.Content;

namespace Dropins.Chooser.Android
{
	public class DBChooser
	{
		public const string ActionChooser = "com.dropbox.android.intent.action.GET_DIRECT";

		public enum ResultType
		{
			DirectLink,
		}

		public class Result
		{
			public Result(Intent data)
			{
				Link = data.Data;
				Name = System.IO.Path.GetFileName(data.Data.Path);
			}

			public global::Android.Net.Uri Link { get; }
			public string Name { get; }
		}

		readonly string appKey;
		ResultType type;

		public DBChooser(string appKey)
		{
			this.appKey = appKey;
		}

		public DBChooser ForResultType(ResultType resultType)
		{
			type = resultType;
			return this;
		}

		public void Launch(Activity activity, int requestCode)
		{
			activity.StartActivityForResult(new Intent(ActionChooser).PutExtra("EXTRA_APP_KEY", appKey).PutExtra("EXTRA_LINK_TYPE", type.ToString()), requestCode);
		}
	}
}
