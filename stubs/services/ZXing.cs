// Stand-in for the Android side of ZXing (ZXing.Mobile): the resource ids the app hands it, and the BarcodeWriter
// that draws ZXing.Net's encoded matrix into an Android bitmap.
using Android.Graphics;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
	public class Resource
	{
		public class Id
		{
			public static int contentFrame;
		}

		public class Layout
		{
			public static int zxingscanneractivitylayout;
			public static int zxingscannerfragmentlayout;
		}
	}
}

namespace ZXing
{
	public class BarcodeWriter : BarcodeWriter<Bitmap>
	{
		class BitmapRenderer : IBarcodeRenderer<Bitmap>
		{
			public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
			{
				return Render(matrix, format, content, null);
			}

			public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
			{
				Bitmap bitmap = Bitmap.CreateBitmap(matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
				for (int y = 0; y < matrix.Height; y++)
					for (int x = 0; x < matrix.Width; x++)
						bitmap.SetPixel(x, y, (matrix[x, y] ? Color.Black : Color.White).ToArgb());
				return bitmap;
			}
		}

		public BarcodeWriter()
		{
			Renderer = new BitmapRenderer();
		}
	}
}
