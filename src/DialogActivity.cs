using Android.OS;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;

namespace belreria
{
	/// <summary>
	/// The base of the form screens: a subclass sets Root (and, for a title bar, Caption) before
	/// base.OnCreate, which shows the root's elements as a list under the root's caption. The
	/// layout's buttons stay hidden until a subclass shows the ones it uses.
	/// </summary>
	public class DialogActivity : ActivityA
	{
		ListView list;

		public RootElement Root { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			RequestWindowFeature(WindowFeatures.NoTitle);
			SetContentView(Resource.Layout.DialogMain);
			base.OnCreate(bundle);
			list = FindViewById<ListView>(Resource.Id.listView);
			list.ItemClick += (s, e) => ((DialogAdapter)list.Adapter)[e.Position].Tap(this);
			ReloadData();
		}

		/// <summary>Shows Root again, after a subclass has replaced it.</summary>
		public void ReloadData()
		{
			FindViewById<TextView>(Resource.Id.textView).Text = Root.Caption;
			list.Adapter = new DialogAdapter(this, Root);
		}
	}
}
