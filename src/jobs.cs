/*
 * Shows a fixed line of text as the jobs screen: OnCreate builds one TextView in code and makes it
 * the whole content view, with no layout resource, data or menu.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using System.Timers;
using Android.Util;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;

namespace belreria
{
    [Activity(Label = "jobs")]
    public class jobs : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var label = new TextView(this);
            label.Text = "This is the Job tab";

            SetContentView(label);


        }
    }
}
