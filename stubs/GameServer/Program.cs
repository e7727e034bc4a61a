// Console start of the servers' stand-in: dotnet run --project stubs/GameServer [-- PORT [DATA_ROOT]]
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var port = args.Length > 0 ? int.Parse(args[0]) : 0;
			var dataRoot = args.Length > 1 ? args[1] : FindDataRoot();
			if (dataRoot == null)
			{
				Console.Error.WriteLine("GameServer: no data folder found; give it as the second argument.");
				return 1;
			}
			var server = new Server(dataRoot);
			server.Start(port);
			Console.WriteLine("GameServer on {0} (update check {0}/1/updatechecker.aspx, CDN {1}, data {2})", server.BaseUrl, server.CdnUrl, server.DataRoot);
			Console.WriteLine("Host map for the game: *.example -> 127.0.0.1:{0}. Ctrl+C stops.", server.Port);
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}

		/// <summary>
		/// The nearest folder named data that holds Bundles or Resources, from the working folder up.
		/// </summary>
		public static string FindDataRoot()
		{
			for (var folder = new DirectoryInfo(Directory.GetCurrentDirectory()); folder != null; folder = folder.Parent)
			{
				var data = Path.Combine(folder.FullName, "data");
				if (Directory.Exists(Path.Combine(data, "Bundles")) || Directory.Exists(Path.Combine(data, "Resources")))
				{
					return data;
				}
			}
			return null;
		}
	}
}
