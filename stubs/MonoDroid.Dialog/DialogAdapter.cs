// Stand-in for the MonoDroid.Dialog list adapter, which shows a RootElement as the rows of a ListView,
// and the device's commands for its forms: "element CAPTION VALUE" and "tap CAPTION".
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Views;
using Android.Widget;
using Device;

namespace MonoDroid.Dialog
{
	/// <summary>One row per element, under a header row for each section that is not Hidden; read from the root each time, so the list follows the root.</summary>
	public class DialogAdapter : BaseAdapter<Element>
	{
		readonly Context context;

		public DialogAdapter(Context context, RootElement root)
		{
			this.context = context;
			Root = root;
		}

		public RootElement Root { get; }

		List<Element> Rows()
		{
			return Root.Sections.SelectMany(s => (s.Hidden ? new Element[0] : new Element[] { s }).Concat(s.Elements)).ToList();
		}

		public override int Count { get { return Rows().Count; } }
		public override Element this[int position] { get { return Rows()[position]; } }

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return this[position].GetView(context);
		}

		// The device runs the module initialisers of the app's libraries, which is how it learns their commands.
#pragma warning disable CA2255
		[ModuleInitializer]
#pragma warning restore CA2255
		internal static void AddCommands()
		{
			Phone.Commands["element"] = rest =>
			{
				Element element = Find(rest, true);
				element.SetValue(rest.Length > element.Caption.Length ? rest.Substring(element.Caption.Length + 1) : "");
			};
			Phone.Commands["tap"] = rest =>
			{
				if (!Find(rest, false).Tap(Phone.Top))
					throw new CommandException(rest + " does not answer taps");
			};
		}

		/// <summary>The element of the form on the screen whose caption is the line or, when a value follows, begins it (the longest such caption).</summary>
		static Element Find(string line, bool withValue)
		{
			DialogAdapter adapter = Element.Views(Phone.Top.Window.DecorView).OfType<ListView>().Select(l => l.Adapter).OfType<DialogAdapter>().FirstOrDefault();
			if (adapter == null)
				throw new CommandException("no form on the screen");
			Element found = adapter.Root.Elements.Where(e => e.Caption != null && (line == e.Caption || withValue && line.StartsWith(e.Caption + " ")))
				.OrderByDescending(e => e.Caption.Length).FirstOrDefault();
			if (found == null)
				throw new CommandException("no element " + line);
			return found;
		}
	}
}
