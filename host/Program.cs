// The console start: sets the host's settings from the command line, starts the game and reads
// one command a line from standard input until quit or the end of input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string data = Path.Combine(Path.GetTempPath(), "runner-data");
		var platform = RuntimePlatform.Android;
		var rewrites = new Dictionary<string, string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--data": data = Path.GetFullPath(args[i + 1]); break;
				case "--platform": platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
				case "--rewrite":
					int eq = args[i + 1].IndexOf('=');
					string to = args[i + 1].Substring(eq + 1);
					if (!to.Contains("://")) to = new Uri(Path.GetFullPath(to) + Path.DirectorySeparatorChar).AbsoluteUri;
					rewrites[args[i + 1].Substring(0, eq)] = to;
					break;
				default: Console.Error.WriteLine("usage: [--data DIR] [--platform NAME] [--rewrite FROM=TO]"); return 2;
			}
		}
		Host.Start(data, platform, rewrites);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Host.Run(line)) break;
		}
		return 0;
	}
}
