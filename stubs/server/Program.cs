// Stand-in for the agency's web server: the hosts production.jobsapp.example, sqlite.jobsapp.example,
// generate.jobsapp.example and sqlite.jobsapp-uk.example, which the app reaches through its proxy setting, so
// requests come in absolute form and are answered by path. It listens on 127.0.0.1 only and keeps its state in
// a SQLite store under --data DIR (default ./server-data).
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace server
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Start(args).WaitForShutdown();
		}

		/// <summary>Builds and starts the server from the arguments --urls URL (of which only the port is
		/// taken: port 0 picks a free one, see Urls) and --data DIR. StopAsync stops it.</summary>
		public static WebApplication Start(string[] args)
		{
			string url = "http://127.0.0.1:5080";
			string data = "server-data";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--urls")
					url = args[++i];
				else if (args[i] == "--data")
					data = args[++i];
			}
			Server server = new Server(data);
			WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			builder.WebHost.UseUrls("http://127.0.0.1:" + new Uri(url).Port);
			WebApplication app = builder.Build();
			app.MapGet("/{agency:int}.zip", (int agency) =>
			{
				byte[] zip = server.Zip(agency);
				return zip == null ? Results.NotFound() : Results.File(zip, "application/zip");
			});
			app.MapGet("/api4.aspx", (HttpRequest request) =>
			{
				string records = server.Changes(Server.Number(request.Query["Agency"]), request.Query["Date"]);
				return records == null ? Results.NotFound() : Results.Text(records);
			});
			app.Map("/API.aspx", (HttpRequest request) => server.Api(request));
			app.MapGet("/allowed.aspx", (HttpRequest request) => server.Allowed(Server.Number(request.Query["Agency"]), request.Query["GUID"]));
			app.MapGet("/linkedin.aspx", (HttpRequest request) => server.LinkedIn(request.Query));
			app.MapPost("/file.aspx", (HttpRequest request) => server.DropboxFile(request));
			app.Map("/availbasic.aspx", (HttpRequest request) => server.Availability(request));
			app.Start();
			return app;
		}
	}
}
