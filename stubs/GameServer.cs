// Stand-in for the game's HTTP server (world_best_list.php, world_fame_list.php, world_my_best.php,
// profile_update.php, upload/<name> and world_pic.png), on 127.0.0.1 only, answering from a JSON
// data file of accounts, best entries and hall-of-fame months. Runs on ASP.NET Core's own server.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
	public sealed class GameServer : IDisposable
	{
		private const string BasePath = "/game/bp/";
		private readonly string dataFile;
		private readonly string picturesFolder;
		private WebApplication app;
		private JArray accounts, best, fame;

		public GameServer(string dataFile, string picturesFolder)
		{
			this.dataFile = dataFile;
			this.picturesFolder = picturesFolder;
		}

		/// <summary>"http://127.0.0.1:PORT/game/bp/", once started.</summary>
		public string BaseUrl { get; private set; }

		/// <summary>Listens on the port, or on a free one for 0.</summary>
		public void Start(int port = 0)
		{
			JObject data = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(dataFile),
				new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
			accounts = data["accounts"] as JArray ?? new JArray();
			// Newest month first: the game labels row 0 as last month.
			fame = new JArray((data["fame"] as JArray ?? new JArray()).OfType<JObject>()
				.OrderByDescending(e => int.Parse((string)e["p_year"], CultureInfo.InvariantCulture))
				.ThenByDescending(e => int.Parse((string)e["p_month"], CultureInfo.InvariantCulture)));
			// Score descending (ties keep file order), each with its 1-based place in p_rank.
			best = new JArray((data["best"] as JArray ?? new JArray()).OfType<JObject>()
				.OrderByDescending(e => long.Parse((string)e["p_score"], CultureInfo.InvariantCulture))
				.Select((e, i) => { JObject c = (JObject)e.DeepClone(); c["p_rank"] = (i + 1).ToString(CultureInfo.InvariantCulture); return c; }));

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			app = builder.Build();
			app.MapPost(BasePath + "world_best_list.php", async (HttpRequest request) => Reply(List(best, (await request.ReadFormAsync())["p_account_id"])));
			app.MapPost(BasePath + "world_fame_list.php", async (HttpRequest request) => Reply(List(fame, (await request.ReadFormAsync())["p_account_id"])));
			app.MapPost(BasePath + "world_my_best.php", async (HttpRequest request) => Reply(MyBest((await request.ReadFormAsync())["p_account_id"])));
			app.MapPost(BasePath + "profile_update.php", async (HttpRequest request) => Reply(await ProfileUpdate(await request.ReadFormAsync())));
			app.MapGet(BasePath + "upload/{name}", (string name) => Picture(name));
			app.MapGet(BasePath + "world_pic.png", () => Picture("world_pic.png"));
			app.Start();
			BaseUrl = app.Urls.First() + BasePath;
		}

		public void Dispose()
		{
			if (app != null) app.DisposeAsync().AsTask().Wait();
			app = null;
		}

		/// <summary>The list with the requesting account's nick (empty for none), or a fail reply when the list is empty.</summary>
		private JObject List(JArray list, string id)
		{
			if (list.Count == 0) return Fail();
			return new JObject { ["result"] = 1, ["list"] = list, ["p_nick"] = Nick(id) ?? "" };
		}

		/// <summary>The account's place in the best list, or a fail reply.</summary>
		private JObject MyBest(string id)
		{
			string nick = Nick(id);
			JToken entry = nick == null ? null : best.FirstOrDefault(e => (string)e["p_nick"] == nick);
			if (entry == null) return Fail();
			return new JObject { ["result"] = 1, ["p_rank"] = entry["p_rank"], ["p_score"] = entry["p_score"], ["p_nick"] = nick };
		}

		private string Nick(string id)
		{
			return (string)accounts.FirstOrDefault(a => (string)a["p_account_id"] == id)?["p_nick"];
		}

		/// <summary>Keeps the p_file1 picture as "ACCOUNT.png", served under upload/.</summary>
		private async Task<JObject> ProfileUpdate(IFormCollection form)
		{
			IFormFile file = form.Files["p_file1"];
			string name = form["p_account_id"] + ".png";
			if (file == null || !SafeName(name)) return Fail();
			Directory.CreateDirectory(picturesFolder);
			using (FileStream stream = File.Create(Path.Combine(picturesFolder, name)))
				await file.CopyToAsync(stream);
			return new JObject { ["result"] = 1, ["p_image"] = name };
		}

		private IResult Picture(string name)
		{
			string file = Path.Combine(picturesFolder, name);
			return SafeName(name) && File.Exists(file) ? Results.File(File.ReadAllBytes(file), "image/png") : Results.NotFound();
		}

		private static bool SafeName(string name)
		{
			return name.Length > 4 && !name.Contains("..") && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		private static JObject Fail()
		{
			return new JObject { ["result"] = 0 };
		}

		private static IResult Reply(JObject body)
		{
			return Results.Text(body.ToString(Formatting.None), "application/json", Encoding.UTF8);
		}
	}
}
