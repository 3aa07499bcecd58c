/*
 * Checks how saved progress survives between launches: medal counts, best score and settings kept
 * in PlayerPrefs, and a score list file under dataDir read and written by GameMgr's SaveData and
 * LoadData. StartGame plays the first launch. LaterStart stands for the next launch: it clears the
 * globals and rebuilds the scene, so every value asserted afterwards must come back from the
 * stored prefs and file. The medal tests cover the float copies that Hack_Prevent_Medal_Make
 * writes beside each medal count, which Hack_Prevent_Medal_Chk and Hack_Prevent_Medal_Init then
 * compare with the counts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SavedProgressTests : GameTest
{
    static GameMgr Mgr => GameMgr.instance;

    /// <summary>
    /// The first start writes the score list here, and deleting this file is how a test forces the
    /// defaults back.
    /// </summary>
    string ScoreFile => Path.Combine(dataDir, "User_Score_List.dat");

    static void StartGame()
    {
        // One frame lets the scene start before the GameStart tap is sent.
        Frames(1);
        Run("tap GamePlay GameStart");
    }

    // The main screen's start loads the saved progress, before any game.
    static void LaterStart()
    {
        // Clearing the globals first means the asserts that follow can pass only if the start
        // reads the values back from prefs and the file.
        ResetGlobals();
        GameScene.Build("http://127.0.0.1:9/nothing/");
        Frames(1);
    }

    /// <summary>
    /// Only p_score varies between entries; the other fields stay fixed so the round-trip test can
    /// check them on the loaded entries.
    /// </summary>
    static post_score_entry Entry(string score) =>
        new post_score_entry { p_score = score, p_cnt1 = "2", p_cnt2 = "1", p_gametime = "02:05", p_ndate_value = "20240131" };

    [Fact]
    public void FirstStartSetsDefaultsAndWritesAnEmptyScoreList()
    {
        StartGame();

        // First-start defaults are gold 0, silver and bronze 10, and a radar upgrade count and use
        // flag of 1.
        Assert.Equal(0, GlobalVars.Guser_best_score);
        Assert.Equal(0, GlobalVars.Guser_gold_medal);
        Assert.Equal(10, GlobalVars.Guser_silver_medal);
        Assert.Equal(10, GlobalVars.Guser_bronze_medal);
        Assert.Equal(1, GlobalVars.Grader_upgrade_cnt);
        Assert.Equal(1, GlobalVars.Grader_use_chk);
        Assert.Empty(GlobalVars.Guser_score_List);
        // The file holds an empty JSON array rather than nothing, so a later start finds a file
        // and keeps the prefs.
        Assert.Equal("[]", File.ReadAllText(ScoreFile).Trim());
    }

    [Fact]
    public void LaterStartReadsBestScoreMedalsAndScoreList()
    {
        StartGame();
        // The file and prefs are written directly, so only the read path at the next start is
        // being exercised.
        Mgr.SaveData("User_Score_List", new List<post_score_entry> { Entry("700") });
        PlayerPrefs.SetInt("User_Best_Score", 700);
        PlayerPrefs.SetInt("User_Gold_Medal", 3);
        PlayerPrefs.SetInt("User_Silver_Medal", 12);

        LaterStart();

        Assert.Equal(700, GlobalVars.Guser_best_score);
        Assert.Equal(3, GlobalVars.Guser_gold_medal);
        Assert.Equal(12, GlobalVars.Guser_silver_medal);
        Assert.Equal("700", Assert.Single(GlobalVars.Guser_score_List).p_score);
        // The account id is "1" followed by the device identifier.
        Assert.Equal("1" + SystemInfo.deviceUniqueIdentifier, GlobalVars.Gaccount_id);
    }

    [Fact]
    public void MissingScoreListFileClearsSavedPrefsToTheDefaults()
    {
        StartGame();
        PlayerPrefs.SetInt("User_Best_Score", 700);
        PlayerPrefs.SetInt("User_Gold_Medal", 2);
        PlayerPrefs.SetInt("User_Silver_Medal", 3);
        PlayerPrefs.SetInt("User_Bronze_Medal", 4);
        PlayerPrefs.SetInt("Rader_Upgrade_Cnt", 3);
        // The prefs stay set and only the list file goes, so the file's absence alone has to
        // trigger the reset.
        File.Delete(ScoreFile);

        LaterStart();

        // The start writes the file again as well as resetting the prefs.
        Assert.True(File.Exists(ScoreFile));
        Assert.Equal(0, PlayerPrefs.GetInt("User_Best_Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("User_Gold_Medal"));
        Assert.Equal(10, PlayerPrefs.GetInt("User_Silver_Medal"));
        Assert.Equal(10, PlayerPrefs.GetInt("User_Bronze_Medal"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rader_Upgrade_Cnt"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "")]
    [InlineData(RuntimePlatform.IPhonePlayer, "files")]
    [InlineData(RuntimePlatform.LinuxPlayer, "app")]
    public void ScoreListRoundTripsThroughThePlatformsFolder(RuntimePlatform platform, string folder)
    {
        // Application.dataPath is restored in finally so that later tests do not resolve paths
        // under the fake app folder.
        string dataPath = Application.dataPath;
        // With dataPath at dataDir/app/Data, the expected folders are dataDir itself on Android
        // (Path.Combine with "" adds nothing), dataDir/files on iPhone and dataDir/app on Linux.
        Application.dataPath = Path.Combine(dataDir, "app", "Data");
        Directory.CreateDirectory(Path.Combine(dataDir, folder));
        try
        {
            Application.platform = platform;
            Mgr.SaveData("Scores", new List<post_score_entry> { Entry("145"), Entry("90") });

            Assert.Equal(Path.Combine(dataDir, folder, "Scores.dat"), Mgr.pathForDocumentsFile("Scores.dat"));
            Assert.True(File.Exists(Path.Combine(dataDir, folder, "Scores.dat")));
            List<post_score_entry> loaded = Mgr.LoadData<post_score_entry>("Scores");
            // The entries come back in the order they were saved.
            Assert.Equal(new[] { "145", "90" }, loaded.ConvertAll(e => e.p_score));
            Assert.Equal("02:05", loaded[0].p_gametime);
            Assert.Equal("20240131", loaded[1].p_ndate_value);
        }
        finally
        {
            Application.dataPath = dataPath;
        }
    }

    [Fact]
    public void LoadDataGivesNullWithoutAFileAndAnEmptyListForABlankOne()
    {
        // The directory exists but Scores.dat does not, so null here means a missing file, not a
        // missing folder.
        Directory.CreateDirectory(dataDir);
        Assert.Null(Mgr.LoadData<post_score_entry>("Scores"));

        // A file holding only a newline loads as an empty list, which is distinct from the null
        // returned for a missing file.
        File.WriteAllText(Path.Combine(dataDir, "Scores.dat"), "\n");
        Assert.Empty(Mgr.LoadData<post_score_entry>("Scores"));
    }

    [Fact]
    public void MedalMakeKeepsTheCheckPassingAndAnAlteredCountFailsIt()
    {
        StartGame();
        // False means the check found no mismatch after a plain first start.
        Assert.False(Mgr.Hack_Prevent_Medal_Chk());

        PlayerPrefs.SetInt("User_Gold_Medal", 7);
        Mgr.Hack_Prevent_Medal_Make();
        // Worked example: gold 7 stores 7 × 0.5 = 3.5 under the "5" key and 7 × 0.25 = 1.75 under
        // the "25" key.
        Assert.Equal(3.5f, PlayerPrefs.GetFloat("Hack_Prevent_Gold5"));
        Assert.Equal(1.75f, PlayerPrefs.GetFloat("Hack_Prevent_Gold25"));
        Assert.False(Mgr.Hack_Prevent_Medal_Chk());

        // Silver is changed without remaking its copies, so after the save the check reports the
        // mismatch.
        PlayerPrefs.SetInt("User_Silver_Medal", 50);
        Mgr.gamesave_information();
        Assert.True(Mgr.Hack_Prevent_Medal_Chk());
    }

    /// <summary>
    /// Cases: a count changed to 99 or 0 while both copies still agree is restored from the copies
    /// (gold 7, bronze 10); a changed copy leaves nothing to trust, so that medal and both of its
    /// copies reset to 0.
    /// </summary>
    [Theory]
    [InlineData("User_Gold_Medal", 99, "Gold", 7)]
    [InlineData("User_Bronze_Medal", 0, "Bronze", 10)]
    [InlineData("Hack_Prevent_Silver5", 4, "Silver", 0)]
    [InlineData("Hack_Prevent_Gold25", 1, "Gold", 0)]
    public void MedalInitRestoresFromAgreeingCopiesElseResets(string alteredKey, float value, string medal, int expected)
    {
        StartGame();
        PlayerPrefs.SetInt("User_Gold_Medal", 7);
        Mgr.Hack_Prevent_Medal_Make();
        // The copies are stored as floats and the medal counts as ints, so each key is altered
        // with its own type.
        if (alteredKey.StartsWith("Hack")) PlayerPrefs.SetFloat(alteredKey, value);
        else PlayerPrefs.SetInt(alteredKey, (int)value);
        Mgr.gamesave_information();
        Assert.True(Mgr.Hack_Prevent_Medal_Chk());

        Mgr.Hack_Prevent_Medal_Init();

        Assert.Equal(expected, PlayerPrefs.GetInt("User_" + medal + "_Medal"));
        if (expected == 0)
        {
            Assert.Equal(0f, PlayerPrefs.GetFloat("Hack_Prevent_" + medal + "5"));
            Assert.Equal(0f, PlayerPrefs.GetFloat("Hack_Prevent_" + medal + "25"));
        }
        // The other medals must be untouched: gold at the 7 set above, and silver and bronze at
        // their first-start 10.
        var others = new Dictionary<string, int> { ["Gold"] = 7, ["Silver"] = 10, ["Bronze"] = 10 };
        others.Remove(medal);
        foreach (var other in others)
            Assert.Equal(other.Value, PlayerPrefs.GetInt("User_" + other.Key + "_Medal"));
        // After Init the counts and copies agree again, so the check passes.
        Assert.False(Mgr.Hack_Prevent_Medal_Chk());
    }
}
