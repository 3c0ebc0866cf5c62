using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using MonoDroid.Dialog;

namespace belreria
{
	/// <summary>
	/// Chooses the industry the app shows (3023, 3079; Cog does it with a picture for 3061): a tap sets
	/// screen to the industry's place in strIndustry, counted from 1, and opens home in its colours,
	/// where SelectVert leaves only its job categories visible. Its background, SelectBg, is BmainBg.png.
	/// </summary>
	[Activity(Label = "Select")]
	public class Selector : DialogActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			Section sec = new Section("Please select your Industry");
			for (int i = 0; i < Vacancies.strIndustry.Length; i++)
			{
				int n = i + 1;
				sec.Add(new ButtonElement(Vacancies.strIndustry[i], delegate {
					Vacancies.bSwitch = true;
					Vacancies.screen = n;
					Vacancies.SelectColors();
					Intent intent = new Intent(this, typeof(MainActivity));
					intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
					StartActivity(intent);
				}));
			}
			Root = new RootElement("Select");
			Root.Add(sec);
			base.OnCreate(bundle);
			Vacancies.SelectBg = new BitmapDrawable(helper.LayoutImage(this, "BmainBg.png"));
			Window.PeekDecorView().SetBackgroundDrawable(Vacancies.SelectBg);
		}
	}
}
