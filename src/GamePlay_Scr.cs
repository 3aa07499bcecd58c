/*
 * Runs a round-based reaction game on a prefab UI. Each round has a countdown, then a wall showing
 * one of six symbols that approaches over a score-dependent time while the player picks the
 * matching button out of six. FixedUpdate dispatches on the shared GlobalVars.GAME_STATUS. In
 * PROCESS it calls Diffi_Process, Process and DrawAll in that order, and Process steps the private
 * Game_Process phase through count, running, success and fail. The public Game_Px_Btn handlers
 * only record a choice in Char_Status; DrawAll turns that into char_stop, and Process compares
 * char_stop with game_wall when time runs out. GameStart must run first to reset all state and
 * spend the player's items; game over, resurrection and the score screen are further GAME_STATUS
 * values with their own methods.
 */
using UnityEngine;

public class GamePlay_Scr : MonoBehaviour
{
    /// <summary>
    /// Cached component returned by the instance property; filled on first access and cleared in
    /// OnApplicationQuit.
    /// </summary>
    private static GamePlay_Scr s_Instance = null;

    /// <summary>
    /// Root of the whole UI. Every visual is reached by child name under Game_Play, Game_Ani or
    /// Game_Score, so renaming a child in the prefab makes the matching Transform.Find return null
    /// and the chained call throw.
    /// </summary>
    public GameObject PrefabPlay;

    /// <summary>
    /// Character states. CH_RUN means no choice has been made yet. CH_P1 to CH_P6 equal 1 to 6,
    /// which matches Game_Btn1 to Game_Btn6, the game_wallN sprites and the wall symbol drawn in
    /// Process, so Process can compare char_stop with game_wall directly.
    /// </summary>
    private const int CH_RUN = 0;

    private const int CH_P1 = 1;

    private const int CH_P2 = 2;

    private const int CH_P3 = 3;

    private const int CH_P4 = 4;

    private const int CH_P5 = 5;

    private const int CH_P6 = 6;

    /// <summary>
    /// Phase values share the numbers 3 and 4 with CH_P3 and CH_P4.
    /// </summary>
    private const int COUNT = 1;

    /// <summary>
    /// Phases of Game_Process, changed only inside Process and ReSurrect: COUNT shows the
    /// countdown, RUNING waits for the wall, SUCCESS pauses before the next round, and FAIL plays
    /// the loss animation.
    /// </summary>
    private const int RUNING = 2;

    private const int SUCCESS = 3;

    private const int FAIL = 4;

    // Character
    private int Char_Status;

    // Sprite Number
    private long game_cnt;
    /// <summary>
    /// game_speed grows by 2 on each DrawAll tick and picks the run animation frame through
    /// game_cnt. game_end_speed counts ticks in the FAIL phase to drive the collapse frames.
    /// </summary>
    private long game_speed;
    private long game_end_speed;

    // Game Speed
    private int diffi_speed;

    // Game Count Speed
    private int diffi_count;

    // Game Count Time
    private bool count_time_chk;
    /// <summary>
    /// count_first_time is the millisecond stamp taken when a countdown starts. count_time is the
    /// elapsed time since then in hundredths of a second.
    /// </summary>
    private long count_first_time;
    private long count_time;

    // Random
    private System.Random Rand_Num = new System.Random();

    // Game Runing Random
    private int tmp_radar_percent;
    /// <summary>
    /// tmp_radar_percent is this round's radar chance in percent and tmp_rand_cnt is the 1 to 100
    /// roll compared against it.
    /// </summary>
    private int tmp_rand_cnt;

    // Game Running
    private bool runing_time_chk;
    /// <summary>
    /// runing_first_time stamps the start of the wall's approach in milliseconds, and every press
    /// time and the end-of-round check are measured from it. runing_rnd_num is the symbol 1 to 6
    /// drawn for the round.
    /// </summary>
    private long runing_first_time;
    private int runing_rnd_num;

    // Game Wall, Char Number
    private int game_wall;
    /// <summary>
    /// game_wall is the symbol the player must match, and char_stop is the state DrawAll last drew.
    /// Both are reset to 0 between rounds; 0 never equals a wall symbol, so no choice means a fail.
    /// </summary>
    private int char_stop;

    // Game Screen Click Chk
    private bool click_chk;
    /// <summary>
    /// click_chk opens input for a round. click_sound_chk marks that a first press already
    /// happened. push_first_time is the latest press time in milliseconds after runing_first_time.
    /// push_time is the width of one scoring band in hundredths of a second.
    /// </summary>
    private bool click_sound_chk;
    private long push_first_time;
    private long push_time;

    // Score
    private int game_score;

    // Hack Prevent
    private float hack_prevent_cnt;

    // Score
    private int score_cnt1;
    /// <summary>
    /// Number of rounds that scored 50, 45 and 40 points. GameScore rebuilds the score from them as
    /// a second check.
    /// </summary>
    private int score_cnt2;
    private int score_cnt3;

    // Medal
    private int medal_cnt;
    /// <summary>
    /// medal_type 0, 1 and 2 select bronze, silver and gold. medal_cnt is how many medals of that
    /// type this game earns. Both are set by Receive_Medal_cnt.
    /// </summary>
    private int medal_type;

    // Game Over Time
    private bool over_time_chk;
    private long over_first_time;
    /// <summary>
    /// Timer in hundredths of a second, shared by the one-second pause after a success and by the
    /// wait after the fail animation. over_time_chk marks that its start stamp was taken.
    /// </summary>
    private long over_time;

    // Game Fail
    private bool game_fail_chk;
    /// <summary>
    /// game_fail_chk guards the one-time setup of the FAIL phase. char_end_chk stops DrawAll from
    /// switching the character sprites while the loss sprite is shown.
    /// </summary>
    private bool char_end_chk;

    // resurrection
    private bool highlight_time_chk;
    private long highlight_cnt;
    /// <summary>
    /// highlight_time_chk guards the one-time setup in GameOver and ReSurrect. highlight_speed is
    /// their tick-driven animation clock, and highlight_cnt is the frame index derived from it in
    /// GameOver.
    /// </summary>
    private float highlight_speed;

    // Game Score
    private bool game_score_chk;
    private int tmp_ani_score;
    /// <summary>
    /// Values shown on the score screen. They count up toward game_score and medal_cnt by one step
    /// per tick.
    /// </summary>
    private int tmp_ani_medal;

    // Game play time
    private long first_game_time;
    /// <summary>
    /// first_game_time is the start time in whole seconds taken from GetCurrentMilliseconds.
    /// total_game_time is the game length in seconds, computed when the game finally ends.
    /// </summary>
    private long total_game_time;

    // Game Touch Button
    private int[] btn_num = new int[6];

    // Game Over 
    private int over_snd_chk;

    // Item
    private int item1_use_cnt;
    private int item2_use_cnt;
    private int item3_use_cnt;
    private int item4_use_cnt;
    /// <summary>
    /// An item counts as active for this game only while its three value fields hold 3, 5 and 7.
    /// InitGame sets them, every check tests all three, and clearing them turns the item off. The
    /// use counters above go into the saved score entry.
    /// </summary>
    private int item1_use_value1;
    private int item1_use_value2;
    private int item1_use_value3;
    private int item2_use_value1;
    private int item2_use_value2;
    private int item2_use_value3;
    private int item3_use_value1;
    private int item3_use_value2;
    private int item3_use_value3;
    private int item4_use_value1;
    private int item4_use_value2;
    private int item4_use_value3;

    // Rader
    private bool radar_on_chk;
    /// <summary>
    /// Radar choice for a round. Index 0 holds the correct symbol and index 1 a different random
    /// symbol; only these two entries are used to mark buttons.
    /// </summary>
    private int[] radar_btn_num = new int[6];

    // Phase
    private int Game_Process = COUNT;

    // 광고 체크
    private bool create_banner_chk1;
    /// <summary>
    /// Per-game-over guards so that the interstitial is requested and the banner created at most
    /// once. They are reset in InitGame and again before a game-over status is chosen.
    /// </summary>
    private bool create_banner_chk2;

