// The agency's data as the app takes it: the first database (<agency>.zip holding pol.db3) and the changes
// since a time (api4.aspx), as the records that helper.updatedata reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace server
{
	public sealed partial class Server
	{
		/// <summary>The tables the app keeps in step, parents first: table, record code, then the columns at
		/// the record's fields 1, 2, ... ("-" leaves a field the app does not read empty). The first column is
		/// the key.</summary>
		static readonly string[] Records =
		{
			"Industry I IndustryID Title",
			"JobCat JC CatID - Title - Date IndustryID",
			"Attribute A AttributeID - Title",
			"AttributeItem AI AttributeItemID AttributeID Title",
			"Job J JobID Date Title Body MinSalary MaxSalary SalaryType JobType Reference CurrCode Country - Location Headline - - Longitude Latitude LocalMin LocalMax Expires",
			"CatJobs CJ ID CatID JobID",
			"AttribJob AJ ID AttributeItemID JobID",
			"NewCat NC CatID - Title Date",
			"NewStory NS StoryID CatID Title Body Date - Interested",
			"ContactCat CC CatID - Title Date",
			"Contact C ContactID CatID Title Body - Date CallMe",
		};

		/// <summary>The zip of the agency's pol.db3: pol.sql, the agency's rows and an Updates row dated a
		/// second before its newest change; null for an unknown agency.</summary>
		public byte[] Zip(int agency)
		{
			string file = Path.Combine(Path.GetDirectoryName(store), "pol-" + Guid.NewGuid().ToString("N") + ".db3");
			try
			{
				using (SqliteConnection connection = Connect(file))
				{
					Run(connection, "ATTACH DATABASE @store AS s", "@store", store);
					if (Rows(connection, "SELECT AgencyID FROM s.Agency WHERE AgencyID = @a", "@a", agency).Count == 0)
						return null;
					Run(connection, Text("pol.sql"));
					foreach (Dictionary<string, object> table in Rows(connection, "SELECT name FROM main.sqlite_master WHERE type = 'table' AND name NOT IN ('User', 'Updates')"))
					{
						string name = (string)table["name"];
						string columns = string.Join(", ", Rows(connection, "SELECT name FROM pragma_table_info(@t, 'main')", "@t", name).Select(c => "[" + c["name"] + "]"));
						Run(connection, "INSERT INTO main.[" + name + "] (" + columns + ") SELECT " + columns + " FROM s.[" + name + "] WHERE AgencyID = @a", "@a", agency);
					}
					Run(connection, "INSERT INTO main.Updates (ID, Updated, Version) SELECT 1, u, (SELECT IFNULL(MAX(Seq), 0) FROM s.Log WHERE AgencyID = @a AND Time <= u) FROM "
						+ "(SELECT strftime('%Y-%m-%d %H:%M:%f', IFNULL(MAX(Time), 'now'), '-1 seconds') AS u FROM s.Log WHERE AgencyID = @a)", "@a", agency);
				}
				using (MemoryStream memory = new MemoryStream())
				{
					using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
						zip.CreateEntryFromFile(file, "pol.db3");
					return memory.ToArray();
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>The agency's rows changed after date, '^' between records and '~' between fields: the
		/// deletions (children first), the rows as they are now (parents first), then U with the time of
		/// the newest change and the version. Null for an unknown agency.</summary>
		public string Changes(int agency, string date)
		{
			DateTime time;
			string since = string.Empty;
			if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out time))
				since = time.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			List<string> records = new List<string>();
			using (SqliteConnection connection = Connect(store))
			{
				if (Rows(connection, "SELECT AgencyID FROM Agency WHERE AgencyID = @a", "@a", agency).Count == 0)
					return null;
				const string changed = "SELECT ID FROM Log WHERE AgencyID = @a AND Tbl = @t AND Time > @d";
				foreach (string[] spec in Records.Reverse().Select(r => r.Split(' ')).Where(s => s[1] != "I"))
				{
					foreach (Dictionary<string, object> row in Rows(connection, "SELECT DISTINCT ID FROM (" + changed + ") WHERE ID NOT IN (SELECT " + spec[2] + " FROM [" + spec[0] + "] WHERE AgencyID = @a) ORDER BY ID", "@a", agency, "@t", spec[0], "@d", since))
					{
						if (spec[1] == "JC" || spec[1] == "AI")
							records.Add((spec[1] == "JC" ? "dCJI~" : "dAJI~") + row["ID"]);
						records.Add("d" + spec[1] + "~" + row["ID"]);
					}
				}
				foreach (string[] spec in Records.Select(r => r.Split(' ')))
				{
					foreach (Dictionary<string, object> row in Rows(connection, "SELECT * FROM [" + spec[0] + "] WHERE AgencyID = @a AND " + spec[2] + " IN (" + changed + ") ORDER BY " + spec[2], "@a", agency, "@t", spec[0], "@d", since))
						records.Add(spec[1] + "~" + string.Join("~", spec.Skip(2).Select(c => c == "-" ? string.Empty : Convert.ToString(row[c], CultureInfo.InvariantCulture))));
				}
				Dictionary<string, object> last = Rows(connection, "SELECT IFNULL(MAX(Time), strftime('%Y-%m-%d %H:%M:%f', 'now')) AS Time, IFNULL(MAX(Seq), 0) AS Seq FROM Log WHERE AgencyID = @a", "@a", agency)[0];
				string newest = string.CompareOrdinal((string)last["Time"], since) > 0 ? (string)last["Time"] : since;
				records.Add("U~" + newest.Replace(' ', 'T') + "Z~~" + last["Seq"]);
			}
			return string.Join("^", records);
		}
	}
}
