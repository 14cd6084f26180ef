// Plain stand-in of the engine API for running the game's scripts outside the engine: downloads (for real), asset bundles listing asset names, the cache and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		byte[] _bytes;
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { _bytes = bytes ?? new byte[0]; }
		public string text { get { return WWW.Decode(_bytes); } }
		public override string ToString() { return text; }
	}

	/// <summary>Fetches at once when made: http(s):// with a web client, file:// and plain paths from disk. Done (progress 1) from then on.</summary>
	public class WWW {
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		byte[] _bytes = new byte[0];
		public string url { get; private set; }
		public string error { get; private set; }
		public float progress { get { return 1f; } }
		public string text { get { return Decode(_bytes); } }

		public WWW(string url) { Fetch(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		void Fetch(string address) {
			url = address;
			try {
				if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
					var req = new HttpRequestMessage(HttpMethod.Get, address);
					using (var resp = http.SendAsync(req).GetAwaiter().GetResult()) {
						_bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				} else {
					string path = address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(address.Substring(7)) : address;
					if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
					if (File.Exists(path)) _bytes = File.ReadAllBytes(path);
					else error = "Couldn't open file " + path;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal static string Decode(byte[] b) {
			if (b == null) return "";
			var s = Encoding.UTF8.GetString(b);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
		AssetBundle _bundle;
		/// <summary>The fetched file read as a bundle: a plain text list of asset names, one a line.</summary>
		public AssetBundle assetBundle {
			get {
				if (_bundle == null && error == null) _bundle = AssetBundle.FromBytes(_bytes, Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).LocalPath : url));
				return _bundle;
			}
		}
	}

	/// <summary>Lists asset names; loading one gives a blank placeholder of that name (a prefab template for GameObjects).</summary>
	public class AssetBundle : Object {
		List<string> names = new List<string>();
		Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		internal static AssetBundle FromBytes(byte[] bytes, string name) {
			var b = new AssetBundle { name = name };
			b.names = WWW.Decode(bytes).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
			return b;
		}

		public string[] GetAllAssetNames() { return names.ToArray(); }
		string Match(string name) {
			return names.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
				?? names.FirstOrDefault(n => string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase));
		}

		public Object Load(string name) {
			var full = Match(name);
			if (full == null) return null;
			if (loaded.TryGetValue(full, out var o) && o != null) return o;
			o = Host.Prefab(Path.GetFileNameWithoutExtension(full));
			loaded[full] = o;
			return o;
		}
	}

	/// <summary>Nothing is ever cached.</summary>
	public static class Caching {
		public static bool IsVersionCached(string url, int version) { return false; }
	}

	/// <summary>Loads text assets from the Resources folder next to the program (path without extension; .xml, .txt).</summary>
	public static class Resources {
		static readonly string[] exts = { ".xml", ".txt" };
		public static T Load<T>(string path) where T : Object {
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (var e in exts) {
				var f = Path.Combine(root, path + e);
				if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) } as T;
			}
			return null;
		}
	}
}