    /// <summary>
    /// Returns the cached component. Otherwise it uses the first GamePlay_Scr found in the scene,
    /// and if none exists it creates a new GameObject and adds the component, so callers get an
    /// instance even with none placed in the scene.
    /// </summary>
    public static GamePlay_Scr instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(GamePlay_Scr)) as GamePlay_Scr;

                if (s_Instance == null)
                {
                    GameObject go = new GameObject("GamePlay_Scr");
                    s_Instance = go.AddComponent(typeof(GamePlay_Scr)) as GamePlay_Scr;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Drops the cached reference, so the next access to instance searches or creates again.
        s_Instance = null;
    }

    // Interstitial Create
    void Admob_Create_Interstitial()
    {
        // GameOver calls this on every tick, but create_banner_chk1 limits it to one run per game
        // over. Each run adds 1 to game_interstitial_cnt, which GameScore compares with 4.
        if (create_banner_chk1 == false)
        {
            GameMain_Scr.instance.game_interstitial_cnt++;
            GameMain_Scr.instance.Interstitial_Request();
            create_banner_chk1 = true;
        }
    }

    // Banner Create
    void Admob_Create_Banner()
    {
        // Same once-only guard for the banner, which the game-over animations request from a set
        // highlight_speed onward.
        if (create_banner_chk2 == false)
        {
            GameMain_Scr.instance.Banner_Request();
            create_banner_chk2 = true;
        }
    }

    // Game Start
    public void GameStart()
    {
        // Order matters. The scene init hides Rader_Img and resets the labels, Make_Stage puts the
        // buttons back in order, and InitGame then shows the radar image again if that item is
        // active; calling InitGame first would let the scene init hide it. Setting PROCESS last
        // means FixedUpdate starts the loop only after all state is ready.
        GamePlay_Scene_Init();
        Make_Stage();
        InitGame();
        GlobalVars.GAME_STATUS = GlobalVars.PROCESS;
    }

    // Game infomation Initialization
    void InitGame()
    {
        // Lets the next game over request its ads again.
        create_banner_chk1 = false;
        create_banner_chk2 = false;

        // Sound Play
        if (GetComponent<AudioSource>().isPlaying == false)
        {
            GetComponent<AudioSource>().Play();
        }

        // Char Initialization
        Char_Status = CH_RUN;

        // Game Initialization
        Game_Process = COUNT;

        // Run Character
        game_cnt = 0;
        game_speed = 0;
        game_end_speed = 0;

        //
        count_time_chk = false;
        count_first_time = 0;
        count_time = 0;
        tmp_radar_percent = 0;
        tmp_rand_cnt = 0;

        // Game Play
        runing_time_chk = false;
        runing_first_time = 0;
        runing_rnd_num = 0;
        game_wall = 0;
        char_stop = 0;
        click_chk = false;
        click_sound_chk = false;
        push_first_time = 0;
        push_time = 0;

        // Score
        game_score = 0;

        // Hack Prevent
        hack_prevent_cnt = 0;

        // Score
        score_cnt1 = 0;
        score_cnt2 = 0;
        score_cnt3 = 0;

        // Medal
        medal_cnt = 0;
        medal_type = 0;

        // Game Over
        over_time_chk = false;
        over_first_time = 0;
        over_time = 0;

        game_fail_chk = false;
        char_end_chk = false;

        // resurrection
        highlight_time_chk = false;
        highlight_cnt = 0;
        highlight_speed = 0;

        // Play Time
        first_game_time = GlobalVars.GetCurrentMilliseconds() / 1000;
        // first_game_time above is whole seconds (milliseconds / 1000). The final fail branch
        // subtracts it from the current seconds to get total_game_time.
        total_game_time = 0;

        // Game Over 
        over_snd_chk = 0;

        // Game Score
        game_score_chk = false;

        // Game Save
        GameMgr.instance.gamesave_information();

        // Item
        {
            // All item markers start cleared so nothing stays active from the previous game. The
            // block below sets the marker only for items the player owns.
            item1_use_cnt = 0;
            item2_use_cnt = 0;
            item3_use_cnt = 0;
            item4_use_cnt = 0;

            item1_use_value1 = 0;
            item1_use_value2 = 0;
            item1_use_value3 = 0;
            item2_use_value1 = 0;
            item2_use_value2 = 0;
            item2_use_value3 = 0;
            item3_use_value1 = 0;
            item3_use_value2 = 0;
            item3_use_value3 = 0;
            item4_use_value1 = 0;
            item4_use_value2 = 0;
            item4_use_value3 = 0;
        }

        // Rader
        radar_on_chk = false;

        // Item 사용 
        {
            // Items 1 to 3 are spent at game start. One unit is taken from the global stock,
            // clamped at zero, written to PlayerPrefs, and the item's 3-5-7 marker is set for this
            // game.
            if (GlobalVars.Guser_item1_cnt >= 1)
            {
                GlobalVars.Guser_item1_cnt--;
                if (GlobalVars.Guser_item1_cnt <= 0)
                {
                    GlobalVars.Guser_item1_cnt = 0;
                }

                PlayerPrefs.SetInt("User_Item1_Cnt", GlobalVars.Guser_item1_cnt);

                // Item 1 marker. It triggers the head start just below, and Receive_Medal_cnt
                // gives no medals for scores from 500 to 899 while it is set.
                item1_use_value1 = 3;
                item1_use_value2 = 5;
                item1_use_value3 = 7;

                item1_use_cnt++;
            }

            if (GlobalVars.Guser_item2_cnt >= 1)
            {
                GlobalVars.Guser_item2_cnt--;
                if (GlobalVars.Guser_item2_cnt <= 0)
                {
                    GlobalVars.Guser_item2_cnt = 0;
                }

                PlayerPrefs.SetInt("User_Item2_Cnt", GlobalVars.Guser_item2_cnt);

                // Item 2 marker. The button handlers keep input open after a press, so the choice
                // can be changed until the round is judged.
                item2_use_value1 = 3;
                item2_use_value2 = 5;
                item2_use_value3 = 7;

                item2_use_cnt++;
            }

            if (GlobalVars.Guser_item3_cnt >= 1)
            {
                GlobalVars.Guser_item3_cnt--;
                if (GlobalVars.Guser_item3_cnt <= 0)
                {
                    GlobalVars.Guser_item3_cnt = 0;
                }

                PlayerPrefs.SetInt("User_Item3_Cnt", GlobalVars.Guser_item3_cnt);

                // Item 3 marker. The FAIL phase checks it to offer one resurrection, and ReSurrect
                // clears it afterward.
                item3_use_value1 = 3;
                item3_use_value2 = 5;
                item3_use_value3 = 7;

                item3_use_cnt++;
            }
            // Item 4 needs both stock and GlobalVars.Grader_use_chk equal to 1. Unlike items 1 to
            // 3, it is not decremented or saved here.
            if (GlobalVars.Guser_item4_cnt >= 1 && GlobalVars.Grader_use_chk == 1)
            {
                item4_use_value1 = 3;
                item4_use_value2 = 5;
                item4_use_value3 = 7;

                item4_use_cnt++;
            }
        }
        GameMgr.instance.gamesave_information();

        // Auto 
        {
            // With item 1 the game starts with 500 points, booked as ten 50-point rounds:
            // hack_prevent_cnt 50 and score_cnt1 10. The three tallies then still agree in
            // GameScore (500 = 50 x 10 = 50 x 10). Game_Process jumps straight to SUCCESS, which
            // skips the first countdown and wall.
            if (item1_use_value1 == 3 && item1_use_value2 == 5 && item1_use_value3 == 7)
            {
                game_score = 500;
                hack_prevent_cnt = 50;
                score_cnt1 = 10;

                Game_Process = SUCCESS;
                GameMain_Scr.instance.Game_Sound_On(2);
            }
        }

        // Radar
        {
            // Shows the radar image with the sprite for upgrade levels 1 to 4. Any other level
            // hides it again, and radar_levelup_percent then gives a 0% chance, so the radar never
            // triggers.
            if (item4_use_value1 == 3 && item4_use_value2 == 5 && item4_use_value3 == 7)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").gameObject.SetActive(true);

                // Rader Level Up
                if (GlobalVars.Grader_upgrade_cnt == 1)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").GetComponent<UISprite>().spriteName = "radar1";
                }
                else if (GlobalVars.Grader_upgrade_cnt == 2)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").GetComponent<UISprite>().spriteName = "radar2";
                }
                else if (GlobalVars.Grader_upgrade_cnt == 3)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").GetComponent<UISprite>().spriteName = "radar3";
                }
                else if (GlobalVars.Grader_upgrade_cnt == 4)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").GetComponent<UISprite>().spriteName = "radar4";
                }
                else
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").gameObject.SetActive(false);
                }
            }
        }
    }

    // Game Init Screen Sprite
    void GameBtn_Init()
    {
        // Restores the normal sprite on each button. This also clears any rader_btn sprite that
        // Radar_Sprite set in the previous round.
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn1";
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn2";
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn3";
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn4";
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn5";
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").Find("sprite").GetComponent<UISprite>().spriteName = "game_btn6";
    }

    // Game Play Play Radar Percent
    int radar_levelup_percent(int temp_upgrade_cnt)
    {
        // Maps radar upgrade levels 1 to 4 to a 10, 20, 30 or 40 percent chance per round. Any
        // other level returns 0.
        if (temp_upgrade_cnt == 1)
        {
            return 10;
        }
        else if (temp_upgrade_cnt == 2)
        {
            return 20;
        }
        else if (temp_upgrade_cnt == 3)
        {
            return 30;
        }
        else if (temp_upgrade_cnt == 4)
        {
            return 40;
        }
        else
        {
            return 0;
        }
    }

    // Make Stage
    void Make_Stage()
    {
        // Game Init Screen Sprite
        GameBtn_Init();

        // Game Touch Screen Position Reset
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").localPosition = new Vector2(321, 239);
        // These six positions form a grid of two columns and three rows. They are the same slots
        // Pos_Vector2 returns for indices 0 to 5, so every new game starts with the buttons in
        // order before Ran_Pos shuffles them between rounds.
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").localPosition = new Vector2(533, 239);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").localPosition = new Vector2(321, 0);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").localPosition = new Vector2(533, 0);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").localPosition = new Vector2(321, -239);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").localPosition = new Vector2(533, -239);
    }

    // Play Scene Init
    public void GamePlay_Scene_Init()
    {
        // Shows the play screen and hides every overlay, character sprite, wall and end screen, so
        // each game starts from a blank view whatever state the previous game ended in.
        PrefabPlay.transform.Find("Game_Play").gameObject.SetActive(true);
        PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().text = "0";
        PrefabPlay.transform.Find("Game_Play").Find("Rader_Bar").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Rader_Ani").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Rader_Img").gameObject.SetActive(false);
        // Text_Num is primed with the first countdown sprite but stays hidden until the COUNT
        // phase shows it.
        PrefabPlay.transform.Find("Game_Play").Find("Text_Num").GetComponent<UISprite>().spriteName = "text_no3";
        PrefabPlay.transform.Find("Game_Play").Find("Text_Num").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Text_Nice").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Text_Aah").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Over").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Ani").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").gameObject.SetActive(false);
        PrefabPlay.transform.Find("Game_Score").gameObject.SetActive(false);
        // Best_Label gets alpha 0, so it stays invisible until GameScore finds a new nonzero best.
        PrefabPlay.transform.Find("Game_Score").Find("Best_Label").GetComponent<UILabel>().color = new Color(1, 0, 0, 0);
    }

    // Rader Pos Set
    void Radar_Ran_Pos(int temp_cnt)
    {
        // 위치 세팅
        for (var i = 0; i < radar_btn_num.Length; i++)
        {
            // Slot 0 is fixed to the correct symbol and every other slot draws 1 to 6. When a draw
            // repeats an earlier slot, i-- makes the loop redo the same index, giving six distinct
            // values with the correct one first. Example: temp_cnt 4, then draws 4 and 2. Slot 1
            // retries after the 4 and settles on 2, so buttons 4 and 2 are marked.
            if (i <= 0)
            {
                radar_btn_num[i] = temp_cnt;
            }
            else
            {
                radar_btn_num[i] = Rand_Num.Next(0, 6) + 1;
            }

            // 중복체크
            for (var j = 0; j < i; j++)
            {
                if (radar_btn_num[i] == radar_btn_num[j])
                {
                    i--;
                    break;
                }
            }
        }

        // Only the first two entries are used: the correct button and one other. A triggered radar
        // therefore narrows the choice to two buttons.
        Radar_Sprite(radar_btn_num[0]);
        Radar_Sprite(radar_btn_num[1]);
    }

    // Ran_Pos
    void Ran_Pos()
    {
        // 위치 세팅
        for (var i = 0; i < btn_num.Length; i++)
        {
            // Each slot draws 0 to 5 and redoes its index on a repeat. The loop ends once btn_num
            // holds a permutation of the six grid slots.
            btn_num[i] = Rand_Num.Next(0, 6);

            // 중복체크
            for (var j = 0; j < i; j++)
            {
                if (btn_num[i] == btn_num[j])
                {
                    i--;
                    break;
                }
            }
        }

        // Make Btn Pos
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").localPosition = Pos_Vector2(btn_num[0]);
        // Button n moves to grid slot btn_num[n-1]. Where each symbol sits changes every round,
        // while each button keeps its own handler and symbol.
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").localPosition = Pos_Vector2(btn_num[1]);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").localPosition = Pos_Vector2(btn_num[2]);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").localPosition = Pos_Vector2(btn_num[3]);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").localPosition = Pos_Vector2(btn_num[4]);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").localPosition = Pos_Vector2(btn_num[5]);
    }

    // radar Sprite
    void Radar_Sprite(int temp_num)
    {
        // Values 1 to 6 select Game_Btn1 to Game_Btn6; any other value changes nothing.
        switch (temp_num)
        {
            case 1:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn1";
                break;
            case 2:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn2";
                break;
            case 3:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn3";
                break;
            case 4:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn4";
                break;
            case 5:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn5";
                break;
            case 6:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").Find("sprite").GetComponent<UISprite>().spriteName = "rader_btn6";
                break;
        }
    }

    // Pos Vector2
    Vector2 Pos_Vector2(int temp_num)
    {
        // Indices 0 to 5 map to the grid slots listed in Make_Stage; any other index returns (0,
        // 0).
        Vector2 temp_vec2 = new Vector2(0, 0);

        switch (temp_num)
        {
            case 0:
                temp_vec2 = new Vector2(321, 239);
                break;
            case 1:
                temp_vec2 = new Vector2(533, 239);
                break;
            case 2:
                temp_vec2 = new Vector2(321, 0);
                break;
            case 3:
                temp_vec2 = new Vector2(533, 0);
                break;
            case 4:
                temp_vec2 = new Vector2(321, -239);
                break;
            case 5:
                temp_vec2 = new Vector2(533, -239);
                break;
        }

        return temp_vec2;
    }

    // Player_1 Screen Touch
    public void Game_P1_Btn()
    {
        // Presses count only while click_chk is open. Process opens it at the start of each wall
        // approach and closes it on success; without item 2, the first press also closes it.
        if (click_chk == true)
        {
            Char_Status = CH_P1;
            // Press time in milliseconds after the approach began. Process divides it by 10 to
            // pick the scoring band, so when several presses are allowed, the last one decides the
            // points.
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            // With item 2, input stays open so the choice can still change. The sound plays only
            // from the second press onward, because click_sound_chk is still false at the first.
            // Without item 2, the first press locks input for the round.
            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            // Disables this button's collider and re-enables the other five. The same button
            // cannot be pressed twice in a row, but a different one can while input is open.
            Play_Btn_One_Click(CH_P1);
        }
    }

    // Player_2 Screen Touch
    public void Game_P2_Btn()
    {
        if (click_chk == true)
        {
            // Same steps as Game_P1_Btn for symbol 2 and Game_Btn2.
            Char_Status = CH_P2;
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            Play_Btn_One_Click(CH_P2);
        }
    }

    // Player_3 Screen Touch
    public void Game_P3_Btn()
    {
        if (click_chk == true)
        {
            // Same steps as Game_P1_Btn for symbol 3 and Game_Btn3.
            Char_Status = CH_P3;
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            Play_Btn_One_Click(CH_P3);
        }
    }

    // Player_4 Screen Touch
    public void Game_P4_Btn()
    {
        if (click_chk == true)
        {
            // Same steps as Game_P1_Btn for symbol 4 and Game_Btn4.
            Char_Status = CH_P4;
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            Play_Btn_One_Click(CH_P4);
        }
    }

    // Player_5 Screen Touch
    public void Game_P5_Btn()
    {
        if (click_chk == true)
        {
            // Same steps as Game_P1_Btn for symbol 5 and Game_Btn5.
            Char_Status = CH_P5;
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            Play_Btn_One_Click(CH_P5);
        }
    }

    // Player_6 Screen Touch
    public void Game_P6_Btn()
    {
        if (click_chk == true)
        {
            // Same steps as Game_P1_Btn for symbol 6 and Game_Btn6.
            Char_Status = CH_P6;
            push_first_time = GlobalVars.GetCurrentMilliseconds() - runing_first_time;

            if (item2_use_value1 == 3 && item2_use_value2 == 5 && item2_use_value3 == 7)
            {
                if (click_sound_chk == true)
                {
                    GameMain_Scr.instance.Game_Sound_On(3);
                }
            }
            else
            {
                click_chk = false;
            }

            click_sound_chk = true;

            Play_Btn_One_Click(CH_P6);
        }
    }

    // ran_wall
    void ran_wall(int temp_diffi_speed)
    {
        // Converts milliseconds to seconds for the tween durations; diffi_speed 1700 gives 1.7 s.
        // This matches the time Process waits before judging, so the wall reaches full size just
        // as the round is decided.
        float temp_game_speed = (float)temp_diffi_speed / 1000;

        // Each tween is reset before its endpoints and duration change, so every round restarts
        // from the small, far position instead of continuing from the last round's state.
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().from = new Vector2(0.302f, 0.302f);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().to = new Vector2(1, 1);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().duration = temp_game_speed;
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().Play(true);

        // Char_Wall and Game_Wall share the same scale and duration but follow slightly different
        // paths. Both layers travel together from near the top toward the lower left.
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().from = new Vector2(-206.5f, 189.5f);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().to = new Vector2(-215f, -169);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().duration = temp_game_speed;
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().Play(true);

        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().from = new Vector2(0.302f, 0.302f);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().to = new Vector2(1, 1);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().duration = temp_game_speed;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().Play(true);

        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().from = new Vector2(-206.5f, 204.5f);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().to = new Vector2(-214.0f, -120);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().duration = temp_game_speed;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().Play(true);

    }

    // 오버
    void over_wall()
    {
        // A short 0.3 s push on success. It starts where ran_wall's tweens end, grows to 1.02 and
        // shifts a few units down.
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().from = new Vector2(1, 1);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().to = new Vector2(1.02f, 1.02f);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().duration = 0.3f;
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenScale>().Play(true);

        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().from = new Vector2(-215f, -169);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().to = new Vector2(-216f, -173.5f);
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().duration = 0.3f;
        PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<TweenPosition>().Play(true);

        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().from = new Vector2(1, 1);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().to = new Vector2(1.02f, 1.02f);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().duration = 0.3f;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenScale>().Play(true);

        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().ResetToBeginning();
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().from = new Vector2(-214.0f, -120);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().to = new Vector2(-214.5f, -123.5f);
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().duration = 0.3f;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").GetComponent<TweenPosition>().Play(true);
    }

    // 난이도
    void Diffi_Process()
    {
        // Picks the wall time (diffi_speed, in milliseconds) and the countdown step (diffi_count,
        // in hundredths) from the current score. It runs on every PROCESS tick before Process.
        // Example: 360 points give 1500 ms and 0.3 s per step; 900 or more give 1000 ms and 0.2 s.
        if (game_score >= 0 && game_score < 100)
        {
            diffi_speed = 2000;
            diffi_count = 50;
        }
        else if (game_score >= 100 && game_score < 350)
        {
            diffi_speed = 1700;
            diffi_count = 30;
        }
        else if (game_score >= 350 && game_score < 500)
        {
            diffi_speed = 1500;
            diffi_count = 30;
        }
        else if (game_score >= 500 && game_score < 700)
        {
            diffi_speed = 1500;
            diffi_count = 20;
        }
        else if (game_score >= 700 && game_score < 900)
        {
            diffi_speed = 1300;
            diffi_count = 20;
        }
        else if (game_score >= 900)
        {
            diffi_speed = 1000;
            diffi_count = 20;
        }
    }

    // Process
    void Process()
    {
        // Count Process
        if (Game_Process == COUNT)
        {
            // Initialise
            if (count_time_chk == false)
            {
                // Runs once per countdown. It stamps the start time and, with the radar item,
                // rolls whether this round gets the radar.
                count_first_time = GlobalVars.GetCurrentMilliseconds();

                // Radar
                if (item4_use_value1 == 3 && item4_use_value2 == 5 && item4_use_value3 == 7)
                {
                    tmp_radar_percent = radar_levelup_percent(GlobalVars.Grader_upgrade_cnt);
                    // The roll is 1 to 100, so at level 3 (30%) rolls 1 to 30 turn the radar on
                    // and show its animation and bar.
                    tmp_rand_cnt = Rand_Num.Next(0, 100) + 1;
                    if (tmp_radar_percent >= tmp_rand_cnt)
                    {
                        PrefabPlay.transform.Find("Game_Play").Find("Rader_Ani").gameObject.SetActive(true);
                        PrefabPlay.transform.Find("Game_Play").Find("Rader_Bar").gameObject.SetActive(true);
                        GameMain_Scr.instance.Game_Sound_On(5);
                        radar_on_chk = true;
                    }
                    else
                    {
                        radar_on_chk = false;
                    }
                }

                count_time_chk = true;
            }

            // 시작 카운트
            count_time = (GlobalVars.GetCurrentMilliseconds() - count_first_time) / 10;

            // 준비
            if (count_time >= 0 && count_time <= diffi_count)
            {
                // count_time is elapsed hundredths of a second. With diffi_count 50, the sprites
                // 3, 2 and 1 show for 0.5 s each and GO comes at 150, after 1.5 s. Where two
                // ranges share an endpoint, the earlier branch wins.
                PrefabPlay.transform.Find("Game_Play").Find("Text_Num").GetComponent<UISprite>().spriteName = "text_no3";
                PrefabPlay.transform.Find("Game_Play").Find("Text_Num").gameObject.SetActive(true);

                // Resetting to CH_RUN during the first step makes DrawAll set char_stop back to 0,
                // so no choice from a previous round can count.
                Char_Status = CH_RUN;
            }
            // 1
            else if (count_time >= diffi_count && count_time <= (diffi_count + diffi_count))
            {
                PrefabPlay.transform.Find("Game_Play").Find("Text_Num").GetComponent<UISprite>().spriteName = "text_no2";
            }
            // 2
            else if (count_time >= (diffi_count + diffi_count) && count_time <= (diffi_count + diffi_count + diffi_count))
            {
                PrefabPlay.transform.Find("Game_Play").Find("Text_Num").GetComponent<UISprite>().spriteName = "text_no1";
            }
            // GO
            else if (count_time >= (diffi_count + diffi_count + diffi_count))
            {
                // Leaving COUNT hides the number and the radar visuals. Clearing count_time_chk
                // makes the next countdown start fresh.
                PrefabPlay.transform.Find("Game_Play").Find("Text_Num").gameObject.SetActive(false);
                Game_Process = RUNING;

                // Radar
                PrefabPlay.transform.Find("Game_Play").Find("Rader_Ani").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Play").Find("Rader_Bar").gameObject.SetActive(false);

                count_time_chk = false;
            }
        }
        // Success / Fail
        else if (Game_Process == RUNING)
        {
            // Runing Initialize
            if (runing_time_chk == false)
            {
                // Runs once per round. It draws the symbol 1 to 6, opens input with a silent first
                // press, stamps the start time, shows both wall layers with the matching sprite,
                // and starts their approach tween.
                runing_rnd_num = Rand_Num.Next(0, 6) + 1;
                game_wall = runing_rnd_num;
                click_chk = true;
                click_sound_chk = false;
                runing_first_time = GlobalVars.GetCurrentMilliseconds();
                PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").gameObject.SetActive(true);
                PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").gameObject.SetActive(true);

                if (runing_rnd_num == 1)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall1";
                }
                else if (runing_rnd_num == 2)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall2";
                }
                else if (runing_rnd_num == 3)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall3";
                }
                else if (runing_rnd_num == 4)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall4";
                }
                else if (runing_rnd_num == 5)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall5";
                }
                else if (runing_rnd_num == 6)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").GetComponent<UISprite>().spriteName = "game_wall6";
                }

                ran_wall(diffi_speed);

                // CH_RUN is not a button, so this only re-enables all six colliders after the
                // previous round's press.
                Play_Btn_One_Click(CH_RUN);

                // Radar
                if (item4_use_value1 == 3 && item4_use_value2 == 5 && item4_use_value3 == 7)
                {
                    if (radar_on_chk == true)
                    {
                        // Marks the correct button and one other, but only when this round's radar
                        // roll succeeded.
                        Radar_Ran_Pos(game_wall);
                    }
                }

                runing_time_chk = true;
            }

            // Both sides are in hundredths; diffi_speed 2000 judges once 200 have passed. The
            // round is judged only here, so an early press still waits for the wall to arrive.
            if (((GlobalVars.GetCurrentMilliseconds() - runing_first_time) / 10) >= (diffi_speed / 10))
            {
                // DrawAll runs after Process, so char_stop here comes from the previous tick. A
                // round with no press leaves char_stop at 0, which never equals a wall symbol 1 to
                // 6.
                if (game_wall == char_stop)
                {
                    // Success Move
                    {
                        Game_Process = SUCCESS;

                        // scoring
                        push_time = diffi_speed / 10 / 3 / 2;
                        // push_time is one sixth of the window in whole hundredths: for 2000 ms,
                        // 200 / 3 = 66 and 66 / 2 = 33. A press at 1 to 134 scores 50, one at 135
                        // to 167 scores 45, and any other time scores 40. Each award also adds a
                        // tenth to hack_prevent_cnt and one to the matching score_cnt.
                        if (push_first_time / 10 > 0 && push_first_time / 10 <= (diffi_speed / 10 - push_time - push_time))
                        {
                            game_score += 50;
                            hack_prevent_cnt += 5;
                            score_cnt1++;
                        }
                        else if (push_first_time / 10 > (diffi_speed / 10 - push_time - push_time) && push_first_time / 10 <= (diffi_speed / 10 - push_time))
                        {
                            game_score += 45;
                            hack_prevent_cnt += 4.5f;
                            score_cnt2++;
                        }
                        else
                        {
                            game_score += 40;
                            hack_prevent_cnt += 4;
                            score_cnt3++;
                        }

                        // Success sounds play as one-shots on the same source, over the looping
                        // background track.
                        GetComponent<AudioSource>().volume = 1;
                        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/nice1") as AudioClip);
                        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/nice_efftect") as AudioClip); // 효과음
                    }
                }
                else
                {
                    // Game Oveer
                    {
                        // A wrong or missing choice ends the round. game_end_speed restarts the
                        // tick counter for the collapse animation.
                        Game_Process = FAIL;
                        game_end_speed = 0;

                        Handheld.Vibrate();

                        GetComponent<AudioSource>().volume = 1;
                        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/end1") as AudioClip);
                        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/end_efftect") as AudioClip);
                    }
                }
            }
        }
        // Next Runing 
        else if (Game_Process == SUCCESS)
        {
            // Success
            if (over_time_chk == false)
            {
                // Once per success: stamp the time, show the Nice text, play the wall push and
                // close input so no press lands during the pause.
                over_first_time = GlobalVars.GetCurrentMilliseconds();

                PrefabPlay.transform.Find("Game_Play").Find("Text_Nice").gameObject.SetActive(true);

                over_wall();

                click_chk = false;
                over_time_chk = true;
            }

            over_time = (GlobalVars.GetCurrentMilliseconds() - over_first_time) / 10;

            if (over_time >= 100) // 1초
            {
                // After the pause, clear the per-round fields, restore the button sprites, shuffle
                // the button positions and return to COUNT. Score, tallies and item markers carry
                // over to the next round.
                count_time = 0;
                push_first_time = 0;
                tmp_radar_percent = 0;
                tmp_rand_cnt = 0;

                click_chk = false;
                runing_time_chk = false;

                game_wall = 0;
                char_stop = 0;

                over_time_chk = false;
                over_first_time = 0;
                over_time = 0;

                PrefabPlay.transform.Find("Game_Play").Find("Text_Nice").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").gameObject.SetActive(false);

                GameBtn_Init();

                Ran_Pos();

                // Radar
                radar_on_chk = false;

                Game_Process = COUNT;
            }
        }
        // game over
        else if (Game_Process == FAIL)
        {
            // Once per fail: char_end_chk freezes DrawAll's character sprites, and the loss sprite
            // and text are shown in place of the run or choice sprite.
            if (game_fail_chk == false)
            {
                char_end_chk = true;

                PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over1";
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").gameObject.SetActive(true);
                PrefabPlay.transform.Find("Game_Play").Find("Text_Aah").gameObject.SetActive(true);

                game_fail_chk = true;
            }

            // Ticks 1 to 30 step through game_over1 to game_over5, six ticks each, in the branches
            // below. After tick 30 the sprite hides and a timed wait begins.
            game_end_speed++;

            if (game_end_speed > 30)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").gameObject.SetActive(false);

                // over_time_chk was cleared by the last success reset or by InitGame, so the wait
                // measures from the first tick past 30.
                if (over_time_chk == false)
                {
                    over_first_time = GlobalVars.GetCurrentMilliseconds();

                    over_time_chk = true;
                }

                over_time = (GlobalVars.GetCurrentMilliseconds() - over_first_time) / 10;

                // After 0.3 s the game either offers the resurrection or ends.
                if (over_time >= 30)
                {
                    if (item3_use_value1 == 3 && item3_use_value2 == 5 && item3_use_value3 == 7)
                    {
                        // With item 3, clearing highlight_time_chk makes ReSurrect run its setup.
                        // The switch to RESURRECT waits until over_time reaches 120 (1.2 s).
                        highlight_time_chk = false;

                        // 부활카운트
                        if (over_time >= 120)
                        {
                            // 부활카운트
                            GlobalVars.GAME_STATUS = GlobalVars.RESURRECT;
                        }
                    }
                    else
                    {
                        // The background track stops only on this path, where no resurrection
                        // follows.
                        if (GetComponent<AudioSource>().isPlaying == true)
                        {
                            GetComponent<AudioSource>().Stop();
                        }
                        // Game length in whole seconds, used later to format the play time in the
                        // saved score entry.
                        total_game_time = (GlobalVars.GetCurrentMilliseconds() / 1000) - first_game_time;
                        create_banner_chk1 = false;
                        create_banner_chk2 = false;
                        highlight_time_chk = false;

                        // The score picks the game-over animation: below 300 gives GAMEOVER1, 300
                        // to 899 gives GAMEOVER2, and 900 or more gives GAMEOVER3.
                        if (game_score >= 0 && game_score < 300)
                        {
                            GlobalVars.GAME_STATUS = GlobalVars.GAMEOVER1;
                        }
                        else if (game_score >= 300 && game_score < 900)
                        {
                            GlobalVars.GAME_STATUS = GlobalVars.GAMEOVER2;
                        }
                        else if (game_score >= 900)
                        {
                            GlobalVars.GAME_STATUS = GlobalVars.GAMEOVER3;
                        }
                    }
                }
            }
            else if (game_end_speed >= 0 && game_end_speed <= 6)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over1";
            }
            else if (game_end_speed > 6 && game_end_speed <= 12)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over2";
            }
            else if (game_end_speed > 12 && game_end_speed <= 18)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over3";
            }
            else if (game_end_speed > 18 && game_end_speed <= 24)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over4";
            }
            else if (game_end_speed > 24 && game_end_speed <= 30)
            {
                PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over5";
            }
        }
    }

    // Draw
    void DrawAll()
    {
        // The run frame is game_speed % 40 / 10, which gives 0 to 3, each held for 5 ticks.
        // Example: game_speed 22 gives 22 / 10 = 2 and shows game_run3.
        game_speed += 2;
        game_cnt = ((game_speed % 40) / 10);

        // Game screen sprite Id change
        {
            // Run
            if (char_end_chk == false)
            {
                // char_stop records the state just drawn, and Process judges it on the next tick.
                // While char_end_chk is set, this block changes nothing.
                if (Char_Status == CH_RUN)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(true);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").GetComponent<UISprite>().spriteName = "game_run" + (game_cnt + 1);
                    char_stop = CH_RUN;
                }
                else if (Char_Status == CH_P1)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char1";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P1;
                }
                else if (Char_Status == CH_P2)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char2";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P2;
                }
                else if (Char_Status == CH_P3)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char3";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P3;
                }
                else if (Char_Status == CH_P4)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char4";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P4;
                }
                else if (Char_Status == CH_P5)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char5";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P5;
                }
                else if (Char_Status == CH_P6)
                {
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Run").gameObject.SetActive(false);
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").GetComponent<UISprite>().spriteName = "game_char6";
                    PrefabPlay.transform.Find("Game_Play").Find("Char_Stop").gameObject.SetActive(true);
                    char_stop = CH_P6;
                }
            }
        }

        // The score turns pink during the success pause and is black otherwise.
        if (Game_Process == SUCCESS)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().color = new Color(1F, 0.08235294F, 0.6509804F);
            PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().effectColor = new Color(1F, 0.08235294F, 0.6509804F);
        }
        else
        {
            PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().color = new Color(0F, 0F, 0F);
            PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().effectColor = new Color(0F, 0F, 0F);
        }

        // The label is rewritten from game_score on every PROCESS tick.
        PrefabPlay.transform.Find("Game_Play").Find("Score_Label").GetComponent<UILabel>().text = game_score + "";
    }

    // ReSurrect
    void ReSurrect()
    {
        // Once on entry: reset the clock, show the loss sprite and play sound 4. After that, the
        // frames run from game_over5 back to game_over1, six ticks each, reversing the collapse.
        if (highlight_time_chk == false)
        {
            highlight_speed = 0;

            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").gameObject.SetActive(true);
            GameMain_Scr.instance.Game_Sound_On(4);

            highlight_time_chk = true;
        }
        highlight_speed += 1;

        if (highlight_speed >= 0 && highlight_speed <= 6)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over5";
        }
        else if (highlight_speed > 6 && highlight_speed <= 12)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over4";
        }
        else if (highlight_speed > 12 && highlight_speed <= 18)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over3";
        }
        else if (highlight_speed > 18 && highlight_speed <= 24)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over2";
        }
        else if (highlight_speed > 24 && highlight_speed <= 30)
        {
            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").GetComponent<UISprite>().spriteName = "game_over1";
        }
        else if (highlight_speed > 30)
        {
            // After 30 ticks, the same per-round reset as after a success runs, plus clearing the
            // fail flags and hiding the loss visuals. Play resumes at a fresh countdown with the
            // score kept.
            count_time = 0;
            push_first_time = 0;

            click_chk = false;
            runing_time_chk = false;

            game_wall = 0;
            char_stop = 0;

            over_time_chk = false;
            over_first_time = 0;
            over_time = 0;

            PrefabPlay.transform.Find("Game_Play").Find("Char_Wall").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Play").Find("Game_Wall").gameObject.SetActive(false);

            GameBtn_Init();

            Ran_Pos();

            // Radar
            radar_on_chk = false;

            Game_Process = COUNT;

            game_fail_chk = false;
            char_end_chk = false;

            PrefabPlay.transform.Find("Game_Play").Find("Char_Over").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Play").Find("Text_Aah").gameObject.SetActive(false);

            // Clearing the item 3 marker limits the game to one resurrection; the next fail ends
            // it.
            item3_use_value1 = 0;
            item3_use_value2 = 0;
            item3_use_value3 = 0;
            // Returning to PROCESS resumes the round loop in FixedUpdate.
            GlobalVars.GAME_STATUS = GlobalVars.PROCESS;
        }
    }

    // GameOver
    void GameOver()
    {
        // Once on entry: hide the play screen, show only the animation for the current GAMEOVERn
        // status with its parts hidden, and open the score panel with Best_Label transparent.
        if (highlight_time_chk == false)
        {
            highlight_speed = 0;
            highlight_cnt = 0;

            PrefabPlay.transform.Find("Game_Play").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").gameObject.SetActive(true);

            if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER1)
            {
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").Find("bit1").GetComponent<UISprite>().spriteName = "bit1_1";
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").gameObject.SetActive(true);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").gameObject.SetActive(false);
            }
            else if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER2)
            {
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_1").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_2").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_3").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_4").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_5").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_6").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_7").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_8").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_9").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_10").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_11").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_12").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_13").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").gameObject.SetActive(true);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").gameObject.SetActive(false);
            }
            else if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER3)
            {
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_1").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_4").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_5").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_6").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_7").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_8").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_9").gameObject.SetActive(false);
                PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").gameObject.SetActive(true);
            }

            PrefabPlay.transform.Find("Game_Score").gameObject.SetActive(true);
            // GameScore overwrites these labels with 0 on entry and then with the counting values.
            PrefabPlay.transform.Find("Game_Score").Find("Score_Label").GetComponent<UILabel>().text = "99999";
            PrefabPlay.transform.Find("Game_Score").Find("Medal_Label").GetComponent<UILabel>().text = "99999";
            PrefabPlay.transform.Find("Game_Score").Find("Best_Label").GetComponent<UILabel>().color = new Color(1, 0, 0, 0);
            highlight_time_chk = true;
        }

        // Animation clock that adds 1.5 per tick. highlight_cnt = highlight_speed % 30 / 10 cycles
        // through 0, 1 and 2; for example, 45 gives 15 / 10, which truncates to 1.
        highlight_speed += 1.5f;
        highlight_cnt = (int)((highlight_speed % 30) / 10);

        // ani
        {
            // Interstitial
            Admob_Create_Interstitial();

            // ani bit1
            if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER1)
            {
                GameOver1_ani();
            }
            // ani bit2
            else if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER2)
            {
                GameOver2_ani();
            }
            // ani bit3
            else if (GlobalVars.GAME_STATUS == GlobalVars.GAMEOVER3)
            {
                GameOver3_ani();
            }
        }
    }

    // Game Score
    void GameScore()
    {
        // Once on entry: update the back-key entries, zero the labels, hide the animation,
        // validate and save the result, award medals, and maybe show an interstitial. Afterward,
        // each tick advances the counting animation.
        if (game_score_chk == false)
        {
            GameMgr.instance.System_Backkey_delete();
            GameMgr.instance.System_Backkey_insert(3);

            PrefabPlay.transform.Find("Game_Score").Find("Score_Label").GetComponent<UILabel>().text = "0";
            PrefabPlay.transform.Find("Game_Score").Find("Medal_Label").GetComponent<UILabel>().text = "0";
            PrefabPlay.transform.Find("Game_Ani").gameObject.SetActive(false);
            tmp_ani_score = 0;
            tmp_ani_medal = 0;

            // Initialize
            Receive_Medal_cnt(0);

            // All three tallies must agree. Example: two 50-point rounds and one 45-point round
            // give game_score 145, hack_prevent_cnt 14.5 x 10 = 145, and 50 x 2 + 45 = 145. If
            // they differ, nothing is saved, no medals are given, and the display keeps the zero
            // medals set just above.
            int temp_hack_prevent_cnt = (int)(hack_prevent_cnt * 10);

            int temp_score_cnt = (50 * score_cnt1) + (45 * score_cnt2) + (40 * score_cnt3);

            if (game_score == temp_hack_prevent_cnt &&
                game_score == temp_score_cnt && temp_hack_prevent_cnt == temp_score_cnt)
            {
                GameMgr.instance.gamesave_information();

                // A score equal to the stored best also counts, so a tie is written again.
                if (game_score >= GlobalVars.Guser_best_score)
                {
                    PlayerPrefs.SetInt("User_Reg_Score_Chk", 1);
                    PlayerPrefs.SetInt("User_Best_Score", game_score);

                    // save score
                    {
                        // The list is cleared first, so the saved list holds only this entry.
                        GlobalVars.Guser_score_List.Clear();
                        post_score_entry score_entry = new post_score_entry();
                        score_entry.p_score = game_score + "";
                        score_entry.p_item1_use_cnt = item1_use_cnt + "";
                        score_entry.p_item2_use_cnt = item2_use_cnt + "";
                        score_entry.p_item3_use_cnt = item3_use_cnt + "";
                        score_entry.p_item4_use_cnt = item4_use_cnt + "";
                        score_entry.p_cnt1 = score_cnt1 + "";
                        score_entry.p_cnt2 = score_cnt2 + "";
                        score_entry.p_cnt3 = score_cnt3 + "";

                        // The play seconds are added to midnight of 1 January 1970 only to format
                        // them. 75 s gives 00:01:15, shown as 01:15; 3700 s keeps the hour and
                        // shows 01:01:40.
                        System.TimeSpan t = System.TimeSpan.FromMilliseconds(total_game_time * 1000);
                        System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, 0) + t;

                        if (int.Parse(time.ToString("HH")) > 0)
                        {
                            score_entry.p_gametime = time.ToString("HH:mm:ss");
                        }
                        else
                        {
                            score_entry.p_gametime = time.ToString("mm:ss");
                        }
                        score_entry.p_game_ver = GlobalVars.Ggame_ver + "";
                        // The date stamp uses the device's local date.
                        score_entry.p_ndate_value = System.DateTime.Now.ToString("yyyyMMdd");
                        GlobalVars.Guser_score_List.Add(score_entry);
                        GameMgr.instance.SaveData("User_Score_List", GlobalVars.Guser_score_List);

                        // A zero score never lights Best_Label, even when it ties the best.
                        if (game_score != 0)
                        {
                            PrefabPlay.transform.Find("Game_Score").Find("Best_Label").GetComponent<UILabel>().color = new Color(1, 0, 0, 1);
                        }
                    }
                }

                // Hack Medal
                if (GameMgr.instance.Hack_Prevent_Medal_Chk() == true)
                {
                    // GameMgr's medal check runs before this game's medals are added, and
                    // Hack_Prevent_Medal_Make runs after the totals change. The popup text is
                    // passed to GameMgr as given.
                    GameMgr.instance.Hack_Prevent_Medal_Init();
                    GameMgr.instance.Popup2(false, false, false, false, "정리 완료", "이상한 메달을 발견하였습니다.");
                }

                // Recomputed from the validated score. The chosen type's stored total then grows
                // by medal_cnt; for example, 750 points without item 1 add 3 silver.
                Receive_Medal_cnt(game_score);

                if (medal_type == 0)
                {
                    // The compound assignment updates the global count first, and the new total is
                    // what gets saved.
                    PlayerPrefs.SetInt("User_Bronze_Medal", GlobalVars.Guser_bronze_medal += medal_cnt);
                }
                else if (medal_type == 1)
                {
                    PlayerPrefs.SetInt("User_Silver_Medal", GlobalVars.Guser_silver_medal += medal_cnt);
                }
                else if (medal_type == 2)
                {
                    PlayerPrefs.SetInt("User_Gold_Medal", GlobalVars.Guser_gold_medal += medal_cnt);
                }

                GameMgr.instance.Hack_Prevent_Medal_Make();
            }

            // Interstitial
            if (GameMain_Scr.instance.game_interstitial_cnt >= 4)
            {
                // Once the counter reaches 4 the interstitial is shown and the count restarts from
                // 0.
                GameMain_Scr.instance.Interstitial_Display();
                GameMain_Scr.instance.game_interstitial_cnt = 0;
            }
            game_score_chk = true;
        }

        if (game_score > tmp_ani_score)
        {
            // The count-up step is score / 100 + 1 per tick. For 145 it rises by 2 and reaches 146
            // on tick 73; the next tick the else branch snaps it back to 145.
            tmp_ani_score += (game_score / 100) + 1;
        }
        else if (game_score <= tmp_ani_score)
        {
            tmp_ani_score = game_score;
        }

        PrefabPlay.transform.Find("Game_Score").Find("Score_Label").GetComponent<UILabel>().text = tmp_ani_score + "";

        if (medal_type == 0)
        {
            PrefabPlay.transform.Find("Game_Score").Find("Medal_Sprite").GetComponent<UISprite>().spriteName = "score_bronze";
        }
        else if (medal_type == 1)
        {
            PrefabPlay.transform.Find("Game_Score").Find("Medal_Sprite").GetComponent<UISprite>().spriteName = "score_silver";
        }
        else if (medal_type == 2)
        {
            PrefabPlay.transform.Find("Game_Score").Find("Medal_Sprite").GetComponent<UISprite>().spriteName = "score_gold";
        }

        if (medal_cnt > tmp_ani_medal)
        {
            // The medal count uses the same stepping. With at most 3 medals, it rises by 1 per
            // tick.
            tmp_ani_medal += (medal_cnt / 100) + 1;
        }
        else if (medal_cnt <= tmp_ani_medal)
        {
            tmp_ani_medal = medal_cnt;
        }
        PrefabPlay.transform.Find("Game_Score").Find("Medal_Label").GetComponent<UILabel>().text = tmp_ani_medal + "";

    }

    // fixedUpdate
    void FixedUpdate()
    {
        // GAME_STATUS lives in GlobalVars and is also changed by GameStart and the phase code, so
        // each tick runs only the handler for the current status. READY and unlisted values do
        // nothing. The tick-based counters (game_speed, game_end_speed, highlight_speed) advance
        // at the fixed-update rate.
        switch (GlobalVars.GAME_STATUS)
        {
            case GlobalVars.READY:
                break;
            case GlobalVars.PROCESS:
                // Difficulty is refreshed before Process, and DrawAll runs last. Changing this
                // order would change which tick's char_stop Process judges.
                Diffi_Process();
                Process();
                DrawAll();
                break;
            case GlobalVars.GAMEOVER1:
                GameOver();
                break;
            case GlobalVars.GAMEOVER2:
                GameOver();
                break;
            case GlobalVars.GAMEOVER3:
                GameOver();
                break;
            case GlobalVars.GAMESCORE:
                GameScore();
                break;
            case GlobalVars.RESURRECT:
                ReSurrect();
                break;
        }
    }

    // Game Over
    void GameOver1_ani()
    {
        // Cycles bit1_1 to bit1_3 with highlight_cnt while highlight_speed is below 120 (80
        // ticks), and holds the frame until 180. It then switches to GAMESCORE with game_score_chk
        // cleared, so GameScore runs its setup.
        if (highlight_speed >= 0.0f && highlight_speed < 120.0f)
        {
            // The sound plays when highlight_cnt is 0 and is re-armed when it reaches 2, so it
            // repeats once per loop of three frames.
            if (highlight_cnt == 0 && over_snd_chk == 0)
            {
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/over1") as AudioClip);
                over_snd_chk = 1;
            }

            if (highlight_cnt == 2)
            {
                over_snd_chk = 0;
            }

            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene1").Find("bit1").GetComponent<UISprite>().spriteName = "bit1_" + (highlight_cnt + 1);
        }
        else if (highlight_speed >= 120.0f && highlight_speed < 180.0f)
        {
        }
        else if (highlight_speed >= 180.0f)
        {
            game_score_chk = false;
            GlobalVars.GAME_STATUS = GlobalVars.GAMESCORE;
        }


        // banner
        if (highlight_speed >= 100.0f)
        {
            // The banner is requested from 100 onward; the guard in Admob_Create_Banner keeps it
            // to one request.
            Admob_Create_Banner();
        }
    }

    // Game Over
    void GameOver2_ani()
    {
        // Steps through the bit2 parts in 6-unit windows of highlight_speed, which is four ticks
        // each at +1.5. It plays over2 at the start and the effect sound between 36 and 42. Empty
        // windows hold the picture, and above 150 (100 ticks) it moves to GAMESCORE.
        if (highlight_speed >= 0.0f && highlight_speed <= 6f)
        {
            if (over_snd_chk == 0)
            {
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/over2") as AudioClip);
                over_snd_chk = 1;
            }
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_1").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_2").gameObject.SetActive(true);
        }
        else if (highlight_speed > 6f && highlight_speed <= 12f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_3").gameObject.SetActive(true);
        }
        else if (highlight_speed > 12f && highlight_speed <= 18f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_3").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_4").gameObject.SetActive(true);
        }
        else if (highlight_speed > 18f && highlight_speed <= 24f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_4").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_5").gameObject.SetActive(true);
        }
        else if (highlight_speed > 24f && highlight_speed <= 30f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_5").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_6").gameObject.SetActive(true);
        }
        else if (highlight_speed > 30f && highlight_speed <= 36f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_6").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_7").gameObject.SetActive(true);
        }
        else if (highlight_speed > 36f && highlight_speed <= 42f)
        {
            // Moving over_snd_chk from 1 to 2 makes the effect sound play once, even though this
            // window spans several ticks.
            if (over_snd_chk == 1)
            {
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/over_efftect") as AudioClip);
                over_snd_chk = 2;
            }
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_1").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_7").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_8").gameObject.SetActive(true);
        }
        else if (highlight_speed > 42f && highlight_speed <= 48f)
        {
        }
        else if (highlight_speed > 48f && highlight_speed <= 54f)
        {
        }
        else if (highlight_speed > 54f && highlight_speed <= 60f)
        {
        }
        else if (highlight_speed > 60f && highlight_speed <= 66f)
        {
        }
        else if (highlight_speed > 66f && highlight_speed <= 72f)
        {
        }
        else if (highlight_speed > 72f && highlight_speed <= 78f)
        {
        }
        else if (highlight_speed > 78f && highlight_speed <= 84f)
        {
            // From 78 to 96, pairs of parts replace each other every 6 units, ending with bit2_13
            // shown until the switch to the score screen.
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_8").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_9").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_10").gameObject.SetActive(true);
        }
        else if (highlight_speed > 84f && highlight_speed <= 90f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_9").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_10").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_11").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_12").gameObject.SetActive(true);
        }
        else if (highlight_speed > 90f && highlight_speed <= 96f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_11").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_12").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene2").Find("bit2_13").gameObject.SetActive(true);
        }
        else if (highlight_speed > 96f && highlight_speed <= 102f)
        {
        }
        else if (highlight_speed > 102f && highlight_speed <= 108f)
        {
        }
        else if (highlight_speed > 108f && highlight_speed <= 114f)
        {
        }
        else if (highlight_speed > 114f && highlight_speed <= 150f)
        {
        }
        else if (highlight_speed > 150f)
        {
            game_score_chk = false;
            GlobalVars.GAME_STATUS = GlobalVars.GAMESCORE;
        }

        // banner
        if (highlight_speed >= 70.0f)
        {
            // The banner is requested from 70 onward, earlier than in GameOver1_ani.
            Admob_Create_Banner();
        }
    }

    // Game Over
    void GameOver3_ani()
    {
        // Same timing scheme as GameOver2_ani. It plays over3 at the start, then bit3_2 and bit3_3
        // alternate every 6 units from 12 to 60. From 60 it plays the effect sound once and steps
        // through bit3_4 to bit3_9, and it moves to GAMESCORE after 150.
        if (highlight_speed >= 0.0f && highlight_speed <= 6f)
        {
            if (over_snd_chk == 0)
            {
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/over3") as AudioClip);
                over_snd_chk = 1;
            }
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_1").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(true);
        }
        else if (highlight_speed > 6f && highlight_speed <= 12f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(true);
        }

        else if (highlight_speed > 12f && highlight_speed <= 18f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
        }
        else if (highlight_speed > 18f && highlight_speed <= 24f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(true);
        }
        else if (highlight_speed > 24f && highlight_speed <= 30f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
        }
        else if (highlight_speed > 30f && highlight_speed <= 36f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(true);
        }
        else if (highlight_speed > 36f && highlight_speed <= 42f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
        }
        else if (highlight_speed > 42f && highlight_speed <= 48f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(true);
        }
        else if (highlight_speed > 48f && highlight_speed <= 54f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
        }
        else if (highlight_speed > 54f && highlight_speed <= 60f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_2").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(true);
        }
        else if (highlight_speed > 60f && highlight_speed <= 66f)
        {
            if (over_snd_chk == 1)
            {
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/game/over_efftect") as AudioClip);
                over_snd_chk = 2;
            }
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_1").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_3").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_4").gameObject.SetActive(true);
        }
        else if (highlight_speed > 66f && highlight_speed <= 72f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_4").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_5").gameObject.SetActive(true);
        }
        else if (highlight_speed > 72f && highlight_speed <= 78f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_5").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_6").gameObject.SetActive(true);
        }
        else if (highlight_speed > 78f && highlight_speed <= 84f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_6").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_7").gameObject.SetActive(true);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_8").gameObject.SetActive(true);
        }
        else if (highlight_speed > 84f && highlight_speed <= 90f)
        {
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_8").gameObject.SetActive(false);
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_9").gameObject.SetActive(true);
        }
        else if (highlight_speed > 90f && highlight_speed <= 96f)
        {
            // From here to 150 nothing changes, so the current picture holds until the score
            // screen.
            PrefabPlay.transform.Find("Game_Ani").Find("Ani_Scene3").Find("bit3_9").gameObject.SetActive(false);
        }
        else if (highlight_speed > 96f && highlight_speed <= 102f)
        {

        }
        else if (highlight_speed > 102f && highlight_speed <= 108f)
        {

        }
        else if (highlight_speed > 108f && highlight_speed <= 114f)
        {

        }
        else if (highlight_speed > 114f && highlight_speed <= 150f)
        {

        }
        else if (highlight_speed > 150f)
        {
            game_score_chk = false;
            GlobalVars.GAME_STATUS = GlobalVars.GAMESCORE;
        }

        // banner
        if (highlight_speed >= 70.0f)
        {
            Admob_Create_Banner();
        }
    }

    // Medal Count
    void Receive_Medal_cnt(int temp_score)
    {
        // Both fields are reset first; GameScore relies on this when it calls with 0 to clear the
        // display. Tiers: below 300 none, 300 to 499 three bronze, 500 to 699 one silver, 700 to
        // 899 three silver, 900 to 1199 one gold, 1200 or more three gold. With item 1, the 500 to
        // 899 tiers give nothing.
        medal_cnt = 0;
        medal_type = 0;

        if (temp_score >= 0 && temp_score < 300)
        {
            medal_cnt = 0;
            medal_type = 0;
        }
        else if (temp_score >= 300 && temp_score < 500)
        {
            medal_cnt = 3;
            medal_type = 0;
        }
        else if (temp_score >= 500 && temp_score < 700)
        {
            if (item1_use_value1 == 3 && item1_use_value2 == 5 && item1_use_value3 == 7)
            {
                medal_cnt = 0;
                medal_type = 0;
            }
            else
            {
                medal_cnt = 1;
                medal_type = 1;
            }
        }
        else if (temp_score >= 700 && temp_score < 900)
        {
            if (item1_use_value1 == 3 && item1_use_value2 == 5 && item1_use_value3 == 7)
            {
                medal_cnt = 0;
                medal_type = 0;
            }
            else
            {
                medal_cnt = 3;
                medal_type = 1;
            }
        }
        else if (temp_score >= 900 && temp_score < 1200)
        {
            medal_cnt = 1;
            medal_type = 2;
        }
        else if (temp_score >= 1200)
        {
            medal_cnt = 3;
            medal_type = 2;
        }
    }

    //1P 눌렀을 때 인식 버튼 제어
    public void Play_Btn_One_Click(int temp_cnt)
    {
        // Re-enables all six colliders, then disables only the pressed button's collider; CH_RUN
        // disables none. Because CH_P1 to CH_P6 equal 1 to 6, the cases line up with Game_Btn1 to
        // Game_Btn6.
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").GetComponent<BoxCollider2D>().enabled = true;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").GetComponent<BoxCollider2D>().enabled = true;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").GetComponent<BoxCollider2D>().enabled = true;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").GetComponent<BoxCollider2D>().enabled = true;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").GetComponent<BoxCollider2D>().enabled = true;
        PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").GetComponent<BoxCollider2D>().enabled = true;

        switch (temp_cnt)
        {
            case CH_RUN:
                break;
            case CH_P1:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn1").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case CH_P2:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn2").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case CH_P3:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn3").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case CH_P4:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn4").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case CH_P5:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn5").GetComponent<BoxCollider2D>().enabled = false;
                break;
            case CH_P6:
                PrefabPlay.transform.Find("Game_Play").Find("Game_Btn6").GetComponent<BoxCollider2D>().enabled = false;
                break;
        }
    }
}
