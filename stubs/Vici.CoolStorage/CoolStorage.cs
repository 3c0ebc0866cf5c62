// Stand-in for the CoolStorage object mapper (Vici.CoolStorage) on Microsoft.Data.Sqlite. An entity class maps to
// the table of its name; its public read/write properties of plain types are the columns, the first one the key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace Vici.CoolStorage
{
	/// <summary>
	/// Reads and writes entity objects as SQLite rows by reflection, building SQL text from the
	/// table name, the column properties and caller-given filter and order strings, with values
	/// passed as named parameters. Each command goes through CSDatabase.Run, which uses the
	/// connection of the thread's innermost open CSTransaction and otherwise opens and disposes a
	/// connection of its own from the string SetDB stores. CSList holds a query description and
	/// reads its rows only at first use, keeping them afterwards. Where and OrderedBy return new
	/// lists and leave the one they are called on unchanged. Save inserts until the object has been
	/// loaded or saved and updates after that; an int key still at zero on insert is left to the
	/// database and read back with last_insert_rowid. Values pass through ToDb and FromDb, which
	/// store bools as 0 or 1, decimals as doubles and dates as invariant text.
	/// </summary>
	public static class CSConfig
	{
		internal static string ConnectionString;

		public static void SetDB(string path)
		{
			ConnectionString = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
		}
	}

	/// <summary>A transaction on the current thread's connection; rolled back when disposed without Commit.</summary>
	public class CSTransaction : IDisposable
	{
		[ThreadStatic]
		internal static CSTransaction Current;
		internal readonly SqliteConnection Connection;
		internal readonly SqliteTransaction Transaction;
		readonly CSTransaction outer;

		public CSTransaction(IsolationLevel isolationLevel)
		{
			outer = Current;
			Connection = CSDatabase.Open();
			Transaction = Connection.BeginTransaction(isolationLevel);
			Current = this;
		}

		public void Commit()
		{
			Transaction.Commit();
		}

		public void Dispose()
		{
			Current = outer;
			Transaction.Dispose();
			Connection.Dispose();
		}
	}

	public static class CSDatabase
	{
		internal static SqliteConnection Open()
		{
			var connection = new SqliteConnection(CSConfig.ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>Runs a command on the current transaction's connection, or on a connection of its own.</summary>
		internal static T Run<T>(string sql, IEnumerable<KeyValuePair<string, object>> parameters, Func<SqliteCommand, T> use)
		{
			CSTransaction transaction = CSTransaction.Current;
			SqliteConnection connection = transaction != null ? transaction.Connection : Open();
			try
			{
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					command.Transaction = transaction?.Transaction;
					if (parameters != null)
						foreach (var parameter in parameters)
							command.Parameters.AddWithValue(parameter.Key, ToDb(parameter.Value));
					return use(command);
				}
			}
			finally
			{
				if (transaction == null)
					connection.Dispose();
			}
		}

		internal static object ToDb(object value)
		{
			if (value == null)
				return DBNull.Value;
			if (value is bool)
				return (bool)value ? 1 : 0;
			if (value is decimal)
				return (double)(decimal)value;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			return value;
		}

		internal static object FromDb(object value, Type type)
		{
			if (value == null || value is DBNull)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(bool))
				return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
			if (type == typeof(DateTime))
				return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>Name and value pairs ("@Title", value, ...) as named parameters.</summary>
		internal static List<KeyValuePair<string, object>> Named(object[] parameters)
		{
			var named = new List<KeyValuePair<string, object>>();
			for (int i = 0; i + 1 < parameters.Length; i += 2)
				named.Add(new KeyValuePair<string, object>((string)parameters[i], parameters[i + 1]));
			return named;
		}

		public static int ExecuteNonQuery(string sql)
		{
			return Run(sql, null, c => c.ExecuteNonQuery());
		}

		public static T GetScalar<T>(string sql)
		{
			return (T)FromDb(Run(sql, null, c => c.ExecuteScalar()), typeof(T));
		}

		/// <summary>The rows of a query as objects of T, columns set on the fields or properties of the same name; parameters as in List.</summary>
		public static T[] RunQuery<T>(string sql, params object[] parameters) where T : new()
		{
			return Run(sql, Named(parameters), c =>
			{
				var rows = new List<T>();
				using (SqliteDataReader reader = c.ExecuteReader())
					while (reader.Read())
					{
						var row = new T();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
							PropertyInfo property = typeof(T).GetProperty(reader.GetName(i), flags);
							FieldInfo field = typeof(T).GetField(reader.GetName(i), flags);
							if (property != null)
								property.SetValue(row, FromDb(reader.GetValue(i), property.PropertyType));
							else if (field != null)
								field.SetValue(row, FromDb(reader.GetValue(i), field.FieldType));
						}
						rows.Add(row);
					}
				return rows.ToArray();
			});
		}
	}

	/// <summary>The table behind an entity class: its name, its columns and its key.</summary>
	static class Table<T>
	{
		public static readonly string Name = typeof(T).Name;
		public static readonly PropertyInfo[] Columns = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
			.Where(p => p.CanRead && p.CanWrite && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(DateTime)))
			.OrderBy(p => p.MetadataToken).ToArray();
		public static readonly PropertyInfo Key = Columns[0];

		public static T Read(SqliteDataReader reader)
		{
			T item = Activator.CreateInstance<T>();
			for (int i = 0; i < reader.FieldCount; i++)
			{
				PropertyInfo column = Columns.FirstOrDefault(c => string.Equals(c.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
				if (column != null)
					column.SetValue(item, CSDatabase.FromDb(reader.GetValue(i), column.PropertyType));
			}
			return item;
		}

		public static List<T> Select(string filter, string order, IEnumerable<KeyValuePair<string, object>> parameters)
		{
			string sql = "SELECT * FROM [" + Name + "]" + (string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter) + (string.IsNullOrEmpty(order) ? "" : " ORDER BY " + order);
			return CSDatabase.Run(sql, parameters, c =>
			{
				var items = new List<T>();
				using (SqliteDataReader reader = c.ExecuteReader())
					while (reader.Read())
						items.Add(Read(reader));
				return items;
			});
		}
	}

	public abstract class CSObject<T> where T : CSObject<T>
	{
		/// <summary>True once the row exists in the table (read from it or saved), so Save updates it.</summary>
		bool stored;

		public static T New()
		{
			return Activator.CreateInstance<T>();
		}

		public static CSList<T> All()
		{
			return new CSList<T>(null, null, null);
		}

		/// <summary>The rows matching a filter with named parameters: List("Title = @Title", "@Title", value).</summary>
		public static CSList<T> List(string filter, params object[] parameters)
		{
			return new CSList<T>(filter, CSDatabase.Named(parameters), null);
		}

		public static T ReadFirst(string filter)
		{
			return new CSList<T>(filter, null, null).FirstItem;
		}

		internal static List<T> Load(string filter, string order, IEnumerable<KeyValuePair<string, object>> parameters)
		{
			List<T> items = Table<T>.Select(filter, order, parameters);
			foreach (T item in items)
				item.stored = true;
			return items;
		}

		public void Save()
		{
			var values = Table<T>.Columns.Select(c => new KeyValuePair<string, object>("@" + c.Name, c.GetValue(this))).ToList();
			string key = Table<T>.Key.Name;
			bool generated = !stored && Table<T>.Key.PropertyType == typeof(int) && (int)Table<T>.Key.GetValue(this) == 0;
			if (generated)
				values.RemoveAll(v => v.Key == "@" + key);
			string sql = stored
				? "UPDATE [" + Table<T>.Name + "] SET " + string.Join(", ", values.Select(v => "[" + v.Key.Substring(1) + "] = " + v.Key)) + " WHERE [" + key + "] = @" + key
				: "INSERT INTO [" + Table<T>.Name + "] (" + string.Join(", ", values.Select(v => "[" + v.Key.Substring(1) + "]")) + ") VALUES (" + string.Join(", ", values.Select(v => v.Key)) + ")";
			long id = CSDatabase.Run(sql + (generated ? "; SELECT last_insert_rowid()" : "; SELECT 0"), values, c => (long)c.ExecuteScalar());
			if (generated)
				Table<T>.Key.SetValue(this, (int)id);
			stored = true;
		}

		public void Delete()
		{
			string key = Table<T>.Key.Name;
			CSDatabase.Run("DELETE FROM [" + Table<T>.Name + "] WHERE [" + key + "] = @" + key, new[] { new KeyValuePair<string, object>("@" + key, Table<T>.Key.GetValue(this)) }, c => c.ExecuteNonQuery());
			stored = false;
		}
	}

	public abstract class CSObject<T, TKey> : CSObject<T> where T : CSObject<T, TKey>
	{
		/// <summary>The row with this key, or null.</summary>
		public static T ReadSafe(TKey key)
		{
			return List("[" + Table<T>.Key.Name + "] = @key", "@key", key).FirstItem;
		}
	}

	/// <summary>A lazily read list of rows: a filter, an order and an in-memory condition, read at first use.</summary>
	public class CSList<T> : IEnumerable<T> where T : CSObject<T>
	{
		readonly string filter;
		readonly List<KeyValuePair<string, object>> parameters;
		readonly string order;
		readonly Predicate<T> condition;
		List<T> items;

		internal CSList(string filter, List<KeyValuePair<string, object>> parameters, string order, Predicate<T> condition = null)
		{
			this.filter = filter;
			this.parameters = parameters ?? new List<KeyValuePair<string, object>>();
			this.order = order;
			this.condition = condition;
		}

		List<T> Items
		{
			get
			{
				if (items == null)
				{
					items = CSObject<T>.Load(filter, order, parameters);
					if (condition != null)
						items.RemoveAll(i => !condition(i));
				}
				return items;
			}
		}

		public int Count { get { return Items.Count; } }

		/// <summary>The count, asked of the database unless the list is already read or filtered in memory.</summary>
		public int CountFast
		{
			get
			{
				if (items != null || condition != null)
					return Count;
				return CSDatabase.Run("SELECT COUNT(*) FROM [" + Table<T>.Name + "]" + (string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter), parameters, c => Convert.ToInt32(c.ExecuteScalar()));
			}
		}

		public T this[int index] { get { return Items[index]; } }
		public T FirstItem { get { return Items.FirstOrDefault(); } }

		public CSList<T> Where(string filter)
		{
			return new CSList<T>(string.IsNullOrEmpty(this.filter) ? filter : "(" + this.filter + ") AND (" + filter + ")", parameters, order, condition);
		}

		public CSList<T> Where(Predicate<T> predicate)
		{
			return new CSList<T>(filter, parameters, order, condition == null ? predicate : i => condition(i) && predicate(i));
		}

		/// <summary>Orders by a comma-separated list of columns; a trailing '-' sorts that column descending.</summary>
		public CSList<T> OrderedBy(string columns)
		{
			string sql = string.Join(", ", columns.Split(',').Select(c => c.Trim()).Select(c => c.EndsWith("-") ? "[" + c.TrimEnd('-') + "] DESC" : "[" + c + "]"));
			return new CSList<T>(filter, parameters, sql, condition);
		}

		/// <summary>Takes the item out of this list; the row stays in the database.</summary>
		public void Remove(T item)
		{
			Items.Remove(item);
		}

		public T[] ToArray()
		{
			return Items.ToArray();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
