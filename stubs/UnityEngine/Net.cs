// Stand-in for the Unity engine: WWW over HttpClient (the host map in Player.HostMap sends the code's host
// names to this machine), WWWForm, and PlayerPrefs kept in a file in Player.PlayerFolder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly StringBuilder m_body = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (m_body.Length > 0)
				m_body.Append('&');
			m_body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
		}
		internal byte[] data { get { return Encoding.UTF8.GetBytes(m_body.ToString()); } }
		internal Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly string m_url;
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		AssetBundle m_bundle;
		Texture2D m_texture;
		bool m_isBundle;
		/// <summary>
		/// The stub stores this value but nothing in it reads it, whereas in Unity it sets the
		/// priority of the thread that decompresses a downloaded AssetBundle.
		/// </summary>
		public ThreadPriority threadPriority = ThreadPriority.Normal;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			lock (Player.s_requests)
				Player.s_requests.Add(this);
			m_task = Task.Run(() => Fetch(url, postData, headers));
		}
		WWW(byte[] cached, string url)
		{
			m_url = url;
			m_bytes = cached;
			m_isBundle = true;
			m_task = Task.CompletedTask;
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, Map(url));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				using (HttpResponseMessage response = await s_client.SendAsync(request))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				lock (Player.s_requests)
					Player.s_requests.Remove(this);
			}
		}

		// the host map sends a host (or host:port) that the code names to this machine, whose servers' stand-in
		// serves plain HTTP: an https URL goes there as http
		internal static string Map(string url)
		{
			Uri uri = new Uri(url);
			string hostPort = uri.Host + ":" + uri.Port;
			foreach (KeyValuePair<string, string> p in Player.HostMap)
			{
				string pattern = p.Key;
				bool withPort = pattern.IndexOf(':') >= 0;
				string subject = withPort ? hostPort : uri.Host;
				bool match = pattern.StartsWith("*")
					? subject.EndsWith(pattern.Substring(1), StringComparison.OrdinalIgnoreCase)
					: string.Equals(subject, pattern, StringComparison.OrdinalIgnoreCase);
				if (match)
					return (uri.Scheme == Uri.UriSchemeHttps ? Uri.UriSchemeHttp : uri.Scheme) + "://" + p.Value + uri.PathAndQuery;
			}
			return url;
		}

		internal void Wait()
		{
			try
			{
				m_task.Wait(TimeSpan.FromSeconds(60));
			}
			catch (AggregateException)
			{
			}
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports fractions while the download runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		// as in Unity, a bundle whose file is still loaded from an earlier download (not unloaded) does not load twice
		public string error { get { return isDone ? m_error ?? (Duplicate ? "Cannot load cached AssetBundle. A file of the same name is already loaded from another AssetBundle." : null) : null; } }
		bool Duplicate
		{
			get
			{
				AssetBundle loaded;
				return m_isBundle && m_bundle == null && AssetBundle.s_loaded.TryGetValue(m_url, out loaded) && !loaded.m_destroyed;
			}
		}
		byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return isDone ? Assets.Decode(m_bytes) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && isDone && error == null && m_bytes.Length > 0)
				{
					try
					{
						m_bundle = AssetBundle.FromZip(m_bytes, Assets.Leaf(new Uri(m_url).AbsolutePath));
					}
					catch (InvalidDataException)
					{
						return null;
					}
					if (m_isBundle)
					{
						Cache(m_url, m_bytes);
						AssetBundle.s_loaded[m_url] = m_bundle;
					}
				}
				return m_bundle;
			}
		}
		// the size comes from a PNG or JPEG header; the picture itself is not drawn
		public Texture2D texture
		{
			get
			{
				// The texture is made once and returned on every later read, whereas Unity
				// allocates a new Texture2D on each read of this property.
				if (m_texture == null)
				{
					m_texture = new Texture2D();
					byte[] b = bytes;
					if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
					{
						m_texture.m_width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
						m_texture.m_height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
					}
					else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
					{
						for (int i = 2; i + 9 < b.Length; )
						{
							if (b[i] != 0xFF) break;
							int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
							if (marker >= 0xC0 && marker <= 0xC3)
							{
								m_texture.m_height = (b[i + 5] << 8) | b[i + 6];
								m_texture.m_width = (b[i + 7] << 8) | b[i + 8];
								break;
							}
							i += 2 + len;
						}
					}
				}
				return m_texture;
			}
		}
		/// <summary>
		/// Does nothing in this stub, whereas in Unity Dispose aborts a download still in progress
		/// and frees its resources.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		static string CachePath(string url, int version) { return Path.Combine(Player.PlayerFolder, "Bundles", Assets.Key(new Uri(url).AbsolutePath).Replace('/', '_') + "." + version); }
		static readonly Dictionary<string, int> s_versions = new Dictionary<string, int>();
		static void Cache(string url, byte[] bytes)
		{
			int version;
			if (!s_versions.TryGetValue(url, out version))
				return;
			string path = CachePath(url, version);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }
		/// <summary>
		/// The crc argument is ignored here, whereas in Unity a nonzero crc is checked against the
		/// downloaded bundle and a mismatch gives an error.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			string path = CachePath(url, version);
			if (File.Exists(path))
				return new WWW(File.ReadAllBytes(path), url);
			s_versions[url] = version;
			WWW www = new WWW(url);
			www.m_isBundle = true;
			return www;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_folder;

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null || s_folder != Player.PlayerFolder)
				{
					s_folder = Player.PlayerFolder;
					string file = Path.Combine(s_folder, "PlayerPrefs.json");
					s_values = File.Exists(file)
						? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return s_values;
			}
		}
		static string Get(string key, char kind)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetString(string key, string value) { Values[key] = "s:" + value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v != null ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void Save()
		{
			Directory.CreateDirectory(Player.PlayerFolder);
			File.WriteAllText(Path.Combine(Player.PlayerFolder, "PlayerPrefs.json"), System.Text.Json.JsonSerializer.Serialize(Values));
		}
	}
}
