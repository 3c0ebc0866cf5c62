// The server's SQLite store (store.db3 in the data folder), made at first start from pol.sql, store.sql and
// the change-log triggers, then seeded from seed/*.sql.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace server
{
	public sealed partial class Server
	{
		readonly string store;

		public Server(string folder)
		{
			Directory.CreateDirectory(folder);
			store = Path.Combine(Path.GetFullPath(folder), "store.db3");
			if (File.Exists(store))
				return;
			string made = store + ".new";
			File.Delete(made);
			using (SqliteConnection connection = Connect(made))
			{
				Run(connection, Text("pol.sql"));
				Run(connection, Text("store.sql"));
				// Each insert, update and delete of a row the app keeps in step goes to Log, whoever makes it:
				// the seed, or a later edit of the store.
				foreach (string record in Records)
				{
					string[] spec = record.Split(' ');
					foreach (string change in new[] { "INSERT NEW", "UPDATE NEW", "DELETE OLD" })
					{
						string[] when = change.Split(' ');
						Run(connection, "CREATE TRIGGER " + spec[0] + when[0] + " AFTER " + when[0] + " ON [" + spec[0] + "] BEGIN INSERT INTO Log (AgencyID, Tbl, ID) VALUES ("
							+ when[1] + ".AgencyID, '" + spec[0] + "', " + when[1] + "." + spec[2] + "); END");
					}
				}
				foreach (string seed in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "seed"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
					Run(connection, File.ReadAllText(seed));
			}
			File.Move(made, store);
		}

		static string Text(string name)
		{
			return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name));
		}

		public static int Number(string text)
		{
			int number;
			return int.TryParse(text, out number) ? number : 0;
		}

		static SqliteConnection Connect(string file)
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";Pooling=False");
			connection.Open();
			return connection;
		}

		/// <summary>A command with its parameters given as name, value, name, value...</summary>
		static SqliteCommand Command(SqliteConnection connection, string sql, object[] args)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i + 1 < args.Length; i += 2)
				command.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
			return command;
		}

		static int Run(SqliteConnection connection, string sql, params object[] args)
		{
			using (SqliteCommand command = Command(connection, sql, args))
				return command.ExecuteNonQuery();
		}

		static List<Dictionary<string, object>> Rows(SqliteConnection connection, string sql, params object[] args)
		{
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			using (SqliteCommand command = Command(connection, sql, args))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					for (int i = 0; i < reader.FieldCount; i++)
						row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					rows.Add(row);
				}
			}
			return rows;
		}

		int Run(string sql, params object[] args)
		{
			using (SqliteConnection connection = Connect(store))
				return Run(connection, sql, args);
		}

		List<Dictionary<string, object>> Rows(string sql, params object[] args)
		{
			using (SqliteConnection connection = Connect(store))
				return Rows(connection, sql, args);
		}

		Dictionary<string, object> Row(string sql, params object[] args)
		{
			return Rows(sql, args).FirstOrDefault();
		}
	}
}
