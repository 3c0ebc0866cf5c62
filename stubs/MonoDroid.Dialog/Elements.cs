// Stand-in for the MonoDroid.Dialog element library: a form is a RootElement of Sections of elements,
// each element drawing itself as a row of a list and taking the device's values and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Device;

namespace MonoDroid.Dialog
{
	public class Element
	{
		public Element(string caption)
		{
			Caption = caption;
		}

		public string Caption { get; set; }

		/// <summary>The value shown beside the caption, or null.</summary>
		public virtual string Summary()
		{
			return null;
		}

		/// <summary>The element's row in the list: its caption and value.</summary>
		public virtual View GetView(Context context)
		{
			var row = new LinearLayout(context);
			row.AddView(new TextView(context) { Text = Caption });
			string summary = Summary();
			if (summary != null)
				row.AddView(new TextView(context) { Text = summary });
			return row;
		}

		/// <summary>A tap on the row; false when the element does nothing with taps.</summary>
		public virtual bool Tap(Context context)
		{
			return false;
		}

		/// <summary>The value the user gives the element, as text.</summary>
		public virtual void SetValue(string value)
		{
			throw new CommandException(Caption + " takes no value");
		}

		/// <summary>A view and every view inside it.</summary>
		internal static IEnumerable<View> Views(View view)
		{
			yield return view;
			var group = view as ViewGroup;
			for (int i = 0; group != null && i < group.ChildCount; i++)
				foreach (View child in Views(group.GetChildAt(i)))
					yield return child;
		}
	}

	/// <summary>A group of elements under a header; a Hidden section shows no header.</summary>
	public class Section : Element, IEnumerable
	{
		public Section() : base(null)
		{
		}

		public Section(string caption) : base(caption)
		{
		}

		public bool Hidden { get; set; }
		public List<Element> Elements { get; } = new List<Element>();

		public void Add(Element element)
		{
			Elements.Add(element);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Elements.GetEnumerator();
		}
	}

	/// <summary>A form of sections; inside another form it is a row that opens its elements as choices, and with a RadioGroup shows the chosen one.</summary>
	public class RootElement : Element, IEnumerable
	{
		readonly RadioGroup group;

		public RootElement(string caption) : base(caption)
		{
		}

		public RootElement(string caption, RadioGroup group) : base(caption)
		{
			this.group = group;
			group.Root = this;
		}

		public List<Section> Sections { get; } = new List<Section>();

		public void Add(Section section)
		{
			Sections.Add(section);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Sections.GetEnumerator();
		}

		internal List<Element> Elements { get { return Sections.SelectMany(s => s.Elements).ToList(); } }
		internal List<RadioElement> Radios { get { return Elements.OfType<RadioElement>().ToList(); } }

		public override string Summary()
		{
			return group?.SelectedValue;
		}

		public override bool Tap(Context context)
		{
			List<Element> elements = Elements;
			new AlertDialog.Builder(context).SetTitle(Caption)
				.SetItems(elements.Select(e => e.Caption + (e.Summary() != null ? " | " + e.Summary() : "")).ToArray(), (s, a) => Choose(elements[a.Which], context))
				.Show();
			return true;
		}

		void Choose(Element element, Context context)
		{
			int index = Radios.IndexOf(element as RadioElement);
			if (group != null && index >= 0)
				group.Selected = index;
			else
				element.Tap(context);
		}

		public override void SetValue(string value)
		{
			int index = Radios.FindIndex(r => r.Caption == value);
			if (group == null || index < 0)
				throw new CommandException(Caption + " has no choice " + value);
			group.Selected = index;
		}
	}

	/// <summary>The choice of a RootElement: the position of the chosen RadioElement among the root's radios.</summary>
	public class RadioGroup
	{
		public RadioGroup(string key, int selected)
		{
			Selected = selected;
		}

		internal RootElement Root;

		public int Selected { get; set; }
		public string SelectedValue { get { return Root?.Radios.ElementAtOrDefault(Selected)?.Caption; } }
	}

	public class RadioElement : Element
	{
		public RadioElement(string caption) : base(caption)
		{
		}

		public RadioElement(string caption, string group) : base(caption)
		{
		}
	}

	public class StringElement : Element
	{
		public StringElement(string caption, string value) : base(caption)
		{
			Value = value;
		}

		public string Value { get; set; }

