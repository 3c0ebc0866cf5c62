// The device's commands and what it prints of the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Device
{
	public static partial class Phone
	{
		/// <summary>Runs one command line (the README lists them), waits until the phone is idle, and returns what the screen then shows.</summary>
		public static string Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return Screen();
			string rest = words.Length > 1 ? words[1] : "";
			if (words[0] == "wait")
				Thread.Sleep(int.Parse(rest));
			else if (words[0] != "screen" && !Ended)
				OnUi(() =>
				{
					try
					{
						Execute(words[0], rest);
					}
					catch (CommandException ex)
					{
						Report("error: " + ex.Message);
					}
				});
			WaitIdle();
			return Screen();
		}

		/// <summary>Runs the work on the UI thread and waits for it, unless the app ends first.</summary>
		static void OnUi(Action work)
		{
			var done = new ManualResetEventSlim();
			Post(() =>
			{
				try
				{
					work();
				}
				finally
				{
					done.Set();
				}
			});
			while (!done.Wait(50) && !Ended)
			{
			}
		}

		static void Execute(string command, string rest)
		{
			string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Activity top = Top;
			if (top == null)
				throw new CommandException("no activity");
			switch (command)
			{
			case "click":
				{
					View view = Visible(top, args);
					Focus(top, view);
					if (!view.PerformClick())
						throw new CommandException(args[0] + " does not answer clicks");
					break;
				}
			case "type":
				{
					var view = Visible(top, args) as TextView;
					if (view == null)
						throw new CommandException(args[0] + " takes no text");
					Focus(top, view);
					// The whole text is replaced in one assignment, instead of key events being
					// sent for each character as a keyboard would.
					view.Text = rest.Length > args[0].Length ? rest.Substring(args[0].Length + 1) : "";
					break;
				}
			case "key":
				{
					View view = Visible(top, args);
					Focus(top, view);
					Keycode code = args.Length > 1 && args[1] == "back" ? Keycode.Back : Keycode.Enter;
					top.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, code));
					top.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, code));
					break;
				}
			case "item":
				{
					var list = Visible(top, args) as ListView;
					int position = Number(args, 1);
					if (list == null || list.Adapter == null || position >= list.Adapter.Count)
						throw new CommandException("no row " + position + " in " + args[0]);
					list.PerformItemClick(list.Row(position), position, list.Adapter.GetItemId(position));
					break;
				}
			case "group":
			case "child":
				{
					var list = Visible(top, args) as ExpandableListView;
					int group = Number(args, 1);
					if (list == null || list.ExpandableListAdapter == null || group >= list.ExpandableListAdapter.GroupCount)
						throw new CommandException("no group " + group + " in " + args[0]);
					if (command == "group")
						list.ClickGroup(group);
					else if (!list.IsGroupExpanded(group) || Number(args, 2) >= list.ExpandableListAdapter.GetChildrenCount(group))
						throw new CommandException("no child " + rest);
					else
						list.ClickChild(group, Number(args, 2));
					break;
				}
			case "menu":
				{
					var menu = new Menu();
					top.CreateMenu(menu);
					var items = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).ToList();
					if (args.Length == 0)
					{
						foreach (IMenuItem item in items)
							Report("menu: " + item.ItemId + " " + item.TitleFormatted);
						break;
					}
					IMenuItem chosen = items.FirstOrDefault(i => i.ItemId.ToString() == args[0]);
					if (chosen == null)
						throw new CommandException("no menu item " + args[0]);
					top.SelectMenu(chosen);
					break;
				}
			case "dialog":
				{
					Dialog dialog;
					lock (Dialogs)
						dialog = Dialogs.LastOrDefault(d => !(d is ProgressDialog));
					int which = args.Length == 0 ? 0 : args[0] == "positive" ? -1 : args[0] == "negative" ? -2 : args[0] == "neutral" ? -3 : args[0] == "item" ? Number(args, 1) : 0;
					if (dialog == null || which == 0 && args.FirstOrDefault() != "item" || !dialog.Press(which))
						throw new CommandException("no dialog answers " + rest);
					break;
				}
			case "link":
				{
					var web = top.Window.DecorView.Find(v => v is WebView) as WebView;
					if (web == null)
						throw new CommandException("no web page");
					web.FollowLink(rest);
					break;
				}
			case "touch":
				top.Touch(new MotionEvent(MotionEventActions.Down, Number(args, 0), Number(args, 1)));
				top.Touch(new MotionEvent(MotionEventActions.Up, Number(args, 0), Number(args, 1)));
				break;
			case "result":
				Answer(args.FirstOrDefault() == "ok", args.Length > 1 ? rest.Substring(3) : null);
				break;
			case "back":
				{
					Dialog dialog;
					lock (Dialogs)
						dialog = Dialogs.LastOrDefault(d => !(d is ProgressDialog));
					// The top dialog is dismissed directly whether or not it is cancelable, while
					// on Android the back key cancels only a cancelable dialog.
					if (dialog != null)
						dialog.Dismiss();
					else
					{
						top.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
						top.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
					}
					break;
				}
			default:
				Action<string> handler;
				if (!Commands.TryGetValue(command, out handler))
					throw new CommandException("unknown command " + command);
				handler(rest);
				break;
			}
		}

		static int Number(string[] args, int index)
		{
			int number;
			if (args.Length <= index || !int.TryParse(args[index], out number) || number < 0)
				throw new CommandException("a number is missing");
			return number;
		}

		/// <summary>The view named by args[0] on the activity's screen; it must be visible.</summary>
		static View Visible(Activity activity, string[] args)
		{
			if (args.Length == 0)
				throw new CommandException("which view?");
			View view = activity.Window.DecorView.Find(v => v.IdName == args[0] || v.Id != 0 && Layouts.Name(v.Id, "Id") == args[0]);
			if (view == null)
				throw new CommandException("no view " + args[0]);
			if (Hidden(view))
				throw new CommandException(args[0] + " is hidden");
			return view;
		}

		static bool Hidden(View view)
		{
			for (; view != null; view = view.Parent)
				if (view.Visibility != ViewStates.Visible)
					return true;
			return false;
		}

		static void Focus(Activity activity, View view)
		{
			if (activity.CurrentFocus == view)
				return;
			View old = activity.CurrentFocus;
			// Focus moves to every view a command targets, whereas on Android a touch moves focus
			// only to views focusable in touch mode.
			activity.CurrentFocus = view;
			old?.SetFocus(false);
			view.SetFocus(true);
		}

		/// <summary>The top activity with its views, lists, dialogs, then the toasts and intents since the last command.</summary>
		public static string Screen()
		{
			if (!OnUiThread && !Ended)
			{
				string screen = null;
				OnUi(() => screen = Screen());
				if (screen != null)
					return screen;
			}
			var text = new StringBuilder();
			Activity top = Ended ? null : Top;
			if (top != null)
			{
				text.AppendLine("screen: " + top.GetType().FullName + " \"" + top.Title + "\"");
				Describe(top.Window.DecorView, text);
			}
			List<Dialog> dialogs;
			lock (Dialogs)
				dialogs = Dialogs.ToList();
			foreach (Dialog dialog in dialogs)
				foreach (string line in dialog.Describe())
					text.AppendLine(line);
			foreach (string line in TakeReports())
				text.AppendLine(line);
			if (Ended)
				text.AppendLine("ended");
			return text.ToString();
		}

		static void Describe(View view, StringBuilder text)
		{
			string id = view.IdName ?? (view.Id != 0 ? Layouts.Name(view.Id, "Id") : null);
			if (id != null || view.GetType().Assembly == App)
				text.AppendLine(view.GetType().Name + (id != null ? " " + id : "") + Content(view) + (Hidden(view) ? " hidden" : ""));
			var expandable = view as ExpandableListView;
			var list = view as ListView;
			if (expandable != null && expandable.ExpandableListAdapter != null)
			{
				for (int g = 0; g < expandable.ExpandableListAdapter.GroupCount; g++)
				{
					text.AppendLine("  [" + g + "] " + RowText(expandable.GroupRow(g)));
					if (expandable.IsGroupExpanded(g))
						for (int c = 0; c < expandable.ExpandableListAdapter.GetChildrenCount(g); c++)
							text.AppendLine("    [" + g + "." + c + "] " + RowText(expandable.ChildRow(g, c)));
				}
			}
			else if (list != null && list.Adapter != null)
			{
				for (int i = 0; i < list.Adapter.Count; i++)
					text.AppendLine("  [" + i + "] " + RowText(list.Row(i)));
			}
			foreach (View child in view.Children)
				Describe(child, text);
		}

		/// <summary>A picture or button of a page shows as [its file name or caption].</summary>
		static readonly System.Text.RegularExpressions.Regex Buttons = new System.Text.RegularExpressions.Regex("<(?:img|input)\\b[^>]*?\\b(?:src|value)=[\"'](?:[^\"']*/)?([^\"'/]*)[\"'][^>]*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		static string Content(View view)
		{
			var web = view as WebView;
			if (web != null)
				return " " + web.Url + (web.Data != null ? " \"" + Android.Text.Html.FromHtml(Buttons.Replace(web.Data, "[$1]")).ToString().Trim().Replace("\n", " / ") + "\"" : "");
			var textView = view as TextView;
			if (textView != null)
				return " \"" + textView.Text + "\"";
			var image = view as ImageView;
			if (image != null)
				return Picture(image.Drawable);
			return "";
		}

		static string Picture(Drawable drawable)
		{
			var bitmap = (drawable as BitmapDrawable)?.Bitmap;
			if (bitmap != null)
				return " image " + bitmap.Width + "x" + bitmap.Height;
			string name = drawable != null ? Layouts.Name(drawable.ResourceId, "Drawable") : null;
			return name != null ? " @" + name : "";
		}

		/// <summary>The visible texts (and pictures) of a row, separated by " | ".</summary>
		static string RowText(View row)
		{
			var parts = new List<string>();
			Collect(row, parts);
			return string.Join(" | ", parts);
		}

		static void Collect(View view, List<string> parts)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
				return;
			var textView = view as TextView;
			if (textView != null && !string.IsNullOrEmpty(textView.Text))
				parts.Add(textView.Text.Replace("\n", " / "));
			var image = view as ImageView;
			if (image != null && Picture(image.Drawable) != "")
				parts.Add(Picture(image.Drawable).Trim());
			foreach (View child in view.Children)
				Collect(child, parts);
		}
	}
}
