/*
 * Drives the ranking screens, the request handling and the picture loading against local HTTP
 * servers. StartServer and Serve supply the game data, and Listen adds a listener that returns a
 * fixed body to every request and counts the requests in hits. Data builds the world-ranking
 * reply; Row finds a filled row in the best list by its nickname; Thumbnail reads that row's
 * texture. Most tests open the ranking through the first menu row, wait for the loading bar to
 * clear and then inspect labels, popups and textures.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    const string MenuRow0 = "Main/WorldRank_Panel/Center_List/Grid/Center_Row[0]";
    const string BestGrid = "WorldRank/WorldRanking_Panel/Best_List/Grid";
    const string Picture = "PrefabRoot/Picture_Load/Contents";
    /// <summary>
    /// The label shown whenever a my-rank reply does not count as a success.
    /// </summary>
    const string NoRank = "아직 등록된 순위가 없습니다.";
    /// <summary>
    /// Incremented from the listener's thread through Interlocked; xUnit creates a new instance for
    /// each test, so each test starts at 0.
    /// </summary>
    int hits;

    /// <summary>
    /// Scores fall from 900 by index, so the first tuple scores 900, the second 899, and the order
    /// of the arguments is the rank order.
    /// </summary>
    static string Data(params (string nick, string image, string small)[] best) =>
        "{\"accounts\":[],\"fame\":[],\"best\":[" + string.Join(",", best.Select((e, i) =>
            $"{{\"p_score\":\"{900 - i}\",\"p_update_date\":\"d\",\"p_nick\":\"{e.nick}\",\"p_image\":\"{e.image}\",\"p_image_small\":\"{e.small}\",\"p_font_type\":\"0\"}}")) + "]}";

    static Texture Thumbnail(Transform row) => row.Find("Picture_btn").Find("Image_Texture").GetComponent<UITexture>().mainTexture;

    /// <summary>
    /// Inactive rows are skipped, and Single fails if the nickname is absent or appears twice.
    /// </summary>
    static Transform Row(string nick) =>
        Find(BestGrid).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.Find("Label2").GetComponent<UILabel>().text == nick);

    // A loopback port where nothing listens.
    static int FreePort()
    {
        // Port 0 lets the system pick a free port; the probe is then stopped so nothing listens
        // there.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // A loopback listener that answers every request with this body and counts the requests.
    HttpListener Listen(byte[] body)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + FreePort() + "/");
        listener.Start();
        // The same body goes back whatever the path; once the listener is stopped or disposed,
        // GetContext throws and the catch ends the loop.
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    HttpListenerContext ctx = listener.GetContext();
                    Interlocked.Increment(ref hits);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
                catch (Exception) { return; }
            }
        });
        return listener;
    }

    void OpenRanking()
    {
        Frames(1);
        Run("tap " + MenuRow0 + " PressButton_Accept");
        RunUntil(() => !Loading);
        // Two frames let the reply fill the list after the loading bar clears.
        Frames(2);
    }

    [Fact]
    public void LoadingBarBlocksBackUntilTheReplyFillsTheList()
    {
        StartServer(Data(("a", "", "")));
        Frames(1);
        Run("tap " + MenuRow0 + " PressButton_Accept");
        Assert.True(Loading);
        // Back while loading leaves the panel open, and a Back after the list fills closes it.
        Back();
        Assert.True(Shown("WorldRank/WorldRanking_Panel"));
        RunUntil(() => !Loading);
        Frames(2);
        Assert.Equal("1위", Row("a").Find("Label1").GetComponent<UILabel>().text);
        Back();
        Assert.False(Shown("WorldRank/WorldRanking_Panel"));
    }

    /// <summary>
    /// Only result 1 shows the rank and score text; result 0, result -1 and a reply with no result
    /// all show the no-rank label.
    /// </summary>
    [Theory]
    [InlineData("{\"result\":1,\"p_rank\":\"5\",\"p_score\":\"100\"}", "나의 순위 5위\n최고 100점")]
    [InlineData("{\"result\":0}", NoRank)]
    [InlineData("{\"result\":-1}", NoRank)]
    [InlineData("{\"rank\":3}", NoRank)]
    public void OnlyAPositiveResultIsSuccess(string reply, string shown)
    {
        using HttpListener listener = Listen(Encoding.UTF8.GetBytes(reply));
        // Every request now goes to this listener.
        GlobalVars.Gweburl = listener.Prefixes.Single();
        Frames(1);
        GameHttpResult_Scr.instance.World_My_Rank_Http(3);
        RunUntil(() => Shown("WorldRank/Rank_Popup1"));
        Assert.Equal(shown, Label("WorldRank/Rank_Popup1/Label1"));
        Assert.False(Loading);
    }

    [Fact]
    public void ReplyThatIsNotJsonShowsItsPopup()
    {
        using HttpListener listener = Listen(Encoding.UTF8.GetBytes("<html>busy</html>"));
        GlobalVars.Gweburl = listener.Prefixes.Single();
        Frames(1);
        GameHttpResult_Scr.instance.World_My_Rank_Http(3);
        RunUntil(() => !Loading);
        Frames(2);
        // A body that is not JSON shows the error popup instead of the rank popup, and Back then
        // empties PrefabRoot.
        Assert.Equal("서버에서 데이터를 가져 오지 못했습니다.", Label("PrefabRoot/Popup_Game1/Contents/content_label"));
        Assert.False(Shown("WorldRank/Rank_Popup1"));
        Back();
        Assert.Empty(Find("PrefabRoot").transform.Cast<Transform>());
    }

    [Fact]
    public void NoConnectionOffersARetryThatSendsTheRequestAgain()
    {
        // Nothing listens on this port yet, so the first request fails to connect.
        int port = FreePort();
        GlobalVars.Gweburl = "http://127.0.0.1:" + port + "/game/bp/";
        OpenRanking();
        // The failure leaves the best list empty and shows the second game popup with btn3
        // visible.
        Assert.Equal(80, GlobalVars.Gpopup_num);
        Assert.Equal("서버 연결 실패", Label("PrefabRoot/Popup_Game2/Contents/title_label"));
        Assert.True(Shown("PrefabRoot/Popup_Game2/Contents/btn3"));
        Assert.Empty(GlobalVars.Gworld_best_List);

        // Serving on the same port lets the retry through btn2 reach a live server.
        Serve(Data(("a", "", "")), port);
        Run("tap PrefabRoot/Popup_Game2/Contents/btn2 Popup_Accept");
        RunUntil(() => !Loading);
        Frames(2);
        Assert.Equal("1위", Row("a").Find("Label1").GetComponent<UILabel>().text);
        Assert.Empty(Find("PrefabRoot").transform.Cast<Transform>());
    }

    [Fact]
    public void UploadedPictureIsServedBackByteForByte_AMissingFileBlocksNoLaterRequest()
    {
        StartServer(Data());
        // Zero, CR LF and 255 bytes would be altered by any text or line-ending conversion of the
        // upload.
        byte[] bytes = { 9, 0, 13, 10, 255, 45, 45 };
        GlobalVars.Gupload_pic_path = Path.Combine(dataDir, "me.png");
        Frames(1);
        // A missing file throws straight away, and the next request afterwards still succeeds.
        Assert.Throws<FileNotFoundException>(() => GameMgr.instance.GetHttpRequest_Data(2, GlobalVars.Gweburl + "profile_update.php", new WWWForm(), true, false));
        File.WriteAllBytes(GlobalVars.Gupload_pic_path, bytes);
        WWWForm form = new WWWForm();
        form.AddField("p_account_id", "me7");
        GameMgr.instance.GetHttpRequest_Data(2, GlobalVars.Gweburl + "profile_update.php", form, true, false);
        RunUntil(() => GameMgr.instance.ResultJson_Data != null);
        Assert.True(GameMgr.instance.http_result_success_chk);

        Texture2D served = null;
        // The picture is fetched by the posted p_account_id plus ".png", showing it was stored
        // under that name.
        GameMgr.instance.StartCoroutine(GameMgr.instance.Load_GetTexture(GlobalVars.Gweburl_upload_url + "me7.png", 0, (t, i) => served = t));
        RunUntil(() => served != null);
        Assert.Equal(bytes, served.bytes);
    }

    [Fact]
    public void ThumbnailIsDownloadedOrThePlaceholderShown()
    {
        StartServer(Data(("a", "", "a.png"), ("b", "", "")));
        OpenRanking();
        RunUntil(() => Thumbnail(Row("a")) != null);
        Assert.Equal("a.png", Thumbnail(Row("a")).name);
        Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)Thumbnail(Row("a"))).bytes);
        // A row with an empty small image gets the placeholder texture.
        Assert.Equal("Noimage/world_pic3", Thumbnail(Row("b")).name);
    }

    [Fact]
    public void SameThumbnailAddressIsDownloadedOnce()
    {
        // All three rows share one address, and a separate listener counts how many times it is
        // fetched.
        StartServer(Data(("a", "", "x.png"), ("b", "", "x.png"), ("c", "", "x.png")));
        using HttpListener pictures = Listen(new byte[] { 7 });
        GlobalVars.Gweburl_upload_url = pictures.Prefixes.Single();
        OpenRanking();
        RunUntil(() => new[] { "a", "b", "c" }.All(n => Thumbnail(Row(n)) != null));
        Assert.Equal(1, hits);
        // The rows share one texture object.
        Assert.Same(Thumbnail(Row("a")), Thumbnail(Row("c")));

        Back();
        Run("tap " + MenuRow0 + " PressButton_Accept");
        RunUntil(() => !Loading);
        Frames(2);
        Assert.NotNull(Thumbnail(Row("b")));
        // Reopening the ranking makes no new fetch, so the cached texture outlives closing the
        // panel.
        Assert.Equal(1, hits);
    }

    /// <summary>
    /// Cases: a named image loads into the popup; an empty name loads world_pic.png from the
    /// pictures folder; an unserved name leaves no texture and shows the failure text.
    /// </summary>
    [Theory]
    [InlineData("a.png", "a.png", "")]
    [InlineData("", "world_pic.png", "")]
    [InlineData("gone.png", null, "사진을 불러오지 못했습니다.")]
    public void TappedRowShowsItsPictureInThePopup(string image, string texture, string text)
    {
        StartServer(Data(("a", image, "")));
        File.WriteAllBytes(Path.Combine(dataDir, "pictures", "world_pic.png"), new byte[] { 4 });
        OpenRanking();
        Run("tap " + BestGrid + "/Best_Row[0]/Picture_btn PressButton_Accept");
        // The loading text is shown right after the tap, before the picture arrives.
        Assert.Equal("사진을 불러오는 중입니다...", Label(Picture + "/Label"));
        RunUntil(() => Label(Picture + "/Label") != "사진을 불러오는 중입니다...");
        Assert.Equal(text, Label(Picture + "/Label"));
        Assert.Equal(texture, Find(Picture + "/Picture").GetComponent<UITexture>().mainTexture?.name);
        Back();
        // Back removes the popup from PrefabRoot.
        Assert.DoesNotContain(Find("PrefabRoot").transform.Cast<Transform>(), t => t.name == "Picture_Load");
    }
}
