// The device's resources: the app's values (Resources/values/*.xml, with --set overrides), the names behind
// the ids of the app's Resource class, and views inflated from Resources/layout/*.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Device
{
	static class Layouts
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		/// <summary>Resource id to (kind, name), kinds as in the Resource class: Layout, Id, String, Boolean...</summary>
		static readonly Dictionary<int, KeyValuePair<string, string>> names = new Dictionary<int, KeyValuePair<string, string>>();
		static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
		{
			{ "bool", "Boolean" }, { "integer", "Integer" }, { "string", "String" }, { "color", "Color" },
		};

		public static void Load(IEnumerable<string> sets)
		{
			values.Clear();
			names.Clear();
			Phone.ResourceClass = Phone.App.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
			if (Phone.ResourceClass != null)
				foreach (Type kind in Phone.ResourceClass.GetNestedTypes())
					foreach (FieldInfo field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
						names[(int)field.GetValue(null)] = new KeyValuePair<string, string>(kind.Name, field.Name);
			string dir = Path.Combine(Phone.AppDir, "Resources", "values");
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*.xml"))
					foreach (XElement e in XDocument.Load(file).Root.Elements())
					{
						string kind;
						if (!kinds.TryGetValue(e.Name.LocalName, out kind))
							continue;
						values[kind + "/" + (string)e.Attribute("name")] = Unescape(e.Value);
					}
			foreach (string set in sets)
			{
				int slash = set.IndexOf('/'), eq = set.IndexOf('=');
				if (slash < 0 || eq < slash)
					throw new ArgumentException("--set takes type/name=value: " + set);
				string kind;
				string type = set.Substring(0, slash);
				values[(kinds.TryGetValue(type, out kind) ? kind : type) + "/" + set.Substring(slash + 1, eq - slash - 1)] = set.Substring(eq + 1);
			}
		}

		static string Unescape(string text)
		{
			// Only surrounding quotes and the \', \" and \n escapes are handled, while Android
			// also resolves escapes such as \t and \\.
			return text.Trim().Trim('"').Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
		}

		public static string Name(int id, string kind)
		{
			KeyValuePair<string, string> name;
			return names.TryGetValue(id, out name) && name.Key == kind ? name.Value : null;
		}

		public static int Id(string kind, string name)
		{
			FieldInfo field = Phone.ResourceClass?.GetNestedType(kind)?.GetField(name);
			if (field == null)
				throw new CommandException("no " + kind + " resource named " + name);
			return (int)field.GetValue(null);
		}

		public static string Value(int id)
		{
			KeyValuePair<string, string> name;
			string value;
			if (names.TryGetValue(id, out name) && values.TryGetValue(name.Key + "/" + name.Value, out value))
				return value;
			// A plain Exception is thrown where Android throws Resources.NotFoundException.
			throw new Exception("Resource not found: 0x" + id.ToString("x") + (name.Value != null ? " " + name.Key + "/" + name.Value : ""));
		}

		public static View Inflate(Context context, int layoutId)
		{
			string name = Name(layoutId, "Layout");
			if (name == null)
				throw new Exception("Resource not found: layout 0x" + layoutId.ToString("x"));
			return Inflate(context, name);
		}

		static View Inflate(Context context, string name)
		{
			string dir = Path.Combine(Phone.AppDir, "Resources", "layout");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
			if (file == null)
				throw new Exception("Layout file not found: " + name);
			return Create(context, XDocument.Load(file).Root);
		}

		static View Create(Context context, XElement e)
		{
			string tag = e.Name.LocalName;
			if (tag == "include")
				return Inflate(context, ((string)e.Attribute("layout")).Substring(8));
			Type type = tag.Contains('.')
				? Phone.App.GetType(tag) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(tag)).FirstOrDefault(t => t != null)
				: new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => typeof(View).Assembly.GetType(ns + tag)).FirstOrDefault(t => t != null);
			// An unknown tag falls back to a plain View or ViewGroup, whereas Android's inflater
			// throws an InflateException.
			if (type == null)
				type = tag.Contains('.') || !e.HasElements ? typeof(View) : typeof(ViewGroup);
			var view = (View)Activator.CreateInstance(type, context);
			string id = (string)e.Attribute(android + "id");
			if (id != null)
			{
				view.IdName = id.Substring(id.IndexOf('/') + 1);
				FieldInfo field = Phone.ResourceClass?.GetNestedType("Id")?.GetField(view.IdName);
				if (field != null)
					view.Id = (int)field.GetValue(null);
			}
			var text = view as TextView;
			string value = (string)e.Attribute(android + "text");
			if (text != null && value != null)
				text.Text = Reference(value);
			switch ((string)e.Attribute(android + "visibility"))
			{
			case "gone":
				view.Visibility = ViewStates.Gone;
				break;
			case "invisible":
				view.Visibility = ViewStates.Invisible;
				break;
			}
			if ((string)e.Attribute(android + "enabled") == "false")
				view.Enabled = false;
			// A missing width or height counts as wrap_content here, while Android rejects a
			// layout without them.
			view.LayoutParameters = new ViewGroup.LayoutParams(Size((string)e.Attribute(android + "layout_width")), Size((string)e.Attribute(android + "layout_height")));
			string background = (string)e.Attribute(android + "background");
			if (background != null)
				view.Background = Drawable(background);
			string src = (string)e.Attribute(android + "src");
			if (src != null && view is ImageView)
				((ImageView)view).Drawable = Drawable(src);
			var group = view as ViewGroup;
			foreach (XElement child in e.Elements())
			{
				if (group == null)
					throw new Exception(tag + " cannot hold child views");
				group.AddView(Create(context, child));
			}
			return view;
		}

		static string Reference(string value)
		{
			if (value.StartsWith("@string/"))
			{
				string text;
				if (values.TryGetValue("String/" + value.Substring(8), out text))
					return text;
				throw new Exception("Resource not found: " + value);
			}
			return value;
		}

		static int Size(string size)
		{
			if (size == null || size == "wrap_content")
				return ViewGroup.LayoutParams.WrapContent;
			if (size == "match_parent" || size == "fill_parent")
				return ViewGroup.LayoutParams.MatchParent;
			float number;
			string digits = new string(size.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
			// Every unit but px is scaled by a fixed factor of 2, so 10dp and 10sp both give 20
			// and 10px gives 10; Android derives dp and sp from the display's density.
			return float.TryParse(digits, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? (int)(number * (size.EndsWith("px") ? 1 : 2)) : 0;
		}

		/// <summary>A drawable named in a layout: a colour, a shape or animation (xml), or an image file.</summary>
		static Drawable Drawable(string value)
		{
			if (value.StartsWith("#"))
				return new ColorDrawable(Color.ParseColor(value));
			if (value.StartsWith("@color/"))
				return new ColorDrawable(Color.ParseColor(values["Color/" + value.Substring(7)]));
			if (!value.StartsWith("@drawable/"))
				return null;
			string name = value.Substring(10);
			string dir = Path.Combine(Phone.AppDir, "Resources", "drawable");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			Drawable drawable;
			if (file == null)
				drawable = new Drawable();
			else if (file.EndsWith(".xml"))
				drawable = XDocument.Load(file).Root.Name.LocalName == "animation-list" ? (Drawable)new AnimationDrawable() : new GradientDrawable();
			else
				drawable = new BitmapDrawable(BitmapFactory.DecodeFile(file));
			FieldInfo field = Phone.ResourceClass?.GetNestedType("Drawable")?.GetField(name);
			if (field != null)
				drawable.ResourceId = (int)field.GetValue(null);
			return drawable;
		}
	}

	public static partial class Phone
	{
		internal static string Value(int id)
		{
			return Layouts.Value(id);
		}
	}
}
