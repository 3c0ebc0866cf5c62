using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MonoDroid.Dialog;

namespace belreria
{
	/// <summary>A list item that a tap turns on or off (bOn, shown as "on") before its action runs; nIdx is its number in its list, Group the name of its group.</summary>
	public class RadioElement3 : ButtonElement
	{
		public RadioElement3(string caption, int idx, Action tapped) : base(caption, tapped)
		{
			nIdx = idx;
		}

		public int nIdx { get; set; }
		public bool bOn { get; set; }
		public string Group { get; set; }

		public override string Summary()
		{
			return bOn ? "on" : null;
		}

		public override bool Tap(Context context)
		{
			bOn = !bOn;
			return base.Tap(context);
		}
	}

	/// <summary>A brochure's title; its Value (the contact's body) stays behind the row for the action that a tap runs.</summary>
	public class BrochureElement : ButtonElement
	{
		public BrochureElement(string caption, string value, Action tapped) : base(caption, tapped)
		{
			Value = value;
		}

		public string Value { get; set; }
	}

	/// <summary>An industry with its job counts; a tap runs its action.</summary>
	public class SelectionElement : ButtonElement
	{
		readonly string value;

		public SelectionElement(string caption, string value, Action tapped, int industryId) : base(caption, tapped)
		{
			this.value = value;
			IndustryID = industryId;
		}

		public int IndustryID { get; set; }

		public override string Summary()
		{
			return value;
		}
	}

	/// <summary>An industry shown as a picture; a tap runs Click.</summary>
	public class ImageElement : Element
	{
		readonly Bitmap image;

		public ImageElement(Bitmap image) : base(null)
		{
			this.image = image;
		}

		public int IndustryID { get; set; }
		public Action Click { get; set; }

		public override View GetView(Context context)
		{
			var view = new ImageView(context);
			view.SetImageBitmap(image);
			return view;
		}

		public override bool Tap(Context context)
		{
			Click?.Invoke();
			return true;
		}
	}
}