		public override string Summary()
		{
			return Value;
		}
	}

	/// <summary>A text field; the flags choose the keyboard, which limits the characters that can be typed.</summary>
	public class EntryElement : Element
	{
		readonly string placeholder;
		readonly int layout;

		public EntryElement(string caption, string value) : this(caption, null, value)
		{
		}

		public EntryElement(string caption, string placeholder, string value) : base(caption)
		{
			this.placeholder = placeholder;
			Value = value;
		}

		/// <summary>The row comes from the layout: its first TextView takes the caption, its EditText the value.</summary>
		public EntryElement(string caption, string value, int layout) : this(caption, null, value)
		{
			this.layout = layout;
		}

		public string Value { get; set; }
		public bool Numeric { get; set; }
		public bool NumericDecimal { get; set; }
		public bool EmailAddress { get; set; }
		public bool PhoneNumber { get; set; }
		public Func<View.KeyEventArgs, bool> KeyPress { get; set; }

		public override View GetView(Context context)
		{
			if (layout != 0)
			{
				List<View> views = Views(((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(layout, null)).ToList();
				views.OfType<TextView>().First(v => !(v is EditText)).Text = Caption;
				views.OfType<EditText>().First().Text = Value;
				return views[0];
			}
			var row = new LinearLayout(context);
			row.AddView(new TextView(context) { Text = Caption });
			row.AddView(new EditText(context) { Text = Value });
			row.AddView(new TextView(context) { Text = placeholder, Visibility = string.IsNullOrEmpty(Value) ? ViewStates.Visible : ViewStates.Gone });
			return row;
		}

		/// <summary>Typed text, then the Enter key.</summary>
		public override void SetValue(string value)
		{
			string keys = Numeric ? (NumericDecimal ? "0123456789." : "0123456789") : PhoneNumber ? "0123456789+*#() -" : null;
			if (keys != null && value.Any(c => keys.IndexOf(c) < 0))
				throw new CommandException(Caption + " takes only " + keys);
			Value = value;
			foreach (KeyEventActions action in new[] { KeyEventActions.Down, KeyEventActions.Up })
				KeyPress?.Invoke(new View.KeyEventArgs(false, Keycode.Enter, new KeyEvent(action, Keycode.Enter)));
		}
	}

	/// <summary>An on/off switch; a tap turns it over.</summary>
	public class BooleanElement : Element
	{
		public BooleanElement(string caption, bool value) : base(caption)
		{
			Value = value;
		}

		public bool Value { get; set; }

		public override string Summary()
		{
			return Value ? "on" : "off";
		}

		public override bool Tap(Context context)
		{
			Value = !Value;
			return true;
		}

		public override void SetValue(string value)
		{
			if (value != "on" && value != "off")
				throw new CommandException(Caption + " takes on or off");
			Value = value == "on";
		}
	}

	public class CheckboxElement : BooleanElement
	{
		public CheckboxElement(string caption, bool value) : base(caption, value)
		{
		}
	}

	/// <summary>A date, shown and set as dd/MM/yyyy.</summary>
	public class DateElement : Element
	{
		readonly string format;

		public DateElement(string caption, DateTime date) : this(caption, date, "dd/MM/yyyy")
		{
		}

		protected DateElement(string caption, DateTime date, string format) : base(caption)
		{
			DateValue = date;
			this.format = format;
		}

		public DateTime DateValue { get; set; }

		public override string Summary()
		{
			return DateValue.ToString(format, CultureInfo.InvariantCulture);
		}

		/// <summary>A time alone keeps the element's day.</summary>
		public override void SetValue(string value)
		{
			DateTime parsed;
			if (!DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out parsed))
				throw new CommandException(Caption + " takes " + format);
			DateValue = parsed.Date == DateTime.MinValue ? DateValue.Date + parsed.TimeOfDay : parsed;
		}
	}

	/// <summary>A time of day, shown and set as HH:mm.</summary>
	public class TimeElement : DateElement
	{
		public TimeElement(string caption, DateTime time) : base(caption, time, "HH:mm")
		{
		}
	}

	public class ButtonElement : Element
	{
		public ButtonElement(string caption, Action tapped) : base(caption)
		{
			Click += tapped;
		}

		public event Action Click;

		public override bool Tap(Context context)
		{
			Click?.Invoke();
			return true;
		}
	}
}
