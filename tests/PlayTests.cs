/*
 * Tests the game play of GamePlay_Scr in two ways. Some tests play whole rounds: they tap
 * GameStart and the six answer buttons and use RunUntil to wait in real time for the countdown,
 * the wall, the fall and the tally. Others write private fields by reflection and call the private
 * steps Process, Diffi_Process and Receive_Medal_cnt directly. This pins the scoring, difficulty
 * and medal bands at exact values. The constructor runs gamesave_information first, so PlayerPrefs
 * that a test sets afterwards survive.
 */
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    const string P = "GamePlay/Game_Play/";
    /// <summary>
    /// With only NonPublic, GetField and GetMethod return null for a public or misspelt name, and
    /// the helpers below then throw NullReferenceException.
    /// </summary>
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    static GamePlay_Scr Play => GamePlay_Scr.instance;
    static void Set(string field, object value) => typeof(GamePlay_Scr).GetField(field, Private).SetValue(Play, value);
    static T Get<T>(string field) => (T)typeof(GamePlay_Scr).GetField(field, Private).GetValue(Play);
    static void Call(string method, params object[] args) => typeof(GamePlay_Scr).GetMethod(method, Private).Invoke(Play, args);
    /// <summary>
    /// Timing fields are set as Now minus a span, which makes that span look already elapsed.
    /// </summary>
    static long Now => GlobalVars.GetCurrentMilliseconds();

    // The first start writes the score list file and clears PlayerPrefs; each test sets its prefs after it.
    public PlayTests() => GameMgr.instance.gamesave_information();

    static void Prefs(params (string key, int value)[] values)
    {
        foreach (var (key, value) in values) PlayerPrefs.SetInt(key, value);
    }

    static void Start()
    {
        Frames(1);
        Run("tap GamePlay GameStart");
    }

    /// <summary>
    /// The wall's sprite name ends in the digit of the correct button; "0" is subtracted from its
    /// last character, so a name ending in 4 gives 4.
    /// </summary>
    static int WallArrives()
    {
        RunUntil(() => Shown(P + "Char_Wall"));
        return Sprite(P + "Char_Wall")[^1] - '0';
    }

    /// <summary>
    /// Tap's output is what the command printed. The tests expect "" for an accepted tap, while a
    /// switched-off button prints text.
    /// </summary>
    static string Tap(int n) => Run($"tap {P}Game_Btn{n} Game_P{n}_Btn");

    /// <summary>
    /// The tally status and the final score label must both hold in the same check.
    /// </summary>
    static void RunToTally(int score, int timeoutMs = 8000) =>
        RunUntil(() => GlobalVars.GAME_STATUS == 5 && Label("GamePlay/Game_Score/Score_Label") == score.ToString(), timeoutMs);

    /// <summary>
    /// The first round waits 100 ms after the wall and taps the right button, which scores 50 and
    /// shows Text_Nice. In the second round a wrong tap comes first, and the right tap after it
    /// still ends in a fall with one vibration. The score of 50 is under 300, so the fall plays
    /// Ani_Scene1. The tally saves the best score and one list entry with one fast answer, and
    /// leaves bronze at its starting 10. It also makes one banner request and one interstitial
    /// request but shows no interstitial.
    /// </summary>
    [Fact]
    public void CorrectTapScoresAndStartsTheNextRound_WrongTapFalls_TallySavesTheBest()
    {
        int vibrations = Handheld.vibrations;
        Start();
        Frames(1);
        Assert.Equal("text_no3", Sprite(P + "Text_Num"));
        RunUntil(() => Sprite(P + "Text_Num") == "text_no2");
        RunUntil(() => Sprite(P + "Text_Num") == "text_no1");
        int wall = WallArrives();
        Assert.False(Shown(P + "Text_Num"));

        Run("wait 100");
        Assert.Equal("", Tap(wall));
        Frames(1);
        Assert.Equal("game_char" + wall, Sprite(P + "Char_Stop"));
        RunUntil(() => Shown(P + "Text_Nice"));
        Assert.Equal("50", Label(P + "Score_Label"));

        RunUntil(() => !Shown(P + "Text_Nice"));
        wall = WallArrives();
        // wall % 6 + 1 picks a different button in 1 to 6: wall 6 gives 1 and wall 3 gives 4.
        Tap(wall % 6 + 1);
        Tap(wall);
        RunUntil(() => Shown(P + "Text_Aah"));
        Assert.Equal("game_over1", Sprite(P + "Char_Over"));
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.Equal("50", Label(P + "Score_Label"));

        RunUntil(() => GlobalVars.GAME_STATUS == 2);
        Frames(1);
        Assert.True(Shown("GamePlay/Game_Ani/Ani_Scene1"));
        RunToTally(50);
        Assert.Equal("score_bronze", Sprite("GamePlay/Game_Score/Medal_Sprite"));
        Assert.Equal(50, PlayerPrefs.GetInt("User_Best_Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("User_Reg_Score_Chk"));
        var entry = Assert.Single(GameMgr.instance.LoadData<post_score_entry>("User_Score_List"));
        Assert.Equal(("50", "1"), (entry.p_score, entry.p_cnt1));
        Assert.Equal(10, PlayerPrefs.GetInt("User_Bronze_Medal"));
        Assert.Equal((1, 1, 0), (AdMob.bannerRequests, AdMob.interstitialRequests, AdMob.interstitialsShown));
    }

    [Fact]
    public void CountdownGoesOnAfterAPauseLongerThanItsLastStep()
    {
        Start();
        Frames(1);
        // Moves the countdown start 5 s back, more than its last step; the wall must still arrive
        // and the digits must hide.
        Set("count_first_time", Now - 5000);
        WallArrives();
        Assert.False(Shown(P + "Text_Num"));
    }

    /// <summary>
    /// The process is at its scoring step (2), the run started 2 s ago and the stopped character
    /// equals the wall, so the answer is right. 1349 is the last press time worth 50 and 1350 the
    /// first worth 45. Both 1680 and 5 give 40. Each answer adds one to the matching counter.
    /// </summary>
    [Theory]
    [InlineData(1349, 50, 1, 0, 0)]
    [InlineData(1350, 45, 0, 1, 0)]
    [InlineData(1680, 40, 0, 0, 1)]
    [InlineData(5, 40, 0, 0, 1)]
    public void RightAnswerScoresByPressTimeWithTheShadowCountsInStep(long pressMs, int score, int c1, int c2, int c3)
    {
        Set("diffi_speed", 2000);
        Set("Game_Process", 2);
        Set("runing_time_chk", true);
        Set("runing_first_time", Now - 2000);
        Set("game_wall", 3);
        Set("char_stop", 3);
        Set("push_first_time", pressMs);
        Call("Process");
        Assert.Equal(score, Get<int>("game_score"));
        // The shadow copy holds a tenth of the score, so 45 points must leave 4.5.
        Assert.Equal(score, (int)(Get<float>("hack_prevent_cnt") * 10));
        Assert.Equal((c1, c2, c3), (Get<int>("score_cnt1"), Get<int>("score_cnt2"), Get<int>("score_cnt3")));
        Assert.Equal(3, Get<int>("Game_Process"));
    }

    /// <summary>
    /// The wall time and count step for a score: 0 gives 2000 ms and 50, 350 gives 1500 and 30, 500
    /// gives 1500 and 20, and 900 gives 1000 and 20.
    /// </summary>
    [Theory]
    [InlineData(0, 2000, 50)]
    [InlineData(100, 1700, 30)]
    [InlineData(350, 1500, 30)]
    [InlineData(500, 1500, 20)]
    [InlineData(700, 1300, 20)]
    [InlineData(900, 1000, 20)]
    public void DifficultyStepsWithTheScore(int score, int wallMs, int countStep)
    {
        Set("game_score", score);
        Call("Diffi_Process");
        Assert.Equal((wallMs, countStep), (Get<int>("diffi_speed"), Get<int>("diffi_count")));
    }

    /// <summary>
    /// A fall that ended 500 ms ago at an end speed of 30 ms moves GAME_STATUS from 1 by score
    /// band. 299 gives status 2, 300 gives 3 and 900 gives 4. On the next frame only the matching
    /// Ani_Scene is active.
    /// </summary>
    [Theory]
    [InlineData(299, 2, 1)]
    [InlineData(300, 3, 2)]
    [InlineData(900, 4, 3)]
    public void FallPicksTheResultAnimationByScoreBand(int score, int status, int scene)
    {
        Frames(1);
        GlobalVars.GAME_STATUS = 1;
        Set("Game_Process", 4);
        Set("game_fail_chk", true);
        Set("game_end_speed", 30L);
        Set("over_time_chk", true);
        Set("over_first_time", Now - 500);
        Set("game_score", score);
        Call("Process");
        Assert.Equal(status, GlobalVars.GAME_STATUS);
        Frames(1);
        for (int i = 1; i <= 3; i++)
            Assert.Equal(i == scene, Shown("GamePlay/Game_Ani/Ani_Scene" + i));
    }

    /// <summary>
    /// Without item 1: under 300 gives nothing, 300 gives 3 of type 0, 500 gives 1 of type 1, 700
    /// gives 3 of type 1, 900 gives 1 of type 2 and 1200 gives 3 of type 2. Setting the three
    /// item1_use_value fields drops the type 1 band (500 and 899 here) to nothing, while 900 still
    /// gives type 2.
    /// </summary>
    [Theory]
    [InlineData(-1, false, 0, 0)]
    [InlineData(299, false, 0, 0)]
    [InlineData(300, false, 3, 0)]
    [InlineData(500, false, 1, 1)]
    [InlineData(500, true, 0, 0)]
    [InlineData(700, false, 3, 1)]
    [InlineData(899, true, 0, 0)]
    [InlineData(900, true, 1, 2)]
    [InlineData(1200, false, 3, 2)]
    public void MedalByScoreBand_AutoStartGivesNoSilver(int score, bool item1, int count, int type)
    {
        if (item1)
        {
            Set("item1_use_value1", 3);
            Set("item1_use_value2", 5);
            Set("item1_use_value3", 7);
        }
        Call("Receive_Medal_cnt", score);
        Assert.Equal((count, type), (Get<int>("medal_cnt"), Get<int>("medal_type")));
    }

    /// <summary>
    /// The shadow value 75 times 10 matches the score 750. So do 15 answers at 50 each, the
    /// first-band value seen above. The best and the medals are then saved: silver becomes 13, that
    /// is 10 plus 3 for the 700 band, and its copy becomes 13 / 2 = 6.5. A shadow of 70 or only 14
    /// answers (700) saves nothing, and a higher earlier best of 1000 is kept.
    /// </summary>
    [Theory]
    [InlineData(0, 750, 75f, 15, 0, 750, 13)]
    [InlineData(1000, 750, 75f, 15, 0, 1000, 13)]
    [InlineData(0, 750, 70f, 15, 0, 0, 10)]
    [InlineData(0, 750, 75f, 14, 0, 0, 10)]
    public void TallySavesBestAndMedalsOnlyWhenShadowCountsMatch_ScoreTamperedByReflection(
        int best, int score, float shadow, int c1, int c2, int savedBest, int silver)
    {
        Prefs(("User_Best_Score", best));
        Frames(1);
        Set("game_score", score);
        Set("hack_prevent_cnt", shadow);
        Set("score_cnt1", c1);
        Set("score_cnt2", c2);
        GlobalVars.GAME_STATUS = 5;
        RunToTally(score);
        Assert.Equal(savedBest, PlayerPrefs.GetInt("User_Best_Score"));
        Assert.Equal(silver, PlayerPrefs.GetInt("User_Silver_Medal"));
        Assert.Equal(silver / 2f, PlayerPrefs.GetFloat("Hack_Prevent_Silver5"));
    }

    [Fact]
    public void AlteredMedalCopyIsReportedInAPopupAtTheTally()
    {
        // The copy 9 does not match half of the silver count (0), so the tally must report it in
        // Popup_Game2 and leave the medal counts as they were.
        PlayerPrefs.SetFloat("Hack_Prevent_Silver5", 9);
        Frames(1);
        GlobalVars.GAME_STATUS = 5;
        Frames(1);
        Assert.Equal("이상한 메달을 발견하였습니다.", Label("PrefabRoot/Popup_Game2/Contents/content_label"));
        Assert.Equal(0, PlayerPrefs.GetInt("User_Silver_Medal"));
        Assert.Equal(10, PlayerPrefs.GetInt("User_Bronze_Medal"));
    }

    /// <summary>
    /// Item 1 is used up at start: the score opens at 500 with Text_Nice shown. The game is then
    /// left to fall without a tap, which gives status 3 for the 300 to 899 band. The tally saves
    /// 500 as best but adds no silver.
    /// </summary>
    [Fact]
    public void Item1StartsAt500AndGivesNoSilverMedal()
    {
        Prefs(("User_Item1_Cnt", 1));
        Start();
        Frames(1);
        Assert.Equal("500", Label(P + "Score_Label"));
        Assert.True(Shown(P + "Text_Nice"));
        Assert.Equal(0, PlayerPrefs.GetInt("User_Item1_Cnt"));

        WallArrives();
        RunUntil(() => GlobalVars.GAME_STATUS == 3);
        RunToTally(500);
        Assert.Equal("score_bronze", Sprite("GamePlay/Game_Score/Medal_Sprite"));
        Assert.Equal("0", Label("GamePlay/Game_Score/Medal_Label"));
        Assert.Equal(500, PlayerPrefs.GetInt("User_Best_Score"));
        Assert.Equal(10, PlayerPrefs.GetInt("User_Silver_Medal"));
    }

    /// <summary>
    /// With item 2 a wrong tap first changes the stopped character, and a later right tap still
    /// scores. One of the two items is used up.
    /// </summary>
    [Fact]
    public void Item2LetsTheAnswerChangeUntilTheWallArrives()
    {
        Prefs(("User_Item2_Cnt", 2));
        Start();
        int wall = WallArrives();
        Run("wait 100");
        Tap(wall % 6 + 1);
        Frames(1);
        Assert.Equal("game_char" + (wall % 6 + 1), Sprite(P + "Char_Stop"));
        Assert.Equal("", Tap(wall));
        RunUntil(() => Shown(P + "Text_Nice") || Shown(P + "Text_Aah"));
        Assert.True(Shown(P + "Text_Nice"));
        Assert.Equal("50", Label(P + "Score_Label"));
        Assert.Equal(1, PlayerPrefs.GetInt("User_Item2_Cnt"));
    }

    /// <summary>
    /// With item 3 and no taps, the first fall goes to status 7 and back to 1 with the fall
    /// graphics hidden, using up the item. The second fall ends the game, and each fall vibrates
    /// once.
    /// </summary>
    [Fact]
    public void Item3RevivesOnceThenASecondFallEndsTheGame()
    {
        int vibrations = Handheld.vibrations;
        Prefs(("User_Item3_Cnt", 1));
        Start();
        WallArrives();
        RunUntil(() => GlobalVars.GAME_STATUS == 7);
        RunUntil(() => GlobalVars.GAME_STATUS == 1);
        Assert.False(Shown(P + "Text_Aah"));
        Assert.False(Shown(P + "Char_Over"));
        Assert.Equal(0, PlayerPrefs.GetInt("User_Item3_Cnt"));

        RunUntil(() => GlobalVars.GAME_STATUS == 2);
        Assert.Equal(vibrations + 2, Handheld.vibrations);
    }

    /// <summary>
    /// The radar image shows as radar1 to radar4 only when the level is 1 to 4, use is switched on
    /// and one item is owned. Level 5, no use or no item hides it, and the owned count is never
    /// spent.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 1, "radar1")]
    [InlineData(2, 1, 1, "radar2")]
    [InlineData(3, 1, 1, "radar3")]
    [InlineData(4, 1, 1, "radar4")]
    [InlineData(5, 1, 1, null)]
    [InlineData(1, 0, 1, null)]
    [InlineData(1, 1, 0, null)]
    public void RadarImageFollowsTheUpgradeLevel(int level, int use, int owned, string sprite)
    {
        Prefs(("Rader_Upgrade_Cnt", level), ("Rader_Use_Chk", use), ("User_Item4_Cnt", owned));
        Start();
        Assert.Equal(sprite != null, Shown(P + "Rader_Img"));
        if (sprite != null) Assert.Equal(sprite, Sprite(P + "Rader_Img"));
        Assert.Equal(owned, PlayerPrefs.GetInt("User_Item4_Cnt"));
    }

    [Fact]
    public void GameOverRequestsOneBannerAndShowsTheInterstitialAfterTheFourthGame_BackClosesTheScore()
    {
        Frames(1);
        // With the counter at 3 this game is the fourth, so the tally must show the interstitial
        // and reset the counter to 0.
        GameMain_Scr.instance.game_interstitial_cnt = 3;
        Run("tap GamePlay GameStart");
        WallArrives();
        RunToTally(0);
        Frames(20);
        Assert.Equal((1, 1, 1), (AdMob.bannerRequests, AdMob.interstitialRequests, AdMob.interstitialsShown));
        Assert.True(AdMob.bannerShown);
        Assert.Equal(0, GameMain_Scr.instance.game_interstitial_cnt);

        // Back on the score screen hides it, returns to status 0 and hides the banner. A new start
        // must begin again from the countdown digit 3.
        Back();
        Assert.False(Shown("GamePlay/Game_Score"));
        Assert.Equal(0, GlobalVars.GAME_STATUS);
        Assert.False(AdMob.bannerShown);

        Run("tap GamePlay GameStart");
        Frames(1);
        Assert.Equal(1, GlobalVars.GAME_STATUS);
        Assert.Equal("text_no3", Sprite(P + "Text_Num"));
    }
}
