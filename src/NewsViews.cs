using Android.App;
using Android.OS;
using Android.Widget;
using Vici.CoolStorage;
using datamap;

namespace belreria
{
	/// <summary>
	/// The news on one screen (3098's news button): the stories of every news category, newest first,
	/// in storylist's rows; a tap opens the story as storylist does.
	/// </summary>
	[Activity(Label = "News")]
	public class NewsViews : ActivityA
	{
		private NewsItemListAdapter listAdapter;

		protected override void OnResume()
		{
			base.OnResume();
			listAdapter.NotifyDataSetChanged();
		}

		protected override void OnCreate(Bundle bundle)
		{
			Caption = "News";
			SetContentView(Resource.Layout.listViewScreen);
			base.OnCreate(bundle);
			listAdapter = new NewsItemListAdapter(this, CSObject<NewStory>.All().OrderedBy("Date-"));
			ListView listView = FindViewById<ListView>(Resource.Id.listView);
			listView.Adapter = listAdapter;
			listView.ItemClick += (sender, e) => {
				NewStory n = listAdapter.GetItemAtPosition(e.Position);
				if (!n.Viewed)
				{
					Vacancies.newBadge--;
					n.Viewed = true;
					n.Save();
				}
				Vacancies.StoryID = n.StoryID;
				StartActivity(typeof(JobItem));
			};
		}
	}
}
