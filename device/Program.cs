// The device host: loads the app and runs it on the device stand-in (stubs/Mono.Android, namespace Device),
// one command per line of standard input. The screen goes to standard output, the app's own log to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Device;

static class Program
{
	static int Main(string[] args)
	{
		string data = "device-data";
		var sets = new List<string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
				data = args[i + 1];
			else if (args[i] == "--set")
				sets.Add(args[i + 1]);
			else
			{
				Console.Error.WriteLine("usage: device [--data DIR] [--set type/name=value]...");
				return 2;
			}
		}
		TextWriter screen = Console.Out;
		Console.SetOut(Console.Error);
		Phone.Start(Assembly.Load("belreria"), data, sets);
		screen.Write(Phone.Screen());
		string line;
		while (!Phone.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			screen.WriteLine("> " + line);
			screen.Write(Phone.Run(line));
		}
		Phone.Stop();
		return 0;
	}
}
