/*
 * Static helpers for an Android app that post XML to a server, render a QR code, style buttons and
 * text, load and scale asset images into a shared cache, and keep a local CoolStorage database in
 * sync. Most state lives in the static Vacancies class. That includes the agency number, the URLs,
 * the storage path, the shared BitmapFactory options, the images cache array and the badge views.
 * download fetches and unpacks a zipped database, points CoolStorage at it and then calls
 * updatedata. updatedata pulls the text records changed since the last stored update time and
 * applies them in one transaction. Both methods do their work on the thread pool and send dialog
 * and badge changes back through RunOnUiThread, so the Context they receive must be an Activity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Threading;
using System.Xml;

using Vici.CoolStorage;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZXing;

namespace belreria {
public static class helper
{
  private static Dictionary<string, int> fr;

  /// <summary>
  /// Sends xDoc's XML when xDoc is non-null, otherwise strData, as the UTF-8 body of a text/xml
  /// upload to URL, and parses the reply into a new XmlDocument. Network failures from UploadData
  /// and an XmlException from LoadXml on a non-XML reply reach the caller unhandled.
  /// </summary>
  public static XmlDocument SubmitDocument(XmlDocument xDoc, string strData, string URL)
  {
    byte[] byteArray = null;
    if (xDoc != null) {
      byteArray = Encoding.UTF8.GetBytes(xDoc.OuterXml);
    } else {
      byteArray = Encoding.UTF8.GetBytes(strData);
    }
    var wc = new System.Net.WebClient();
    wc.Headers.Add("Content-Type", "text/xml");
    // UploadData without a method argument sends a POST and blocks until the whole response has
    // arrived.
    var responseArray = wc.UploadData(URL, byteArray);
    String sResult = Encoding.UTF8.GetString(responseArray);
    XmlDocument xDocResult = new XmlDocument();
    // Trimming removes leading whitespace, which LoadXml rejects when it comes before an XML
    // declaration.
    xDocResult.LoadXml(sResult.Trim());
    return xDocResult;
  } //SubmitDocument

  /// <summary>
  /// Encodes the app string followed by the agency number as QR code text. For example, "abc" and
  /// 12 give "abc12". The result is a 248 by 248 pixel bitmap with no margin.
  /// </summary>
  public static Bitmap GetBar()
  {
    string strContent = Vacancies.strApp + Vacancies.nAgency.ToString();
    var writer = new BarcodeWriter
    {
      Format = BarcodeFormat.QR_CODE,
      Options = new ZXing.Common.EncodingOptions
      {
        Height = 248,
        Width = 248,
        Margin = 0
      }
    };
    return writer.Write(strContent);
  }

  /// <summary>
  /// The button's background must be a GradientDrawable, or the cast throws InvalidCastException.
  /// Its fill becomes Vacancies.ButtonColor and its text color becomes Vacancies.MenuColor.
  /// </summary>
  public static void ButtonColor(Button b)
  {
    GradientDrawable shape = (GradientDrawable)b.Background;
    shape.SetColor(Vacancies.ButtonColor.ToArgb());
    b.SetTextColor(Vacancies.MenuColor);
  }

  /// <summary>
  /// Validity depends only on whether the MailAddress constructor accepts the string. Any exception
  /// it throws, including for null or empty input, yields false, and the parsed object is
  /// discarded.
  /// </summary>
  public static bool IsValidEmail(string email)
  {
    try {
      var addr = new System.Net.Mail.MailAddress(email);
      return true;
    } catch {
      return false;
    }
  }


  /// <summary>
  /// Decodes an asset image and shrinks it to the screen width, keeping its aspect ratio. Returns
  /// null when the asset cannot be opened or decoded, or when scaling fails twice.
  /// </summary>
  public static Bitmap LayoutImage(Activity act, string strFile)
  {
    DisplayMetrics metrics = act.Resources.DisplayMetrics;
    Bitmap bitmap = null;
    try {
      // The options object is shared through Vacancies with the LayoutView methods. It is created
      // once, and its sample size is reset to 1 (full resolution) before each decode.
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      Vacancies.options.InPurgeable = true;
      var assetStream = act.Assets.Open(strFile);
      bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
      assetStream.Close();
    } catch (Exception) {
      return null;
    }
    if (bitmap == null) {
      return null;
    }
    // Example: a 720-pixel-wide screen and a 1080 by 1620 image give 0.667, so the result is 720
    // by 1080. A 480-pixel-wide image gives 1.5 and is returned unchanged, because images are only
    // shrunk, never enlarged.
    double dblScale = metrics.WidthPixels / (double)bitmap.Width;
    if (dblScale > 1) {
      return bitmap;
    }
    Bitmap bitmap2 = null;
    try {
      bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale), true);
    } catch (Exception) {
      // A failed scale is retried once after a forced garbage collection, which can free memory
      // held by unreferenced bitmaps. A second failure leaves the result null.
      GC.Collect();
      try {
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale), true);
      } catch (Exception) {
        bitmap2 = null;
      }
    }
    // The decoded original is recycled on every path that reaches here, so callers get only the
    // scaled copy or null.
    bitmap.Recycle();
    return bitmap2;
  }

  /// <summary>
  /// Sets the text, black color and size of the TextView with ViewId. The size is 28sp on a phone
  /// whose screen is under 600 pixels wide. It is 32sp on wider phones and on devices that
  /// Vacancies.IsPhone does not report as phones.
  /// </summary>
  public static void LayoutTextButton(Activity act, int ViewId, string strText)
  {
    TextView textView = act.FindViewById<TextView>(ViewId);
    if (Vacancies.IsPhone(act)) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      if (metrics.WidthPixels < 600) {
        textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);
      } else {
        textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);
      }
    } else {
      textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);
    }
    textView.SetTextColor(Android.Graphics.Color.Black);
    textView.Text = strText;
  }

  /// <summary>
  /// Fills the ImageView from the cached bitmap in Vacancies.images[i], building it on first use.
  /// Later calls with the same i reuse that bitmap whatever strFile they pass. The width is scaled
  /// to the screen width, and the height by the same factor reduced to 88% when the device has no
  /// permanent menu key.
  /// </summary>
  public static void LayoutView(Activity act, int ViewId, string strFile, int i)
  {
    ImageView imageView = act.FindViewById<ImageView>(ViewId);
    // i must be a valid index into the images array. A cached null, such as one stored after a
    // failed scale, makes the next call decode the asset again.
    if (Vacancies.images[i] == null) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      System.IO.Stream assetStream = null;
      Bitmap bitmap = null;
      try {
        assetStream = act.Assets.Open(strFile);
        bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
        assetStream.Close();
      } catch {
        // If opening or reading the asset throws, the method returns without setting the
        // ImageView.
        return;
      }
      double dblScale = metrics.WidthPixels / (double)bitmap.Width;
      double dblScale2 = dblScale;

      // Example: a 720-pixel screen and a 360 by 640 image give a factor of 2.0. Without a menu
      // key the height factor becomes 1.76, giving 720 by 1126 instead of 720 by 1280.
      if (!HasMenuButton(act)) {
        dblScale2 *= 0.88;
      }
      Bitmap bitmap2 = null;
      try {
        // Width and height use different factors here, so the aspect ratio changes whenever the
        // 88% reduction applies.
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale2), true);
      } catch (Exception) {
  			GC.Collect();
        try {
          bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale2), true);
        } catch (Exception) {
          bitmap2 = null;
        }
      }
      bitmap.Recycle();
      // Later calls find either the scaled bitmap or, when both attempts failed, null in the
      // cache.
      Vacancies.images[i] = bitmap2;
    }
    imageView.SetImageBitmap(Vacancies.images[i]);
  }

  /// <summary>
  /// Reports whether the device has a hardware menu key. From Ice Cream Sandwich on,
  /// ViewConfiguration answers. On older versions every release except Honeycomb is treated as
  /// having one.
  /// </summary>
  public static bool HasMenuButton(Activity act) {
    if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich) {
        return ViewConfiguration.Get(act.BaseContext).HasPermanentMenuKey;
    } else {
        return Build.VERSION.SdkInt != Android.OS.BuildVersionCodes.Honeycomb; // onscreen buttons are on all versions of android on 3.0
    }
  }

  /// <summary>
  /// Follows the same flow as LayoutView, including the 88% height reduction without a menu key.
  /// The difference is that errors from opening or decoding the asset are not caught and reach the
  /// caller.
  /// </summary>
  public static void LayoutView4(Activity act, int ViewId, string strFile, int i)
  {
    ImageView imageView = act.FindViewById<ImageView>(ViewId);
    if (Vacancies.images[i] == null) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      float density  = metrics.Density;
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      var assetStream = act.Assets.Open(strFile);
      Bitmap bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
      double dblScale = metrics.WidthPixels / (double)bitmap.Width;
      assetStream.Close();
      double dblScale2 = dblScale;
      if (!HasMenuButton(act)) {
        dblScale2 *= 0.88;
      }
      Bitmap bitmap2 = null;
      try {
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale2), true);
      } catch (Exception) {
  			GC.Collect();
        try {
          bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale), (int)(bitmap.Height * dblScale2), true);
        } catch (Exception) {
          bitmap2 = null;
        }
      }
      // The original is recycled whether or not scaling succeeded. A null result is stored and
      // triggers a rebuild on the next call.
      bitmap.Recycle();
      Vacancies.images[i] = bitmap2;
    }
    imageView.SetImageBitmap(Vacancies.images[i]);
  }

  /// <summary>
  /// Builds and caches a bitmap half the screen width, keeping the image's aspect ratio and
  /// ignoring the menu key. Asset errors are not caught. Example: a 720-pixel screen and a 1440 by
  /// 400 image give 0.5, halved to 0.25, so the result is 360 by 100.
  /// </summary>
  public static void LayoutView2(Activity act, int ViewId, string strFile, int i)
  {
    ImageView imageView = act.FindViewById<ImageView>(ViewId);
    if (Vacancies.images[i] == null) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      var assetStream = act.Assets.Open(strFile);
      Bitmap bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
      double dblScale = metrics.WidthPixels / (double)bitmap.Width;
      assetStream.Close();
      // dblScale2 equals dblScale, so both axes use the same factor.
      double dblScale2 = dblScale;
      Bitmap bitmap2 = null;
      try {
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * 0.5), (int)(bitmap.Height * dblScale2 * 0.5), true);
      } catch (Exception) {
  			GC.Collect();
        try {
          bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * 0.5), (int)(bitmap.Height * dblScale2 * 0.5), true);
        } catch (Exception) {
          bitmap2 = null;
        }
      }
      bitmap.Recycle();
      Vacancies.images[i] = bitmap2;
    }
    imageView.SetImageBitmap(Vacancies.images[i]);
  }


  /// <summary>
  /// Caches a bitmap whose width is fmod times the screen width, 60% by default. Both axes scale by
  /// one factor, so the aspect ratio is kept. Example: a 1080-pixel screen and a 540 by 200 image
  /// give 2.0 times 0.6, so the result is 648 by 240.
  /// </summary>
  public static void LayoutView6(Activity act, int ViewId, string strFile, int i, float fmod = 0.6f)
  {
    ImageView imageView = act.FindViewById<ImageView>(ViewId);
    if (Vacancies.images[i] == null) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      var assetStream = act.Assets.Open(strFile);
      Bitmap bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
      double dblScale = metrics.WidthPixels / (double)bitmap.Width;
      assetStream.Close();
      // The factor is cut to 88% only for agency numbers 3045 and 3048 on a device without a menu
      // key. Here the cut applies to both width and height, so the example above becomes 570 by
      // 211.
      if (Vacancies.nAgency == 3045 || Vacancies.nAgency == 3048) {
        if (!HasMenuButton(act)) {
          dblScale *= 0.88;
        }
      }
      double dblScale2 = dblScale;
      Bitmap bitmap2 = null;
      try {
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * fmod), (int)(bitmap.Height * dblScale2 * fmod), true);
      } catch (Exception) {
  			GC.Collect();
        try {
          bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * fmod), (int)(bitmap.Height * dblScale2 * fmod), true);
        } catch (Exception) {
          bitmap2 = null;
        }
      }
      bitmap.Recycle();
      Vacancies.images[i] = bitmap2;
    }
    imageView.SetImageBitmap(Vacancies.images[i]);
  }


  /// <summary>
  /// Same as LayoutView6 but with a default fmod of 0.35. Example: a 1080-pixel screen and a 540 by
  /// 200 image give a factor of 0.7 and a result of 378 by 140.
  /// </summary>
  public static void LayoutView3(Activity act, int ViewId, string strFile, int i, float fmod = 0.35f)
  {
    ImageView imageView = act.FindViewById<ImageView>(ViewId);
    if (Vacancies.images[i] == null) {
      DisplayMetrics metrics = act.Resources.DisplayMetrics;
      if (Vacancies.options == null) {
        Vacancies.options = new BitmapFactory.Options();
      }
      Vacancies.options.InSampleSize = 1;
      var assetStream = act.Assets.Open(strFile);
      Bitmap bitmap = BitmapFactory.DecodeStream(assetStream, null, Vacancies.options);
      double dblScale = metrics.WidthPixels / (double)bitmap.Width;
      assetStream.Close();
      if (Vacancies.nAgency == 3045 || Vacancies.nAgency == 3048) {
        if (!HasMenuButton(act)) {
          dblScale *= 0.88;
        }
      }
      double dblScale2 = dblScale;
      Bitmap bitmap2 = null;
      try {
        bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * fmod), (int)(bitmap.Height * dblScale2 * fmod), true);
      } catch (Exception) {
  			GC.Collect();
        try {
          bitmap2 = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * dblScale * fmod), (int)(bitmap.Height * dblScale2 * fmod), true);
        } catch (Exception) {
          bitmap2 = null;
        }
      }
      // The full-size decode is released right away; only the scaled copy, or null, goes into the
      // cache.
      bitmap.Recycle();
      Vacancies.images[i] = bitmap2;
    }
    imageView.SetImageBitmap(Vacancies.images[i]);
  }


  /// <summary>
  /// Shows a progress dialog, then on a thread-pool thread downloads "&lt;agency&gt;.zip" from
  /// Vacancies.strProdUrl into Vacancies.strPath. It unpacks the archive and copies the extracted
  /// "xpol.db3" over path. ct must be an Activity, because it is cast to one to reach the UI
  /// thread.
  /// </summary>
  public static void download(Context ct, string path)
  {
    bool bFail = false;
    ProgressDialog progress = ProgressDialog.Show(ct, "Setting Up", "Please Wait...", true);
    ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object _)
    {
      string sFile = Vacancies.nAgency.ToString() + ".zip";
      // For agency 42 the URL is strProdUrl followed by "42.zip". System.Uri needs the combined
      // string to be an absolute URI, and this line runs before the try block.
      Uri link = new Uri(Vacancies.strProdUrl + sFile);
      System.Net.WebClient client = new System.Net.WebClient();
      try {
        client.DownloadFile(link, System.IO.Path.Combine(Vacancies.strPath, sFile));
        Console.WriteLine("Downloaded");
        // UncompressZip writes each entry under the personal folder with "x" prefixed to its name.
        // The copy below expects the resulting "xpol.db3" in strPath.
        UncompressZip(System.IO.Path.Combine(Vacancies.strPath, sFile));
        Console.WriteLine("Uncompressed");
        // Overwrite is true, so an existing file at path is replaced rather than raising an
        // IOException.
        System.IO.File.Copy(System.IO.Path.Combine(Vacancies.strPath, "xpol.db3"), path, true);
        Console.WriteLine("Copied");
        System.IO.File.Delete(System.IO.Path.Combine(Vacancies.strPath, "xpol.db3"));
        Console.WriteLine("Deleted1");
        System.IO.File.Delete(System.IO.Path.Combine(Vacancies.strPath, sFile));
        Console.Write("Done");
      } catch (Exception) {
        // A failure while downloading, unpacking, copying or deleting lands here. The dialog is
        // hidden and the failure branch below runs.
        bFail = true;
        ((Activity)ct).RunOnUiThread(() => {
          progress.Hide();
        });
      }
      if (bFail == false) {
        // CoolStorage is pointed at the copied database before the Agency row is read, so the
        // Twitter value and attribute count come from the new file.
        CSConfig.SetDB(path);
        datamap.Agency agency;
        agency = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
        Vacancies.Twitter = agency.Twitter;
        Vacancies.ats = agency.Attributes.CountFast;
        ((Activity)ct).RunOnUiThread(() => {
          progress.Hide();
          // updatedata opens its own dialog and background work, so the new database is updated
          // right after setup. Agency 3086 also opens the Social activity.
          updatedata(ct);
          if (Vacancies.bSwitch) {
            Vacancies.SelectVert();
          }
          if (Vacancies.nAgency == 3086) {
            Intent intent = new Intent(ct, typeof(Social));
            ct.StartActivity(intent);
          }
        });
      } else {
        // On failure the downloaded zip is removed if present, and the app process is killed
        // instead of continuing.
        if (File.Exists(System.IO.Path.Combine(Vacancies.strPath, sFile))) {
          File.Delete(System.IO.Path.Combine(Vacancies.strPath, sFile));
        }
        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
      }
    } ));
  } //download

  /// <summary>
  /// Pulls changes made since the time stored in Updates row 1 and applies them to the local
  /// database on a thread-pool thread. It then refreshes the badge counts on the UI thread. The
  /// response holds records separated by '^'. Each record is split on '~' into a tag in field 0
  /// followed by tag-specific fields.
  /// </summary>
  public static void updatedata(Context ct)
  {
    ProgressDialog progress = ProgressDialog.Show(ct, "Updating               ", "Please Wait...", true);
    ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object _)
    {
      datamap.Agency agency;
      agency = CSObject<datamap.Agency, int>.ReadSafe(Vacancies.nAgency);
      datamap.Updates up = CSObject<datamap.Updates, int>.ReadSafe(1);

      // The stored update time is sent as year-month-day, a literal 'T', the time with
      // milliseconds, and a literal 'Z'.
      string str = Vacancies.GetWeb(Vacancies.strProduction + Vacancies.nAgency.ToString() + "&Date=" + up.Updated.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"), null, true);
      ((Activity)ct).RunOnUiThread(() => {
        progress.SetTitle("Deleting Expired Jobs");
      });

      // A null or empty response skips all database work, but the final UI refresh below still
      // runs.
      if (!String.IsNullOrEmpty(str)) {
        try {
          // All deletions and upserts share one transaction. Commit is reached only if every
          // record is processed without an exception. Otherwise the message is logged and nothing
          // from this response is committed.
          using (var tx = new CSTransaction(System.Data.IsolationLevel.ReadCommitted)) {
            // Jobs whose expiry date is before today are removed before any record is applied. A
            // "J" record later in the same response still saves its job afterwards.
            CSDatabase.ExecuteNonQuery("DELETE FROM JOB WHERE EXPIRES IS NOT NULL AND EXPIRES < DATE('now');");
            string[] Lines = str.Split(new char[] { '^' });
            string[] steArr = null;
            datamap.Job job = null;
            for (int i = 0; i < Lines.Length; i++) {
              steArr = Lines[i].Split(new char[] { '~' });
              // Progress is reported at indexes 0, 50, 100 and so on. For example, 120 records
              // show "Processing 0 of 120", "50 of 120" and "100 of 120". n is copied so each
              // queued lambda shows its own index, not the loop's later value.
              if ((i % 50) == 0) {
                int n = i;
                ((Activity)ct).RunOnUiThread(() => {
                  progress.SetTitle("Processing " + n.ToString() + " of " + Lines.Length.ToString());
                });
              }
              // An empty segment, such as one after a trailing '^', gives the tag "" and only gets
              // logged by the default branch. A record with fewer fields than its tag reads throws
              // IndexOutOfRangeException, which stops the whole transaction.
              string sId = steArr[0];
              switch (sId) {
              default:
                System.Console.WriteLine("Unknown " + steArr[0]);
                break;
              case "U":
                // The "U" record writes the server's update time, in UTC, and a version number
                // back into row 1. The next call then asks only for later changes.
                up.Updated = DateTime.Parse(steArr[1]).ToUniversalTime();
                up.Version = Convert.ToInt32(steArr[3]);
                up.Save();
                break;
              case "J":
                {
                  // The tags without a "d" prefix share an upsert pattern: read by id, create the
                  // row with that id if absent, overwrite its fields, then Save.
                  int nId = Convert.ToInt32(steArr[1]);
                  job = CSObject<datamap.Job, int>.ReadSafe(nId);
                  if (job == null) {
                    job = new datamap.Job();
                    job.JobID = nId;
                  }
                  job.Date = DateTime.Parse(steArr[2]);
                  job.Title = steArr[3];
                  job.Body = steArr[4];
                  job.MinSalary = Convert.ToDecimal(steArr[5]);
                  job.MaxSalary = Convert.ToDecimal(steArr[6]);
                  job.SalaryType = Convert.ToInt32(steArr[7]);
                  job.JobType = Convert.ToInt32(steArr[8]);
                  job.Reference = steArr[9];            
                  job.CurrCode = steArr[10];
                  job.Country = steArr[11];
                  job.Deleted = false;
                  job.Location = steArr[13];
                  job.Headline = steArr[14];
                  // Every saved job is marked visible and not deleted, with Viewed set to 1,
                  // whatever its previous state.
                  job.Viewed = 1;
                  job.Visible = true;
                  job.Longitude = Convert.ToDecimal(steArr[17]);
                  job.Latitude = Convert.ToDecimal(steArr[18]);
                  job.LocalMin = Convert.ToDecimal(steArr[19]);
                  job.LocalMax = Convert.ToDecimal(steArr[20]); 
                  // If the expiry field cannot be parsed, a fixed literal date is used instead of
                  // failing the record.
                  try {
                    job.Expires = DateTime.Parse(steArr[21]);
                  } catch (Exception)
                  {
                    job.Expires = DateTime.Parse("2015-12-01");
                  }
                  job.Save();
                  break;
                }
              case "dJ":
                {
                  // Tags starting with "d" delete one row by id and ignore ids that are not
                  // stored.
                  int nId = Convert.ToInt32(steArr[1]);
                  job = CSObject<datamap.Job, int>.ReadSafe(nId);
                  if (job != null) {
                    job.Delete();
                  }
                  break;
                }
              case "CJ":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.CatJobs catjob = CSObject<datamap.CatJobs, int>.ReadSafe(nId);
                  if (catjob == null) {
                    catjob = new datamap.CatJobs();
                    catjob.ID = Convert.ToInt32(steArr[1]);
                  }
                  catjob.CatID = Convert.ToInt32(steArr[2]);
                  catjob.JobID = Convert.ToInt32(steArr[3]);
                  catjob.Save();
                  break;
                }
              case "dCJ":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.CatJobs catjob = CSObject<datamap.CatJobs, int>.ReadSafe(nId);
                  if (catjob != null) {
                    catjob.Delete();
                  }
                  break;
                }
              case "dCJI":
                {
                  // "dCJI" deletes every CatJobs row whose CatID equals field 1. The id is
                  // converted to int before it is appended to the filter text.
                  CSList<datamap.CatJobs> list2 = CSObject<datamap.CatJobs>.All().Where("CatID=" + Convert.ToInt32(steArr[1]));
                  if (list2 != null) {
                    for (int k = 0; k < list2.Count; k++) {
                      list2[k].Delete();
                    }
                  }
                  break;
                }
              case "AJ":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.AttribJob attribjob = CSObject<datamap.AttribJob, int>.ReadSafe(nId);
                  if (attribjob == null) {
                    attribjob = new datamap.AttribJob();
                    attribjob.ID = Convert.ToInt32(steArr[1]);
                  }
                  attribjob.AttributeItemID = Convert.ToInt32(steArr[2]);
                  attribjob.JobID = Convert.ToInt32(steArr[3]);
                  attribjob.Save();
                  break;
                }
              case "dJC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.JobCat jobcat = CSObject<datamap.JobCat, int>.ReadSafe(nId);
                  if (jobcat != null) {
                    jobcat.Delete();
                  }
                  break;
                }
              case "JC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.JobCat jobcat = CSObject<datamap.JobCat, int>.ReadSafe(nId);
                  if (jobcat == null) {
                    jobcat = new datamap.JobCat();
                    // New categories start visible. Existing ones keep their Visible value, but
                    // their Jobs and NewOnes counts are reset to 0 on every update.
                    jobcat.CatID = nId;
                    jobcat.Visible = true;
                  }
                  jobcat.AgencyID = Vacancies.nAgency;
                  jobcat.Title = steArr[3];
                  jobcat.Deleted = false;
                  jobcat.Date = DateTime.Parse(steArr[5]);
                  jobcat.IndustryID = Convert.ToInt32(steArr[6]);
                  jobcat.Jobs = 0;
                  jobcat.NewOnes = 0;
                  jobcat.Save();
                  break;
                }
              case "dAJ":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.AttribJob attribjob = CSObject<datamap.AttribJob, int>.ReadSafe(nId);
                  if (attribjob != null) {
                    attribjob.Delete();
                  }
                  break;
                }
              case "dAJI":
                {
                  // "dAJI" deletes every AttribJob row linked to the attribute item given in field
                  // 1.
                  CSList<datamap.AttribJob> list = CSObject<datamap.AttribJob>.All().Where("AttributeItemID=" + Convert.ToInt32(steArr[1]));
                  if (list != null) {
                    for (int k = 0; k < list.Count; k++) {
                      list[k].Delete();
                    }
                  }
                  break;
                }
              case "A":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.Attribute attrib = CSObject<datamap.Attribute, int>.ReadSafe(nId);
                  if (attrib == null) {
                    attrib = new datamap.Attribute();
                    attrib.AttributeID = nId;
                  }
                  attrib.AgencyID = Vacancies.nAgency;
                  attrib.Title = steArr[3];
                  attrib.CatID = 0;
                  attrib.Save();
                  break;
                }
              case "dA":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.Attribute attrib = CSObject<datamap.Attribute, int>.ReadSafe(nId);
                  if (attrib != null) {
                    attrib.Delete();
                  }
                  break;
                }
              case "dAI":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.AttributeItem attrib = CSObject<datamap.AttributeItem, int>.ReadSafe(nId);
                  if (attrib != null) {
                    attrib.Delete();
                  }
                  break;
                }
              case "AI":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.AttributeItem attribi = CSObject<datamap.AttributeItem, int>.ReadSafe(nId);
                  if (attribi == null) {
                    attribi = new datamap.AttributeItem();
                    attribi.AttributeItemID = nId;
                    attribi.Visible = true;
                  }
                  // The parent Attribute is looked up by field 2. If that id is not stored, the
                  // link gets ReadSafe's result for a missing row, which the other branches here
                  // test for null.
                  attribi.Attribute = CSObject<datamap.Attribute, int>.ReadSafe(Convert.ToInt32(steArr[2]));
                  attribi.Title = steArr[3];
                  attribi.Save();
                  break;
                }
              case "I":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.Industry industry = CSObject<datamap.Industry, int>.ReadSafe(nId);
                  if (industry == null) {
                    industry = new datamap.Industry();
                    industry.IndustryID = nId;
                    industry.Visible = true;
                  }
                  industry.Title = steArr[2];
                  industry.Save();
                  break;
                }
              case "dNC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.NewCat newcat = CSObject<datamap.NewCat, int>.ReadSafe(nId);
                  if (newcat != null) {
                    newcat.Delete();
                  }
                  break;
                }
              case "NC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.NewCat newcat = CSObject<datamap.NewCat, int>.ReadSafe(nId);
                  if (newcat == null) {
                    newcat = new datamap.NewCat();
                    newcat.CatID = nId;
                    newcat.Visible = true;
                  }
                  // News and contact categories are linked to the Agency row read at the start of
                  // the update.
                  newcat.Agency = agency;
                  newcat.Title = steArr[3];
                  newcat.Date = DateTime.Parse(steArr[4]);
                  newcat.Deleted = false;
                  newcat.Save();
                  break;
                }
              case "NS":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.NewStory newstory = CSObject<datamap.NewStory, int>.ReadSafe(nId);
                  if (newstory == null) {
                    newstory = new datamap.NewStory();
                    newstory.StoryID = nId;
                    newstory.Viewed = false;
                  }
                  newstory.CatID = Convert.ToInt32(steArr[2]);
                  newstory.Title = steArr[3];
                  newstory.Body = steArr[4];
                  newstory.Date = DateTime.Parse(steArr[5]);
                  newstory.Deleted = false;
                  // A field 7 value of 1 sets Interested and any other number clears it.
                  // Non-numeric text throws.
                  newstory.Interested = (Convert.ToInt32(steArr[7]) == 1) ? true : false;
                  newstory.Save();
                  break;
                }
              case "dNS":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.NewStory newstory = CSObject<datamap.NewStory, int>.ReadSafe(nId);
                  if (newstory != null) {
                    newstory.Delete();
                  }
                  break;
                }
              case "C":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.Contact contact = CSObject<datamap.Contact, int>.ReadSafe(nId);
                  if (contact == null) {
                    contact = new datamap.Contact();
                    contact.ContactID = nId;
                  }
                  contact.CatID = Convert.ToInt32(steArr[2]);
                  contact.Title = steArr[3];
                  contact.Body = steArr[4];
                  contact.Deleted = false;
                  contact.Date = DateTime.Parse(steArr[6]);
                  contact.CallMe = (Convert.ToInt32(steArr[7]) == 1) ? true : false;
                  contact.Save();
                  break;
                }
              case "dC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.Contact contact = CSObject<datamap.Contact, int>.ReadSafe(nId);
                  if (contact != null) {
                    contact.Delete();
                  }
                  break;
                }
              case "CC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.ContactCat contactcat = CSObject<datamap.ContactCat, int>.ReadSafe(nId);
                  if (contactcat == null) {
                    contactcat = new datamap.ContactCat();
                    contactcat.CatID = nId;
                  }
                  contactcat.Agency = agency;
                  contactcat.Title = steArr[3];
                  contactcat.Date = DateTime.Parse(steArr[4]);
                  contactcat.Deleted = false;
                  contactcat.Save();
                  break;
                }
              case "dCC":
                {
                  int nId = Convert.ToInt32(steArr[1]);
                  datamap.ContactCat contactcat = CSObject<datamap.ContactCat, int>.ReadSafe(nId);
                  if (contactcat != null) {
                    contactcat.Delete();
                  }
                  break;
                }
              }
            }
            tx.Commit();
          }
        } catch (Exception ue) {
          System.Console.WriteLine("Error " + ue.Message);
        }
        if (Vacancies.signedin) {
          // Only for a signed-in user is the job status fetched. The JSON is stored only when
          // errorCode is 0.
          string strStatus = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=jobstatus&GUID=" + Vacancies.strGUID, null, false);
          if (!String.IsNullOrEmpty(strStatus)) {
            datamap.statusresult stat = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.statusresult>(strStatus);
            if (stat.errorCode == 0) {
              if ((stat.data != null) && (stat.data.Count > 0)) {
                foreach (datamap.retap rt in stat.data) {
                  // Each returned JOBID is replaced by the id the local job table gives for it.
                  rt.JOBID = CSDatabase.GetScalar<int>("select jobid from job where jobID='" + rt.JOBID.ToString() + "'");
                }
                // Entries whose lookup gave 0 are removed. The loop walks from the end so RemoveAt
                // does not shift entries not yet visited.
                for (int loop = (stat.data.Count - 1); loop >= 0; loop--) {
                  if (stat.data[loop].JOBID == 0) {
                    stat.data.RemoveAt(loop);
                  }
                }
              }
              string filename = System.IO.Path.Combine(Vacancies.strPath, "App.json");
              // This StreamWriter constructor overwrites App.json rather than appending. The
              // filtered result is also kept in Vacancies.status.
              StreamWriter objWriter = new StreamWriter(filename);
              objWriter.Write(Newtonsoft.Json.JsonConvert.SerializeObject(stat));
              objWriter.Close();
              Vacancies.status = stat;
            }
          }
        }
      }
      ((Activity)ct).RunOnUiThread(() => {
        // This block runs whether the response was empty, the transaction failed or everything
        // succeeded.
        progress.Hide();
        Vacancies.Bad = true;
        Vacancies.GetBadge();
        string s = string.Empty;
        // Each badge view is created once its target button exists. Counts below 10 are padded, so
        // 7 becomes " 7 ", and a zero count hides the badge.
        if ((Vacancies.bv == null) && (Vacancies.ib != null)) {
          Vacancies.bv = new BadgeView(Vacancies.ib.Context, Vacancies.ib, BadgeView.DEFAULT_BADGE_COLOR);
        }
        if (Vacancies.bv != null) {
          s = Vacancies.nBadge.ToString();
          if (Vacancies.nBadge < 10) {
            s = " " + s + " ";
          }
          Vacancies.bv.Text = s;
          if (Vacancies.nBadge != 0) {
            Vacancies.bv.show();
          } else {
            Vacancies.bv.hide();
          }
        }
        // The second badge, for new items, is skipped entirely when Vacancies.nLayout is 2.
        if (Vacancies.nLayout != 2) {
          if ((Vacancies.nv == null) && (Vacancies.nb != null)) {
            Vacancies.nv = new BadgeView(Vacancies.nb.Context, Vacancies.nb, BadgeView.DEFAULT_BADGE_COLOR);
          }
          if (Vacancies.nv != null) {
            Vacancies.GetNewBadge();
            s = Vacancies.newBadge.ToString();
            if (Vacancies.newBadge < 10) {
              s = " " + s + " ";
            }
            Vacancies.nv.Text = s;
            if (Vacancies.newBadge != 0) {
              Vacancies.nv.show();
            } else {
              Vacancies.nv.hide();
            }
          }
        }
      });
    } ));
  } //updatedata


  /// <summary>
  /// Extracts every entry of the zip at sFile into the app's personal folder. Each entry is written
  /// to a file named "x" followed by the entry name, replacing any existing file.
  /// </summary>
  public static void UncompressZip(String sFile)
  {
    ICSharpCode.SharpZipLib.Zip.ZipInputStream zipinputstream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(sFile));
    ICSharpCode.SharpZipLib.Zip.ZipEntry zipentry;
    string sBase = System.IO.Path.GetFullPath(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
    string sBasePrefix = sBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? sBase : sBase + System.IO.Path.DirectorySeparatorChar;
    while ((zipentry = zipinputstream.GetNextEntry()) != null) {
      // Each target is resolved to a full path. Entries whose resolved path does not start with
      // the personal folder prefix are skipped.
      string sTarget = System.IO.Path.GetFullPath(System.IO.Path.Combine(sBase, "x" + zipentry.Name));
      if (!sTarget.StartsWith(sBasePrefix, StringComparison.Ordinal)) {
        continue;
      }
      var f = File.Create(sTarget);
      // Entry data is copied in 2048-byte chunks until Read returns 0 at the end of the current
      // entry.
      long size = 2048;
      byte[] bytes = new byte[size];
      while (true) {
        size = zipinputstream.Read(bytes, 0, bytes.Length);
        if (size > 0) {
          f.Write(bytes, 0, (int)size);
        } else {
          break;
        }
      }
      f.Close();
    }
    // Closing the zip stream closes the file stream opened for it.
    zipinputstream.Close();
    Console.WriteLine("Done!!");
  } //UncompressZip
} //helper
} //belreria
