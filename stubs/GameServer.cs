// Stand-in for the game's HTTP server (world_best_list.php, world_fame_list.php, world_my_best.php,
// profile_update.php, upload/<name> and world_pic.png), served in-process on 127.0.0.1 from a JSON data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
	public sealed class GameServer : IDisposable
	{
		private const string BasePath = "/game/bp/";
		private readonly string dataFile;
		private readonly string picturesFolder;
		private HttpListener listener;
		private JArray accounts, best, fame;

		public GameServer(string dataFile, string picturesFolder)
		{
			this.dataFile = dataFile;
			this.picturesFolder = picturesFolder;
		}

		public string BaseUrl { get; private set; }

		public void Start()
		{
			JObject data = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(dataFile),
				new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
			accounts = data["accounts"] as JArray ?? new JArray();
			fame = data["fame"] as JArray ?? new JArray();
			// Score descending (ties keep file order), each with its 1-based place in p_rank.
			best = new JArray((data["best"] as JArray ?? new JArray()).OfType<JObject>()
				.OrderByDescending(e => Score(e))
				.Select((e, i) => { JObject c = (JObject)e.DeepClone(); c["p_rank"] = (i + 1).ToString(CultureInfo.InvariantCulture); return c; }));

			for (int attempt = 0; ; attempt++)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				HttpListener l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try { l.Start(); }
				catch (HttpListenerException) when (attempt < 5) { l.Close(); continue; }
				listener = l;
				BaseUrl = "http://127.0.0.1:" + port + BasePath;
				break;
			}
			HttpListener started = listener;
			Task.Run(() => AcceptLoop(started));
		}

		public void Dispose()
		{
			HttpListener l = listener;
			listener = null;
			if (l != null) l.Close();
		}

		private void AcceptLoop(HttpListener l)
		{
			while (l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception) { return; } // stopped
				Task.Run(() => Handle(ctx));
			}
		}

		private void Handle(HttpListenerContext ctx)
		{
			try
			{
				string path = ctx.Request.Url.AbsolutePath;
				string method = ctx.Request.HttpMethod;
				// Pictures: uploads under upload/, and the default world_pic.png at the base.
				if (method == "GET" && path.StartsWith(BasePath + "upload/", StringComparison.Ordinal))
					ServePicture(ctx, Uri.UnescapeDataString(path.Substring((BasePath + "upload/").Length)));
				else if (method == "GET" && path == BasePath + "world_pic.png")
					ServePicture(ctx, "world_pic.png");
				else if (method == "POST" && path == BasePath + "world_best_list.php")
					Json(ctx, best.Count > 0 ? new JObject { ["result"] = 1, ["list"] = best } : Fail());
				else if (method == "POST" && path == BasePath + "world_fame_list.php")
					Json(ctx, fame.Count > 0 ? new JObject { ["result"] = 1, ["list"] = fame } : Fail());
				else if (method == "POST" && path == BasePath + "world_my_best.php")
					Json(ctx, MyBest(ReadForm(ctx.Request, null)));
				else if (method == "POST" && path == BasePath + "profile_update.php")
					Json(ctx, ProfileUpdate(ctx.Request));
				else
					Status(ctx, 404);
			}
			catch (Exception)
			{
				try { Status(ctx, 500); } catch (Exception) { }
			}
		}

		private JObject MyBest(Dictionary<string, string> form)
		{
			form.TryGetValue("p_account_id", out string id);
			JToken account = accounts.FirstOrDefault(a => (string)a["p_account_id"] == id);
			if (id == null || account == null) return Fail();
			string nick = (string)account["p_nick"];
			JToken entry = best.FirstOrDefault(e => (string)e["p_nick"] == nick);
			if (entry == null) return Fail();
			return new JObject { ["result"] = 1, ["p_rank"] = entry["p_rank"], ["p_score"] = entry["p_score"], ["p_nick"] = nick };
		}

		private JObject ProfileUpdate(HttpListenerRequest request)
		{
			Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
			Dictionary<string, string> form = ReadForm(request, files);
			form.TryGetValue("p_account_id", out string id);
			if (!files.TryGetValue("p_file1", out byte[] bytes) || !SafeName(id)) return Fail();
			string name = id + ".png";
			Directory.CreateDirectory(picturesFolder);
			File.WriteAllBytes(Path.Combine(picturesFolder, name), bytes);
			return new JObject { ["result"] = 1, ["p_image"] = name };
		}

		private void ServePicture(HttpListenerContext ctx, string name)
		{
			string file = SafeName(name) ? Path.Combine(picturesFolder, name) : null;
			if (file == null || !File.Exists(file)) { Status(ctx, 404); return; }
			byte[] bytes = File.ReadAllBytes(file);
			ctx.Response.ContentType = "image/png";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		private static bool SafeName(string name)
		{
			return !string.IsNullOrEmpty(name) && !name.Contains('/') && !name.Contains('\\') && !name.Contains("..")
				&& name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		private static long Score(JObject entry)
		{
			long.TryParse((string)entry["p_score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out long s);
			return s;
		}

		private static JObject Fail()
		{
			return new JObject { ["result"] = 0 };
		}

		private static void Json(HttpListenerContext ctx, JObject body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
			ctx.Response.ContentType = "application/json";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		private static void Status(HttpListenerContext ctx, int code)
		{
			ctx.Response.StatusCode = code;
			ctx.Response.ContentLength64 = 0;
			ctx.Response.Close();
		}

		// Text fields of a form-urlencoded or multipart body; multipart file parts go to files (exact bytes).
		private static Dictionary<string, string> ReadForm(HttpListenerRequest request, Dictionary<string, byte[]> files)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			MemoryStream ms = new MemoryStream();
			request.InputStream.CopyTo(ms);
			byte[] body = ms.ToArray();
			string type = request.ContentType ?? "";

			if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			{
				string boundary = HeaderParam(type, "boundary");
				if (string.IsNullOrEmpty(boundary)) return fields;
				byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
				// Prepend CRLF so the first delimiter looks like the others.
				byte[] data = new byte[body.Length + 2];
				data[0] = (byte)'\r'; data[1] = (byte)'\n';
				Buffer.BlockCopy(body, 0, data, 2, body.Length);
				int pos = IndexOf(data, delimiter, 0);
				while (pos >= 0)
				{
					int start = pos + delimiter.Length;
					if (start + 2 > data.Length || (data[start] == '-' && data[start + 1] == '-')) break; // closing delimiter
					int headersStart = IndexOf(data, Encoding.ASCII.GetBytes("\r\n"), start) + 2;
					int headersEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
					if (headersStart < 2 || headersEnd < 0) break;
					int contentStart = headersEnd + 4;
					int next = IndexOf(data, delimiter, contentStart);
					if (next < 0) break;
					string headers = Encoding.UTF8.GetString(data, headersStart, headersEnd - headersStart);
					string disposition = headers.Split("\r\n").FirstOrDefault(h => h.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase)) ?? "";
					string name = HeaderParam(disposition, "name");
					byte[] content = data.AsSpan(contentStart, next - contentStart).ToArray();
					if (name != null)
					{
						if (HeaderParam(disposition, "filename") != null) { if (files != null) files[name] = content; }
						else fields[name] = Encoding.UTF8.GetString(content);
					}
					pos = next;
				}
			}
			else
			{
				foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					int eq = pair.IndexOf('=');
					string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
					fields[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			}
			return fields;
		}

		// Value of `name=value` or `name="value"` in a header such as Content-Type or Content-Disposition.
		private static string HeaderParam(string header, string name)
		{
			foreach (string piece in header.Split(';'))
			{
				string p = piece.Trim();
				if (p.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
				{
					string v = p.Substring(name.Length + 1);
					return v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v;
				}
			}
			return null;
		}

		private static int IndexOf(byte[] data, byte[] needle, int start)
		{
			int i = data.AsSpan(start).IndexOf(needle);
			return i < 0 ? -1 : start + i;
		}
	}
}
