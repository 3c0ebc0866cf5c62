using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.Webkit;

namespace belreria
{
	/// <summary>
	/// The web client of the LinkedIn authorisation page (authdrop): the page's callback link carries the
	/// verifier, which gives the access token; authdrop then starts again to sign in or import the CV with it.
	/// </summary>
	public class WebViewClientEx : WebViewClient
	{
		public override void OnPageFinished(WebView view, string url)
		{
			base.OnPageFinished(view, url);
			if (Vacancies.progress != null)
				Vacancies.progress.Hide();
		}
		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			if (!url.StartsWith(Vacancies.strCallBack + "/linkedin.html"))
				return false;
			Activity kz = (Activity) view.Context;
			string verifier = HttpUtility.ParseQueryString(new Uri(url).Query)["oauth_verifier"];
			Vacancies.accessToken2 = Vacancies.client.RequestAccessToken(Vacancies.requestToken, verifier);
			kz.Finish();
			kz.StartActivity(new Intent(kz, typeof(authdrop)));
			return true;
		}
	}
}
