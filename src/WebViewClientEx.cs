using Android.Webkit;

namespace belreria
{
	/// <summary>The web client of the LinkedIn authorisation page (authdrop).</summary>
	public class WebViewClientEx : WebViewClient
	{
	}
}
