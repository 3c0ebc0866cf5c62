using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Loader;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>The agency server stub on a free loopback port with a fresh store; the app reaches it through the proxy setting.</summary>
	public sealed class Server : IDisposable
	{
		readonly Microsoft.AspNetCore.Builder.WebApplication app;
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "belreria-tests", Guid.NewGuid().ToString("N"));

		public Server()
		{
			app = server.Program.Start(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(Folder, "server") });
			Proxy = new WebProxy(new List<string>(app.Urls)[0]);
			WebRequest.DefaultWebProxy = Proxy;
		}

		public WebProxy Proxy { get; }

		/// <summary>Runs SQL on the server's store, with @p0, @p1... for the values.</summary>
		public object Sql(string sql, params object[] values)
		{
			return Query(Path.Combine(Folder, "server", "store.db3"), sql, values);
		}

		public static object Query(string database, string sql, params object[] values)
		{
			using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = database, Pooling = false }.ToString()))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = sql;
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				return command.ExecuteScalar();
			}
		}

		public void Dispose()
		{
			app.StopAsync().Wait();
		}
	}

	[CollectionDefinition("app")]
	public class AppCollection : ICollectionFixture<Server>
	{
	}

	/// <summary>
	/// A phone running the app through the device stand-in, as device/ does. Each phone loads the app
	/// afresh, so its static state starts new, as a new process would; its storage is a folder that
	/// outlives it, so a second phone on the same folder is the app started again.
	/// </summary>
	public sealed class Phone : IDisposable
	{
		class Process : AssemblyLoadContext
		{
			public Process() : base(true)
			{
			}

			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				return File.Exists(path) && !name.Name.StartsWith("xunit") && name.Name != "tests" ? LoadFromAssemblyPath(path) : null;
			}
		}

		readonly Process process = new Process();
		readonly Type device;

		public Phone(string folder, params string[] sets)
		{
			Folder = folder;
			device = process.LoadFromAssemblyName(new AssemblyName("Mono.Android")).GetType("Device.Phone");
			Call("Start", process.LoadFromAssemblyName(new AssemblyName("belreria")), folder, sets);
			Screen = (string)Call("Screen");
		}

		public string Folder { get; }

		/// <summary>What the screen showed after the last command.</summary>
		public string Screen { get; private set; }

		public bool Ended { get { return (bool)device.GetField("Ended").GetValue(null); } }

		/// <summary>The activity on top, for what the screen does not print (a picture's pixels).</summary>
		public dynamic Top { get { return device.GetProperty("Top").GetValue(null); } }

		/// <summary>The app's database on the phone.</summary>
		public string Database { get { return Path.Combine(Folder, "files", "pol.db3"); } }

		/// <summary>A static field of one of the app's classes, as the app now holds it.</summary>
		public object Static(string type, string field)
		{
			return process.LoadFromAssemblyName(new AssemblyName("belreria")).GetType(type).GetField(field).GetValue(null);
		}

		object Call(string method, params object[] args)
		{
			return device.GetMethod(method).Invoke(null, args);
		}

		/// <summary>Runs the device commands, one a line, and returns the last screen.</summary>
		public string Run(params string[] commands)
		{
			foreach (string command in commands)
			{
				Screen = (string)Call("Run", command);
				// The splash leaves on its own timer, which a loaded machine may fire late.
				for (int i = 0; i < 40 && command.StartsWith("wait") && Screen.StartsWith("screen: belreria.SplashActivity"); i++)
					Screen = (string)Call("Run", "wait 250");
			}
			return Screen;
		}

		/// <summary>A fresh phone past the splash screen.</summary>
		public static Phone Home(params string[] sets)
		{
			var phone = new Phone(Path.Combine(Path.GetTempPath(), "belreria-tests", Guid.NewGuid().ToString("N")), sets);
			phone.Run("wait 5600");
			return phone;
		}

		/// <summary>
		/// A phone started again past the splash with the agency's seeded candidate signed in (pol.db3's
		/// User row 1, as the app finds it at start); the agency is 3027 unless the sets name another.
		/// </summary>
		public static Phone SignedIn(params string[] sets)
		{
			string folder, agency = Array.Find(sets, s => s.StartsWith("integer/nAgency="))?.Substring(16) ?? "3027";
			using (Phone phone = Home(sets))
			{
				folder = phone.Folder;
				Server.Query(phone.Database, "INSERT INTO [User] (UserID, SignedIn, GUID) VALUES (1, 1, @p0)", "00000000-0000-4000-8000-00000000" + agency);
			}
			var again = new Phone(folder, sets);
			again.Run("wait 5600");
			return again;
		}

		public void Dispose()
		{
			Call("Stop");
			process.Unload();
		}
	}
}
