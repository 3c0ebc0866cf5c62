// Stand-in for Android.Graphics: colours, bitmaps that know their size (read from the image header), drawables.
using System;
using System.IO;

namespace Android.Graphics
{
	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
	}

	public class Typeface : Java.Lang.Object
	{
		public static readonly Typeface Default = new Typeface();
		public static readonly Typeface DefaultBold = new Typeface();
	}

	public static class PorterDuff
	{
		public enum Mode
		{
			Multiply = 13,
		}
	}

	public struct Color
	{
		readonly int argb;

		public Color(int argb)
		{
			this.argb = argb;
		}

		public Color(int r, int g, int b) : this(unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b)
		{
		}

		public static readonly Color Transparent = new Color(0);
		public static readonly Color Black = new Color(0, 0, 0);
		public static readonly Color White = new Color(255, 255, 255);
		public static readonly Color Yellow = new Color(255, 255, 0);

		public byte A { get { return (byte)(argb >> 24); } }
		public byte R { get { return (byte)(argb >> 16); } }
		public byte G { get { return (byte)(argb >> 8); } }
		public byte B { get { return (byte)argb; } }

		public int ToArgb()
		{
			return argb;
		}

		/// <summary>"#RRGGBB" or "#AARRGGBB"; anything else is refused, as on Android.</summary>
		public static Color ParseColor(string colorString)
		{
			// Android's parseColor also accepts colour names such as red or navy, but this stub
			// throws ArgumentException for anything other than #RRGGBB or #AARRGGBB.
			if (colorString == null || colorString.Length < 1 || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9))
				throw new ArgumentException("Unknown color");
			uint value = Convert.ToUInt32(colorString.Substring(1), 16);
			if (colorString.Length == 7)
				value |= 0xFF000000;
			return new Color(unchecked((int)value));
		}

		public override string ToString()
		{
			return "#" + argb.ToString("X8");
		}
	}

	public class Bitmap : Java.Lang.Object
	{
		public enum Config
		{
			Argb8888 = 5,
		}

		int[] pixels;

		internal Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height) { pixels = new int[width * height] };
		}

		public void SetPixel(int x, int y, int color)
		{
			pixels[y * Width + x] = color;
		}

		public int GetPixel(int x, int y)
		{
			return pixels == null ? 0 : pixels[y * Width + x];
		}

		public int Width { get; }
		public int Height { get; }
		public bool IsRecycled { get; private set; }

		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			// The source bitmap is ignored here and the result has no pixels, so GetPixel gives 0
			// everywhere; Android copies the source's pixels, scaled to the new size.
			return new Bitmap(dstWidth, dstHeight);
		}

		public void Recycle()
		{
			IsRecycled = true;
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public int InSampleSize { get; set; }
			public bool InPurgeable { get; set; }
			public bool InJustDecodeBounds { get; set; }
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		public static Bitmap DecodeFile(string pathName)
		{
			return DecodeFile(pathName, null);
		}

		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			if (!File.Exists(pathName))
				return null;
			using (var stream = File.OpenRead(pathName))
				return DecodeStream(stream, null, opts);
		}

		public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
		{
			var header = new byte[64 * 1024];
			int length = 0, read;
			while (length < header.Length && (read = stream.Read(header, length, header.Length - length)) > 0)
				length += read;
			int width, height;
			if (!ReadSize(header, length, out width, out height))
				return null;
			// The size is divided by InSampleSize exactly as given, so a sample of 3 turns a
			// 300-pixel width into 100; Android rounds the sample down to a power of two and would
			// give 150.
			int sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
			width = Math.Max(1, width / sample);
			height = Math.Max(1, height / sample);
			// With InJustDecodeBounds set, Android reports the unscaled image size, but this stub
			// reports the size already divided by the sample.
			if (opts != null)
			{
				opts.OutWidth = width;
				opts.OutHeight = height;
				if (opts.InJustDecodeBounds)
					return null;
			}
			return new Bitmap(width, height);
		}

		/// <summary>The image's size from its PNG, GIF or JPEG header.</summary>
		static bool ReadSize(byte[] b, int length, out int width, out int height)
		{
			width = height = 0;
			if (length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return true;
			}
			if (length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
			{
				width = b[6] | (b[7] << 8);
				height = b[8] | (b[9] << 8);
				return true;
			}
			if (length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < length && b[i] == 0xFF)
				{
					int marker = b[i + 1];
					int size = (b[i + 2] << 8) | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (b[i + 5] << 8) | b[i + 6];
						width = (b[i + 7] << 8) | b[i + 8];
						return true;
					}
					i += 2 + size;
				}
			}
			return false;
		}
	}

	public class Rect : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The drawable resource it was made from, if any.</summary>
		internal int ResourceId;
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; private set; }
	}

	public class GradientDrawable : Drawable
	{
		public int Color { get; private set; }

		public void SetColor(int argb)
		{
			Color = argb;
		}
	}

	public class AnimationDrawable : Drawable
	{
		public bool IsRunning { get; private set; }

		public void Start()
		{
			IsRunning = true;
		}

		public void Stop()
		{
			IsRunning = false;
		}
	}
}
