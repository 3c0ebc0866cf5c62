/*
 * An activity that adds nothing to ActivityA: its constructor is empty and OnCreate only passes
 * the saved state on to the base class.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace belreria
{
    [Activity(Label = "DefaultActivity")]
    public class DefaultActivity: ActivityA
    {
        public DefaultActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
