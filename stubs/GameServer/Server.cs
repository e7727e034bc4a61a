// Stand-in for the game's servers (the update check, the CDN, the portal pages, the game server
// and the chat server), on one port of 127.0.0.1. Not the real servers: see README.md.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Routes by path: /1/updatechecker.aspx (update check), POST /PacketHandler (game server, form
	/// field param), WebSocket /api/PacketReceiver (chat), /cdn/&lt;path&gt; (files of the data root; a
	/// folder asked as &lt;path&gt;.zip or .pjs comes zipped), any other path: the portal page of that path
	/// under Portal/ beside this assembly.
	/// </summary>
	public class Server
	{
		private HttpListener _listener;
		private readonly string _portalRoot;

		public string DataRoot { get; private set; }
		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
		public string CdnUrl { get { return BaseUrl + "/cdn"; } }
		public GameService Game { get; private set; }
		public ChatService Chat { get; private set; }

		/// <summary>
		/// The update check's data.versionStatus; 5 makes the client skip the portal notice.
		/// </summary>
		public string VersionStatus { get; set; }

		public Server(string dataRoot)
		{
			DataRoot = Path.GetFullPath(dataRoot);
			_portalRoot = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Portal");
			Game = new GameService(DataRoot);
			Chat = new ChatService(Game);
			VersionStatus = "0";
		}

		/// <summary>
		/// Starts listening on 127.0.0.1; port 0 picks a free port. Returns the port.
		/// </summary>
		public int Start(int port = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			_listener = new HttpListener();
			_listener.Prefixes.Add(BaseUrl + "/");
			_listener.Start();
			Task.Run(AcceptLoop);
			return Port;
		}

		public void Stop()
		{
			if (_listener == null)
			{
				return;
			}
			Chat.CloseAll();
			_listener.Close();
			_listener = null;
		}

		private async Task AcceptLoop()
		{
			var listener = _listener;
			while (listener != null && listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		private async Task Serve(HttpListenerContext context)
		{
			var request = context.Request;
			var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
			try
			{
				if (path.Equals("/api/PacketReceiver", StringComparison.OrdinalIgnoreCase) && request.IsWebSocketRequest)
				{
					var webSocketContext = await context.AcceptWebSocketAsync(null);
					await Chat.Run(webSocketContext.WebSocket);
					return;
				}
				if (path.Equals("/PacketHandler", StringComparison.OrdinalIgnoreCase))
				{
					string body;
					using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						body = reader.ReadToEnd();
					}
					var param = FormField(body, "param") ?? request.QueryString["param"];
					Answer(context, 200, "text/plain", Encoding.UTF8.GetBytes(Game.Handle(param)));
					return;
				}
				if (path.EndsWith("/updatechecker.aspx", StringComparison.OrdinalIgnoreCase))
				{
					Answer(context, 200, "application/json", Encoding.UTF8.GetBytes(UpdateCheck()));
					return;
				}
				if (path.StartsWith("/cdn/", StringComparison.OrdinalIgnoreCase))
				{
					var bytes = CdnFile(path.Substring("/cdn/".Length));
					Answer(context, bytes == null ? 404 : 200, "application/octet-stream", bytes ?? new byte[0]);
					return;
				}
				if (Game.NoticePage != null && path.EndsWith("/Service/KR.aspx", StringComparison.OrdinalIgnoreCase))
				{
					Answer(context, 200, "application/json", Encoding.UTF8.GetBytes(Game.NoticePage));
					return;
				}
				var page = LocalFile(_portalRoot, path.TrimStart('/'));
				Answer(context, page == null ? 404 : 200, "application/json", page == null ? new byte[0] : File.ReadAllBytes(page));
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine("GameServer: {0} {1}: {2}", request.HttpMethod, path, exception);
				try
				{
					Answer(context, 500, "text/plain", new byte[0]);
				}
				catch (Exception)
				{
				}
			}
		}

		private string UpdateCheck()
		{
			var json = new StringBuilder();
			json.Append("{\"Code\":").Append(Game.UpdateCode).Append(",\"Url\":\"").Append(BaseUrl).Append("/PacketHandler,ws://127.0.0.1:").Append(Port).Append("/api/PacketReceiver\"");
			json.Append(",\"Msg\":\"").Append(Game.UpdateMessage).Append("\",\"ext\":\"").Append(CdnUrl).Append("\",\"data\":{\"versionStatus\":\"").Append(VersionStatus).Append("\"}}");
			return json.ToString();
		}

		/// <summary>
		/// The file data/&lt;path&gt;, or for &lt;path&gt;.zip (.pjs, as the bundle loaders ask) where data/&lt;path&gt; is a folder, a zip of its files
		/// named relative to the folder. Null when neither exists.
		/// </summary>
		public byte[] CdnFile(string path)
		{
			var file = LocalFile(DataRoot, path);
			if (file != null)
			{
				return File.ReadAllBytes(file);
			}
			var extension = Path.GetExtension(path).ToLowerInvariant();
			if (extension != ".zip" && extension != ".pjs")
			{
				return null;
			}
			var folder = Path.GetFullPath(Path.Combine(DataRoot, path.Substring(0, path.Length - 4)));
			if (folder.StartsWith(DataRoot) == false)
			{
				return null;
			}
			// a bundle with no folder in data/ holds only art, which is not shipped: it comes empty
			if (Directory.Exists(folder) == false && path.StartsWith("Bundles/", StringComparison.OrdinalIgnoreCase) == false)
			{
				return null;
			}
			using (var memory = new MemoryStream())
			{
				using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
				{
					foreach (var entryFile in Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : new string[0])
					{
						zip.CreateEntryFromFile(entryFile, Path.GetRelativePath(folder, entryFile).Replace('\\', '/'));
					}
				}
				return memory.ToArray();
			}
		}

		private static string LocalFile(string root, string path)
		{
			var full = Path.GetFullPath(Path.Combine(root, path));
			if (full.StartsWith(Path.GetFullPath(root)) == false || File.Exists(full) == false)
			{
				return null;
			}
			return full;
		}

		private static string FormField(string body, string name)
		{
			foreach (var pair in body.Split('&'))
			{
				var equal = pair.IndexOf('=');
				if (equal > 0 && Uri.UnescapeDataString(pair.Substring(0, equal)) == name)
				{
					return Uri.UnescapeDataString(pair.Substring(equal + 1).Replace('+', ' '));
				}
			}
			return null;
		}

		private static void Answer(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			var response = context.Response;
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
