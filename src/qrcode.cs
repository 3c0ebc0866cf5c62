/*
 * Shows the bitmap from helper.GetBar in the layout's image view, under the caption QR Code, with
 * the app's shared menu, which finishes this screen after any item is chosen.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace belreria
{
	[Activity(Label = "QR Code")]
	public class qrcode : ActivityA
	{
		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.qrcode);
			Caption = "QR Code";
			base.OnCreate(bundle);
			FindViewById<ImageView>(Resource.Id.imageView).SetImageBitmap(helper.GetBar());
		}
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 5);
			Finish();
			return true;
		}
	}
}
