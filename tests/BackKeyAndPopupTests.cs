/*
 * Tests how the back key, the quit popup, popups, toasts and full-screen overlays behave in the
 * scene that GameTest rebuilds for each test. A test pushes back codes with System_Backkey_insert
 * and presses Back, which releases Escape and runs one frame. It then checks the children of
 * PrefabRoot, which panels are active and the AdMob banner flag. Many tests first put the help
 * popup (code 40) under the overlay. Closing the overlay and pressing Back once more then shows
 * whether the stack is back on 40.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BackKeyAndPopupTests : GameTest
{
    /// <summary>
    /// Shortcut to the singleton that owns the back-key stack and the popup, toast and overlay
    /// methods.
    /// </summary>
    static GameMgr Mgr => GameMgr.instance;

    /// <summary>
    /// Popups and overlays appear as children of PrefabRoot, so an empty array means nothing is
    /// shown over the scene.
    /// </summary>
    static Transform[] Overlays() => Find("PrefabRoot").transform.Cast<Transform>().ToArray();

    /// <summary>
    /// Assert.Single fails on zero or on two or more children, so each caller also checks that no
    /// second overlay was stacked.
    /// </summary>
    static GameObject Overlay() => Assert.Single(Overlays()).gameObject;

    /// <summary>
    /// The quit popup is recognised only by its object name.
    /// </summary>
    static bool QuitPopupShown() => Overlays().Any(t => t.name == "Popup_Game1");

    /// <summary>
    /// Only z and w are compared, to three decimals; for a turn about z alone, x and y are zero, so
    /// these two fix the angle.
    /// </summary>
    static void AssertRotation(GameObject overlay, float z)
    {
        // For z = -90, Euler gives z = sin(-45°) ≈ -0.7071 and w = cos(-45°) ≈ 0.7071; for z = 0
        // it gives z = 0 and w = 1.
        Quaternion expected = Quaternion.Euler(0, 0, z);
        Quaternion actual = overlay.transform.Find("BackGround").rotation;
        Assert.Equal(expected.z, actual.z, 3);
        Assert.Equal(expected.w, actual.w, 3);
    }

    // The help popup (code 40) lies under the overlay; its closing by Back shows 40 is on top again.
    static void OpenHelpPopupUnder()
    {
        Frames(1);
        Find("WorldRank/Rank_Help_Popup").SetActive(true);
        // Code 40 goes on the stack while its panel is active, as the Theory below does for codes
        // 3, 11 and 40.
        Mgr.System_Backkey_insert(40);
    }

    /// <summary>
    /// Back must close the help popup and not open the quit popup; the empty PrefabRoot proves the
    /// second part.
    /// </summary>
    static void AssertHelpPopupClosesOnBack()
    {
        Back();
        Assert.False(Shown("WorldRank/Rank_Help_Popup"));
        Assert.Empty(Overlays());
    }

    /// <summary>
    /// One test walks the whole quit cycle. The first Back opens the quit popup and the banner. A
    /// second Back closes both. Its btn3 dismisses it without quitting, and only btn2 sets
    /// Application.quitRequested.
    /// </summary>
    [Fact]
    public void BackOnMainScreenOpensTheQuitPopupWithBannerAndBackAgainClosesIt()
    {
        Frames(1);
        Back();

        GameObject popup = Overlay();
        Assert.Equal("Popup_Game1", popup.name);
        Assert.Equal("게임을 종료하시겠습니까?", Label("PrefabRoot/Popup_Game1/Contents/content_label"));
        Assert.True(Shown("PrefabRoot/Popup_Game1/Contents/btn2"));
        Assert.True(Prime31.AdMob.bannerShown);

        Back();
        Assert.Empty(Overlays());
        Assert.False(Prime31.AdMob.bannerShown);

        Back();
        Assert.True(QuitPopupShown());
        // The tap command takes an object path and then the handler name to call on it.
        Run("tap PrefabRoot/Popup_Game1/Contents/btn3 Popup_Destroy");
        Assert.Empty(Overlays());
        Assert.False(Application.quitRequested);

        Back();
        Run("tap PrefabRoot/Popup_Game1/Contents/btn2 Popup_Accept");
        Assert.True(Application.quitRequested);
        Assert.Empty(Overlays());
    }

    /// <summary>
    /// Each code closes its own panel on Back and pops itself. The second Back reaching the bottom
    /// of the stack and opening the quit popup shows the pop happened.
    /// </summary>
    [Theory]
    [InlineData(3, "GamePlay/Game_Score")]
    [InlineData(11, "WorldRank/WorldRanking_Panel")]
    [InlineData(40, "WorldRank/Rank_Help_Popup")]
    public void BackClosesWhatTheTopCodeNamesAndPopsIt(int code, string panel)
    {
        Frames(1);
        Find(panel).SetActive(true);
        Mgr.System_Backkey_insert(code);

        Back();
        Assert.False(Shown(panel));
        Assert.Empty(Overlays());

        Back();
        Assert.True(QuitPopupShown());
    }

    /// <summary>
    /// For 14, 15 and 99 Back changes nothing: the panel stays, no quit popup opens and the banner
    /// stays hidden.
    /// </summary>
    [Theory]
    [InlineData(14)]
    [InlineData(15)]
    [InlineData(99)]
    public void BackDoesNothingForTheInertCodes(int code)
    {
        Frames(1);
        Find("WorldRank/World_Commu_List_Panel").SetActive(true);
        Mgr.System_Backkey_insert(code);

        Back();

        Assert.True(Shown("WorldRank/World_Commu_List_Panel"));
        Assert.Empty(Overlays());
        Assert.False(Prime31.AdMob.bannerShown);
    }

    /// <summary>
    /// Overrides the Android platform that GameTest's constructor set, so Back opens nothing.
    /// </summary>
    [Fact]
    public void BackDoesNothingOffAndroid()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Frames(1);
        Back();
        Assert.Empty(Overlays());
    }

    /// <summary>
    /// Two deletes right after start still leave the code that makes Back open the quit popup.
    /// </summary>
    [Fact]
    public void DeleteNeverRemovesTheBottomCode()
    {
        Frames(1);
        Mgr.System_Backkey_delete();
        Mgr.System_Backkey_delete();
        Back();
        Assert.True(QuitPopupShown());
    }

    [Fact]
    public void OrientationSetsTheUIRootHeight()
    {
        // The path "." names the scene root, which carries the UIRoot here and the AudioSource
        // read in a later test.
        UIRoot root = Find(".").GetComponent<UIRoot>();

        // Portrait must give a manual height of 1280 and LandscapeLeft 720, with
        // Screen.orientation following each call.
        Mgr.System_Orientation_Portrait();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(1280, root.manualHeight);

        Mgr.System_Orientation_LandscapeLeft();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(720, root.manualHeight);
    }

    /// <summary>
    /// The columns give the kind, the variant 1 to 4, the -90 turn, whether Back is blocked, touch
    /// buttons, the nickname field and the sound. Variant 3 takes nick before touch, and variant 1
    /// takes no title. The expected names follow the kind, so Toast 3 must appear as Popup_Toast3.
    /// </summary>
    [Theory]
    [InlineData("Popup", 1, true, false, false, false, true)]
    [InlineData("Popup", 2, false, false, true, false, false)]
    [InlineData("Popup", 3, true, true, false, true, false)]
    [InlineData("Popup", 4, false, false, true, false, false)]
    [InlineData("Toast", 1, false, false, true, false, false)]
    [InlineData("Toast", 2, true, true, false, false, true)]
    [InlineData("Toast", 3, false, false, true, false, false)]
    [InlineData("Toast", 4, true, false, false, false, false)]
    public void PopupsAndToastsShowTheirTextsButtonsRotationAndBackCode(string kind, int n, bool turned, bool blocksBack, bool touch, bool nick, bool sound)
    {
        OpenHelpPopupUnder();
        bool popup = kind == "Popup";
        switch (n)
        {
            case 1:
                if (popup) Mgr.Popup1(turned, blocksBack, touch, sound, "C");
                else Mgr.Toast1(turned, blocksBack, touch, sound, "C");
                break;
            case 2:
                if (popup) Mgr.Popup2(turned, blocksBack, touch, sound, "T", "C");
                else Mgr.Toast2(turned, blocksBack, touch, sound, "T", "C");
                break;
            case 3:
                if (popup) Mgr.Popup3(turned, blocksBack, nick, touch, sound, "T", "C");
                else Mgr.Toast3(turned, blocksBack, nick, touch, sound, "T", "C");
                break;
            default:
                if (popup) Mgr.Popup4(turned, blocksBack, touch, sound, "T", "C");
                else Mgr.Toast4(turned, blocksBack, touch, sound, "T", "C");
                break;
        }

        GameObject overlay = Overlay();
        Assert.Equal((popup ? "Popup_Game" : "Popup_Toast") + n, overlay.name);
        string contents = "PrefabRoot/" + overlay.name + "/Contents/";
        Assert.Equal("C", Label(contents + "content_label"));
        // Variant 1 gets only a content string, so its title label must stay empty.
        Assert.Equal(n == 1 ? "" : "T", Label(contents + "title_label"));
        // btn1 shows when touch is false and btn2 with btn3 when it is true, so exactly one layout
        // appears.
        Assert.Equal(!touch, Shown(contents + "btn1"));
        Assert.Equal(touch, Shown(contents + "btn2"));
        Assert.Equal(touch, Shown(contents + "btn3"));
        // In variant 3 the nickname input and its background replace the content label.
        if (n == 3)
        {
            Assert.Equal(nick, Shown(contents + "input"));
            Assert.Equal(nick, Shown(contents + "edit_bg"));
            Assert.Equal(!nick, Shown(contents + "content_label"));
        }
        AssertRotation(overlay, turned ? -90 : 0);
        // The popup clip counts as played only when the sound flag was passed.
        Assert.Equal(sound, Find(".").GetComponent<AudioSource>().played.Contains("Sound/effect/popup"));

        Back();
        // When blocksBack is true the overlay survives Back; otherwise Back removes it. In both
        // cases Back must not reach code 40, so the help popup stays.
        Assert.Equal(blocksBack, Overlays().Length == 1);
        Assert.True(Shown("WorldRank/Rank_Help_Popup"));

        // Destroying twice, even after Back has already closed the overlay, must leave code 40 on
        // top for the next Back.
        for (int i = 0; i < 2; i++)
            if (popup) Mgr.Popup_Destroy();
            else Mgr.Toast_Destroy();
        AssertHelpPopupClosesOnBack();
    }

    /// <summary>
    /// Popup_Destroy hides the banner shown by Banner_Request only when Gpopup_num is 1. Both cases
    /// reset Gpopup_num to 0.
    /// </summary>
    [Theory]
    [InlineData(1, false)]
    [InlineData(80, true)]
    public void PopupDestroyHidesTheBannerOnlyForPopupNumberOne(int popupNumber, bool bannerStays)
    {
        Frames(1);
        GameMain_Scr.instance.Banner_Request();
        GlobalVars.Gpopup_num = popupNumber;
        Mgr.Popup2(false, false, true, false, "T", "C");

        Mgr.Popup_Destroy();

        Assert.Empty(Overlays());
        Assert.Equal(bannerStays, Prime31.AdMob.bannerShown);
        Assert.Equal(0, GlobalVars.Gpopup_num);
    }

    [Fact]
    public void PopupAcceptOnAnyOtherNumberOnlyClosesThePopup()
    {
        Frames(1);
        Mgr.Popup1(false, false, false, false, "서버에서 데이터를 가져 오지 못했습니다.");
        // Two frames run before the check, so a close made in a later frame also counts. Accepting
        // this popup must not request a quit.
        Run("tap PrefabRoot/Popup_Game1/Contents/btn1 Popup_Accept");
        Frames(2);
        Assert.Empty(Overlays());
        Assert.False(Application.quitRequested);
    }

    /// <summary>
    /// Progress_Bar and Background take the turn flag, while Pic_Choice and Picture take none. A
    /// null prefab means the Picture_Load object, whose rotation is not checked. Only Pic_Choice
    /// and Picture close on Back.
    /// </summary>
    [Theory]
    [InlineData("Progress_Bar", true, "Popup_Loding", -90f, false)]
    [InlineData("Background", false, "Popup_BackGround", 0f, false)]
    [InlineData("Pic_Choice", false, "Popup_Pic_Choice", -90f, true)]
    [InlineData("Picture", false, null, null, true)]
    public void OverlaysShowTheirPrefabRotationAndBackCode(string kind, bool turned, string prefab, float? z, bool backCloses)
    {
        OpenHelpPopupUnder();
        switch (kind)
        {
            case "Progress_Bar": Mgr.Progress_Bar_Open(turned); break;
            case "Background": Mgr.Background_Open(turned); break;
            case "Pic_Choice": Mgr.Popup_Pic_Choice_Open(); break;
            default: Mgr.Popup_Picture_Open(); break;
        }

        GameObject overlay = Overlay();
        Assert.Equal(prefab ?? "Picture_Load", overlay.name);
        if (z.HasValue) AssertRotation(overlay, z.Value);

        Back();
        Assert.Equal(backCloses, Overlays().Length == 0);
        Assert.True(Shown("WorldRank/Rank_Help_Popup"));

        // A double close, as with popups, must leave code 40 on top.
        for (int i = 0; i < 2; i++)
            switch (kind)
            {
                case "Progress_Bar": Mgr.Progress_Bar_Close(); break;
                case "Background": Mgr.Background_Close(); break;
                case "Pic_Choice": Mgr.Popup_Pic_Choice_Close(); break;
                default: Mgr.Popup_Picture_Close(); break;
            }
        AssertHelpPopupClosesOnBack();
    }

    [Fact]
    public void PicChoiceCloseButtonClosesIt()
    {
        OpenHelpPopupUnder();
        Mgr.Popup_Pic_Choice_Open();

        // The close handler sits on the overlay's root object. It removes the overlay and pops its
        // code, so the next Back closes the help popup.
        Run("tap PrefabRoot/Popup_Pic_Choice Close_OnClick");

        Assert.Empty(Overlays());
        AssertHelpPopupClosesOnBack();
    }
}
