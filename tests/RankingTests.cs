/*
 * Tests the world-rank screens against Stubs.GameServer, which each test starts with its own JSON.
 * Data, Best and Month build that JSON, and Open taps a menu row and waits until the loading
 * overlay is gone. The rows of each list are read from the grid by position: sorted by descending
 * y, with each row 120 units below the one above. This lets the tests check both content and
 * recycling while dragging. The tests also check which buttons the Back key, a drag and a release
 * switch off or on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RankingTests : GameTest
{
    const string Menu = "Main/WorldRank_Panel/Center_List";
    const string BestGrid = "WorldRank/WorldRanking_Panel/Best_List/Grid";
    const string FameGrid = "WorldRank/WorldFame_Panel/Fame_List/Grid";
    /// <summary>
    /// The [n] in a path selects the n-th child of that name's parent.
    /// </summary>
    const string ComuRow = "WorldRank/World_Commu_List_Panel/Comu_List/Grid/Comu_Row[0]";
    const string CommentRow = "WorldRank/World_Comu_Contents_Panel/Comment_List/Grid/Comment_Row[0]";

    /// <summary>
    /// With no arguments all three arrays are empty.
    /// </summary>
    static string Data(string best = "", string fame = "", string accounts = "") =>
        $"{{\"accounts\":[{accounts}],\"best\":[{best}],\"fame\":[{fame}]}}";

    /// <summary>
    /// Entry i gets score 1000 - i, nick n{i} and date d{i}, and only entry 1 takes the font.
    /// Best(2, "1") gives 999/n1/d1 with font 1 and 998/n2/d2 with font 0.
    /// </summary>
    static string Best(int count, string font = "0") => string.Join(",", Enumerable.Range(1, count).Select(i =>
        $"{{\"p_score\":\"{1000 - i}\",\"p_update_date\":\"d{i}\",\"p_nick\":\"n{i}\",\"p_image\":\"\",\"p_image_small\":\"\",\"p_font_type\":\"{(i == 1 ? font : "0")}\"}}"));

    /// <summary>
    /// Each place is "nick:score" and fills first to fifth in turn; a sixth place would index past
    /// the five keys and throw. Month(8, "0", "a:1") gives month 8 with first place a and score 1.
    /// </summary>
    static string Month(int month, string font, params string[] places)
    {
        string[] keys = { "first", "second", "third", "fourth", "fifth" };
        return $"{{\"p_id\":\"{month}\",\"p_year\":\"2026\",\"p_month\":\"{month}\",\"p_first_font\":\"{font}\"" + string.Concat(places.Select((p, i) =>
            $",\"p_{keys[i]}_nick\":\"{p.Split(':')[0]}\",\"p_{keys[i]}_score\":\"{p.Split(':')[1]}\"")) + "}";
    }

    // The grid's active rows, top to bottom.
    static Transform[] Rows(string grid) =>
        Find(grid).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderByDescending(t => t.localPosition.y).ToArray();

    /// <summary>
    /// The index counts every child, hidden ones too, so the path points at the same row Rows
    /// returned.
    /// </summary>
    static string PathOf(string grid, Transform row) =>
        $"{grid}/{row.name}[{Find(grid).transform.Cast<Transform>().ToList().IndexOf(row)}]";

    static string Text(Transform row, string label) => row.Find(label).GetComponent<UILabel>().text;

    /// <summary>
    /// Two frames after loading ends let the opened panel fill its rows before the checks.
    /// </summary>
    static void Open(int menuRow)
    {
        Frames(1);
        Run($"tap {Menu}/Grid/Center_Row[{menuRow}] PressButton_Accept");
        RunUntil(() => !Loading);
        Frames(2);
    }

    /// <summary>
    /// Each menu row opens its panel. Back closes every panel but the community list, and it never
    /// opens the quit popup.
    /// </summary>
    [Theory]
    [InlineData(0, "전체랭킹", "WorldRanking_Panel", true)]
    [InlineData(1, "명예의 전당", "WorldFame_Panel", true)]
    [InlineData(2, "커뮤니티", "World_Commu_List_Panel", false)]
    [InlineData(3, "도움말", "WorldHelp_Panel", true)]
    public void MenuRowOpensItsPanelWithItsBackKey(int row, string caption, string panel, bool backCloses)
    {
        // The second argument is the fame array.
        StartServer(Data(Best(1), Month(8, "0", "a:1", "b:1", "c:1", "d:1", "e:1")));
        Open(row);
        Assert.Equal(caption, Label($"{Menu}/Grid/Center_Row[{row}]/Label1"));
        Assert.True(Shown("WorldRank/" + panel));
        Back();
        Assert.Equal(!backCloses, Shown("WorldRank/" + panel));
        Assert.Empty(Find("PrefabRoot").transform.Cast<Transform>());
    }

    [Fact]
    public void SetFocusButtonsScrollTheMenu()
    {
        Frames(2);
        Transform list = Find(Menu).transform;
        // SetFocus20 scrolls the menu away from 0, and SetFocus10 returns it to 0 with the first
        // row on top.
        Run("tap Main/WorldRank_Panel PressButton_SetFocus20");
        Assert.NotEqual(0f, list.localPosition.y);
        Run("tap Main/WorldRank_Panel PressButton_SetFocus10");
        Assert.Equal(0f, list.localPosition.y);
        Assert.Equal("전체랭킹", Text(Rows(Menu + "/Grid")[0], "Label1"));
    }

    [Fact]
    public void BestRowsShowRankNickScoreDateAndFontColour()
    {
        StartServer(Data(Best(2, font: "1")));
        Open(0);
        Transform[] rows = Rows(BestGrid);
        Assert.Equal(new[] { "1위", "n1", "999", "d1" }, new[] { "Label1", "Label2", "Label3", "Label4" }.Select(l => Text(rows[0], l)));
        // Font 1 colours the nick (152, 90, 227)/255, and font 0 leaves it black.
        Assert.Equal(new Color(152f / 255f, 90f / 255f, 227f / 255f), rows[0].Find("Label2").GetComponent<UILabel>().color);
        Assert.Equal("2위", Text(rows[1], "Label1"));
        Assert.Equal(new Color(0f, 0f, 0f), rows[1].Find("Label2").GetComponent<UILabel>().color);
    }

    /// <summary>
    /// Three entries give three list rows. A fourth adds an own-rank row at the bottom, which shows
    /// My_Best_Btn in place of Picture_btn.
    /// </summary>
    [Theory]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void OwnRankRowComesFromFourEntries(int entries, bool ownRow)
    {
        StartServer(Data(Best(entries)));
        Open(0);
        Transform[] rows = Rows(BestGrid);
        Assert.Equal(ownRow ? entries + 1 : entries, rows.Length);
        Assert.Equal(ownRow, rows.Last().Find("My_Best_Btn").gameObject.activeSelf);
        Assert.NotEqual(ownRow, rows.Last().Find("Picture_btn").gameObject.activeSelf);
    }

    /// <summary>
    /// acc2 is the account whose nick is n2, the second entry with 1000 - 2 = 998 points. An
    /// unknown account gets the text that it has no rank.
    /// </summary>
    [Theory]
    [InlineData("acc2", "나의 순위 2위\n최고 998점")]
    [InlineData("stranger", "아직 등록된 순위가 없습니다.")]
    public void OwnRankButtonShowsThePlayersRankOrThatThereIsNone(string account, string text)
    {
        StartServer(Data(Best(4), accounts: "{\"p_account_id\":\"acc2\",\"p_nick\":\"n2\"}"));
        PlayerPrefs.SetString("User_Account_Id", account);
        Open(0);
        Run($"tap {PathOf(BestGrid, Rows(BestGrid).Last())}/My_Best_Btn MyRank_Best_Btn_Open");
        RunUntil(() => Shown("WorldRank/Rank_Popup1"));
        Assert.Equal(text, Label("WorldRank/Rank_Popup1/Label1"));
        Back();
        Assert.False(Shown("WorldRank/Rank_Popup1"));
        Assert.True(Shown("WorldRank/WorldRanking_Panel"));
    }

    /// <summary>
    /// A reply with an empty best array must clear a stale entry already in the global list.
    /// </summary>
    [Fact]
    public void FailedBestListReplyEmptiesTheList()
    {
        StartServer(Data());
        GlobalVars.Gworld_best_List.Add(new world_best_entry { p_nick = "stale", p_score = "1", p_font_type = "0" });
        Open(0);
        Assert.Empty(GlobalVars.Gworld_best_List);
        Assert.Empty(Rows(BestGrid));
    }

    /// <summary>
    /// After dragging 20 entries by 600, rows are reused lower down. A row at y = -1440 is place
    /// 1440 / 120 + 1 = 13 and must show 13위 and n13.
    /// </summary>
    [Fact]
    public void DraggingALongListRecyclesRowsWithTheirRanks()
    {
        StartServer(Data(Best(20)));
        Open(0);
        Run($"drag {BestGrid}/Best_Row[0] 600");
        Transform[] rows = Rows(BestGrid);
        Assert.Contains(rows, r => Text(r, "Label1") == "13위");
        Assert.All(rows, r =>
        {
            int rank = (int)(-r.localPosition.y / 120) + 1;
            Assert.Equal(rank + "위", Text(r, "Label1"));
            Assert.Equal("n" + rank, Text(r, "Label2"));
        });
    }

    /// <summary>
    /// RefreshAll is called by reflection with a count that may differ from the data. A place of 12
    /// or more has an empty caption. Places 0 to 11 read "(i + 1)위" for best, or month 12 - i for
    /// fame.
    /// </summary>
    [Theory]
    [InlineData(0, BestGrid)]
    [InlineData(1, FameGrid)]
    public void RefreshAllFillsTheWindowWhenTheListGrowsAndPullsItBackWhenItShrinks(int menuRow, string grid)
    {
        StartServer(Data(Best(12), string.Join(",", Enumerable.Range(1, 12).Select(m => Month(m, "0", "a:1")))));
        Open(menuRow);
        Func<int, string> caption = i => i >= 12 ? "" : menuRow == 0 ? $"{i + 1}위" : $"2026년 {12 - i}월 Top5";
        UIScrollView view = Find(grid).transform.parent.GetComponent<UIScrollView>();
        int[] RefreshAll(int count)
        {
            view.GetType().GetMethod("RefreshAll").Invoke(view, new object[] { count });
            Frames(2);
            Transform[] rows = Rows(grid);
            // Rounding absorbs small offsets, so a row at y = -119.8 counts as place 1.
            int Place(Transform r) => (int)Math.Round(-r.localPosition.y / 120);
            Assert.All(rows, r => Assert.Equal(caption(Place(r)), Text(r, "Label1")));
            int[] shown = rows.Select(Place).ToArray();
            Assert.Equal(shown.Length, shown.Distinct().Count());
            return shown;
        }

        // A count of 13 fills a window of nine rows (places 0 to 8). After a drag the window
        // reaches place 12. Shrinking to 10 pulls it back to places 1 to 9, ending at the last
        // row.
        Assert.Equal(2, RefreshAll(2).Length);
        Assert.Equal(Enumerable.Range(0, 9), RefreshAll(13).OrderBy(i => i));
        Run($"drag {PathOf(grid, Rows(grid)[0])} 600");
        Assert.Contains(12, RefreshAll(13));
        Assert.Equal(Enumerable.Range(1, 9), RefreshAll(10).OrderBy(i => i));
    }

    /// <summary>
    /// Months arrive as 8, 10, 9 and are shown newest first. Font 1 wraps the first nick in
    /// [985ae3], the same 152/90/227 purple as the best list. Only the newest row gets the
    /// last-month caption. Tapping a row shows its five places in Rank_Popup2.
    /// </summary>
    [Fact]
    public void FameRowsShowEachMonthsFirstPlaceAndATapShowsItsTopFive()
    {
        StartServer(Data(fame: string.Join(",",
            Month(8, "0", "x:1", "y:1", "z:1", "w:1", "v:1"),
            Month(10, "1", "별빛:1250", "b:900", "c:800", "d:700", "e:600"),
            Month(9, "0", "바람:1320", "b:900", "c:800", "d:700", "e:600"))));
        Open(1);
        Transform[] rows = Rows(FameGrid);
        Assert.Equal(3, rows.Length);
        Assert.Equal("2026년 10월 Top5", Text(rows[0], "Label1"));
        Assert.Equal("[888688]1위 [-][985ae3]별빛[-][888688]님 1250점[-]", Text(rows[0], "Label2"));
        Assert.Equal("- 지난달 순위", Text(rows[0], "Label3"));
        Assert.Equal("[888688]1위 바람님 1320점[-]", Text(rows[1], "Label2"));
        Assert.Equal("", Text(rows[1], "Label3"));

        Run($"tap {PathOf(FameGrid, rows[1])} PressButton_Accept");
        Assert.Equal("2026년 9월 Top5", Label("WorldRank/Rank_Popup2/Label1"));
        Assert.Equal("1위 바람 1320점", Label("WorldRank/Rank_Popup2/Label2"));
        Assert.Equal("5위 e 600점", Label("WorldRank/Rank_Popup2/Label6"));
        Back();
        Assert.False(Shown("WorldRank/Rank_Popup2"));
        Assert.True(Shown("WorldRank/WorldFame_Panel"));
    }

    /// <summary>
    /// With no months, one notice row shows the current month. Its collider and button stay off
    /// even after a drag and release, a tap is refused and no own-fame button appears.
    /// </summary>
    [Fact]
    public void EmptyHallOfFameShowsOneNoticeRowThatTakesNoTaps()
    {
        StartServer(Data());
        Open(1);
        Transform row = Assert.Single(Rows(FameGrid));
        Assert.Equal($"{DateTime.Now:yyyy}년 {DateTime.Now.Month}월 Top5", Text(row, "Label1"));
        Assert.False(row.GetComponent<BoxCollider2D>().enabled);
        string path = PathOf(FameGrid, row);
        Run($"drag {path} 0");
        Run($"release {path}");
        Assert.False(row.GetComponent<UIButton>().enabled);
        Assert.Contains("switched off", Run($"tap {path} PressButton_Accept"));
        Assert.False(row.Find("My_Fame_Btn").gameObject.activeSelf);
    }

    /// <summary>
    /// A drag switches the month row's button off, so the tap is refused; after release the same
    /// tap opens the top-five popup.
    /// </summary>
    [Fact]
    public void DraggingAMonthRowSwitchesItsButtonOffUntilRelease()
    {
        StartServer(Data(fame: Month(8, "0", "a:5", "b:4", "c:3", "d:2", "e:1")));
        Open(1);
        string path = PathOf(FameGrid, Rows(FameGrid)[0]);
        Run($"drag {path} 0");
        Assert.Contains("switched off", Run($"tap {path} PressButton_Accept"));
        Assert.False(Shown("WorldRank/Rank_Popup2"));
        Run($"release {path}");
        Run($"tap {path} PressButton_Accept");
        Assert.True(Shown("WorldRank/Rank_Popup2"));
    }

    /// <summary>
    /// Places are counted first and best score second. B places 2nd, 2nd, 1st, 1st (4 times, best
    /// 900) and A places 3rd, 3rd, 2nd, 2nd (4 times, best 500), so B ranks above A. C has only 2
    /// places despite 2000 and is third. A nick with no places gets the no-record text.
    /// </summary>
    [Theory]
    [InlineData("B", "명예의 전당 1위\n4회 선정, 최고 900점")]
    [InlineData("A", "명예의 전당 2위\n4회 선정, 최고 500점")]
    [InlineData("C", "명예의 전당 3위\n2회 선정, 최고 2000점")]
    [InlineData("nobody", "명예의 전당 기록이 없습니다.")]
    public void OwnFamePlaceCountsPlacesThenBestScore(string nick, string text)
    {
        StartServer(Data(fame: string.Join(",",
            Month(1, "0", "C:2000", "B:900", "A:500", "x1:10", "x2:10"),
            Month(2, "0", "C:1000", "B:800", "A:400", "x3:10", "x4:10"),
            Month(3, "0", "B:700", "A:300", "x5:10", "x6:10", "x7:10"),
            Month(4, "0", "B:600", "A:200", "x8:10", "x9:10", "x10:10")), accounts: $"{{\"p_account_id\":\"me\",\"p_nick\":\"{nick}\"}}"));
        // The own place is looked up through this account id, whose nick comes from the accounts
        // array.
        GlobalVars.Gaccount_id = "me";
        Open(1);
        Transform own = Rows(FameGrid).Last();
        Run($"tap {PathOf(FameGrid, own)}/My_Fame_Btn MyRank_Fame_Btn_Open");
        Assert.Equal(text, Label("WorldRank/Rank_Popup1/Label1"));
        Back();
        Assert.False(Shown("WorldRank/Rank_Popup1"));
    }

    [Fact]
    public void CommunityRowOpensTheCommunityContents()
    {
        // No StartServer call: the community list opens here without test data.
        Open(2);
        Run($"tap {ComuRow} PressButton_Accept");
        Assert.True(Shown("WorldRank/World_Comu_Contents_Panel"));
    }

    [Fact]
    public void DraggingTheCommunityRowSwitchesItsButtonOffUntilRelease()
    {
        Open(2);
        Run($"drag {ComuRow} 0");
        Assert.Contains("switched off", Run($"tap {ComuRow} PressButton_Accept"));
        Assert.False(Shown("WorldRank/World_Comu_Contents_Panel"));
        Run($"release {ComuRow}");
        Assert.True(Find(ComuRow).GetComponent<UIButton>().enabled);
    }

    static void OpenComments()
    {
        Open(2);
        Run($"tap {ComuRow} PressButton_Accept");
        Frames(2);
    }

    [Fact]
    public void DraggingACommentSwitchesItsDeleteButtonOffUntilRelease()
    {
        OpenComments();
        Run($"drag {CommentRow} 0");
        Assert.False(Find(CommentRow + "/Del_btn").GetComponent<UIButton>().enabled);
        Run($"release {CommentRow}");
        Assert.True(Find(CommentRow + "/Del_btn").GetComponent<UIButton>().enabled);
    }

    /// <summary>
    /// Stands in for the comment manager: Initialize points the row at this object, and the row
    /// calls Comment_On_Accept on it by name with the row index.
    /// </summary>
    class AcceptSpy : MonoBehaviour
    {
        public int accepted = -1;
        void Comment_On_Accept(int index) => accepted = index;
    }

    // Comment_On_Accept has no visible effect: the row's lookup name must match a handler on the manager.
    [Fact]
    public void CommentAcceptReachesTheManagersHandler()
    {
        OpenComments();
        AcceptSpy spy = new GameObject("spy").AddComponent<AcceptSpy>();
        Find(CommentRow).GetComponent<Comment_Contents>().Initialize(spy, 0, new object[] { 0 });
        Run($"tap {CommentRow} PressButton_Accept");
        Assert.Equal(0, spy.accepted);
        // The real manager must declare a method of the same name, or taps on real rows would
        // reach nothing.
        Assert.NotNull(typeof(Comment_Manager).GetMethod("Comment_On_Accept", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public));
    }
}
