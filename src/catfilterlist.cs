using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using datamap;

namespace belreria
{
	/// <summary>
	/// The candidate's vacancy filters: the industries (or, without industries, the categories), each
	/// attribute, the job types when bTypes and the salary range when bSlider. A filter opens its
	/// on/off list, an industry its categories; a tap switches a row and saves it in pol.db3. Back
	/// returns to the list before.
	/// </summary>
	[Activity(Label = "Filters")]
	public class catfilterlist : ActivityA
	{
		static readonly string[] strTypes = { "Permanent", "Contract", "Temporary" };
		ListView listView;
		Agency agency;
		bool bIndustries;
		filter types, salary;
		Stack<IListAdapter> lists = new Stack<IListAdapter>();

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			Vacancies.Menus(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			Vacancies.DoMenu(this, item.ItemId, 2);
			Finish();
			return true;
		}

		protected override void OnCreate(Bundle bundle)
		{
			SetContentView(Resource.Layout.joblist);
			Caption = "Filters";
			base.OnCreate(bundle);
			agency = Agency.ReadSafe(Vacancies.nAgency);
			bIndustries = Industry.All().CountFast > 0;
			// Rows other than attributes are type 0 with a title, which the adapter shows.
			List<filter> filters = new List<filter>();
			filters.Add(new filter { title = bIndustries ? "Industries" : "Categories" });
			foreach (datamap.Attribute attribute in agency.Attributes)
				filters.Add(new filter { type = 1, item = attribute });
			if (Vacancies.bTypes)
				filters.Add(types = new filter { title = "Job Types" });
			if (Vacancies.bSlider)
				filters.Add(salary = new filter());
			listView = FindViewById<ListView>(Resource.Id.listView1);
			listView.Adapter = new FilterListAdapter(this, filters);
			listView.ItemClick += listView_ItemClick;
			Range();
		}

		public override void OnBackPressed()
		{
			if (lists.Count == 0)
				base.OnBackPressed();
			else
				listView.Adapter = lists.Pop();
		}

		void Open(BaseAdapter list)
		{
			lists.Push(listView.Adapter);
			listView.Adapter = list;
		}

		void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			IListAdapter list = listView.Adapter;
			if (list is FilterListAdapter)
			{
				filter f = ((FilterListAdapter)list).GetItemAtPosition(e.Position);
				if (f == salary)
					Pick(false);
				else if (f.type == 1)
					Open(new AttributeListAdapter(this, ((datamap.Attribute)f.item).AttributeItems));
				else if (f == types)
				{
					// The job types are the bits of the agency's JobtypeSetting: 1, 2 and 4.
					List<jobtype> jobtypes = new List<jobtype>();
					for (int i = 0; i < strTypes.Length; i++)
						jobtypes.Add(new jobtype(strTypes[i], 1 << i, (agency.JobtypeSetting & 1 << i) != 0));
					Open(new JobTypeListAdapter(this, jobtypes));
				}
				else if (bIndustries)
					Open(new IndustryListAdapter(this, Industry.All().OrderedBy("Title"), 0));
				else
					Open(new CategoryListAdapter(this, agency.JobCats, 0));
			}
			else if (list is IndustryListAdapter)
				Open(new CategoryListAdapter(this, ((IndustryListAdapter)list).GetItemAtPosition(e.Position).JobCats, 0));
			else if (list is CategoryListAdapter)
			{
				JobCat cat = ((CategoryListAdapter)list).GetItemAtPosition(e.Position);
				cat.Visible = !cat.Visible;
				cat.Save();
			}
			else if (list is AttributeListAdapter)
			{
				AttributeItem attributeItem = ((AttributeListAdapter)list).GetItemAtPosition(e.Position);
				attributeItem.Visible = !attributeItem.Visible;
				attributeItem.Save();
			}
			else
			{
				jobtype type = ((JobTypeListAdapter)list).GetItemAtPosition(e.Position);
				type.bOn = !type.bOn;
				agency.JobtypeSetting ^= type.value;
				agency.Save();
			}
			((BaseAdapter)listView.Adapter).NotifyDataSetChanged();
		}

		/// <summary>A salary step in thousands a year; maxRange stands for no upper bound.</summary>
		static string Pay(double value)
		{
			return "£" + value.ToString("0") + "k" + (value == Vacancies.maxRange ? "+" : string.Empty);
		}

		/// <summary>
		/// Asks for the minimum salary, then for the maximum from there up, in fifteen steps up to
		/// maxRange.
		/// </summary>
		void Pick(bool bMax)
		{
			int first = bMax ? (int)(Vacancies.minValue * 15 / Vacancies.maxRange) : 0;
			string[] steps = new string[16 - first];
			for (int i = 0; i < steps.Length; i++)
				steps[i] = Pay(Vacancies.maxRange * (first + i) / 15);
			new AlertDialog.Builder(this).SetTitle(bMax ? "Maximum salary" : "Minimum salary").SetItems(steps, (s, e) =>
			{
				double value = Vacancies.maxRange * (first + e.Which) / 15;
				if (bMax)
					Vacancies.maxValue = value;
				else
				{
					Vacancies.minValue = value;
					Pick(true);
				}
				Range();
			}).Show();
		}

		void Range()
		{
			if (salary != null)
				salary.title = "Salary " + Pay(Vacancies.minValue) + " - " + Pay(Vacancies.maxValue);
			((BaseAdapter)listView.Adapter).NotifyDataSetChanged();
		}
	}
}
