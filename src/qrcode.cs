using Android.App;

namespace belreria
{
	[Activity(Label = "QR Code")]
	public class qrcode : ActivityA
	{
	}
}
