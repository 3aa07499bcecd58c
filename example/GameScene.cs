// The example's scene: what the engine's scene and prefabs would hold, built in code. The objects,
// the game's scripts on them, their wired fields, the list-row prefabs and the popup prefabs. The
// tests build the same scene.
using System;
using UnityEngine;

/// <summary>
/// Builds the scene in code. It registers the row and popup prefabs as resources, then creates UI
/// Root with the game's manager scripts and the play, main and ranking screens beneath it, wiring
/// each script's fields to the objects it drives.
/// </summary>
public static class GameScene
{
    /// <summary>A fresh scene with the server address set to baseUrl; returns "UI Root".</summary>
    public static GameObject Build(string serverBaseUrl)
    {
        Engine.Reset();
        Prime31.AdMob.Reset();
        // GameHttpResult_Scr forms request URLs as Gweburl plus a page name, so serverBaseUrl
        // needs its trailing slash: a base ending in / followed by world_best_list.php.
        GlobalVars.Gweburl = serverBaseUrl;
        GlobalVars.Gweburl_upload_url = serverBaseUrl + "upload/";
        // The prefabs are registered before any object that could load them exists.
        RegisterPrefabs();

        // The manager scripts sit on UI Root, so their instance getters find these copies through
        // FindObjectOfType instead of creating new objects.
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        // GameMain_Scr plays sounds through the AudioSource on its own object, which is this one.
        root.AddComponent<AudioSource>();
        GameMgr mgr = root.AddComponent<GameMgr>();
        GameMain_Scr main = root.AddComponent<GameMain_Scr>();
        WorldRank_Scr world = root.AddComponent<WorldRank_Scr>();
        root.AddComponent<GameHttpResult_Scr>();
        mgr.PrefabRoot = Add(root, "PrefabRoot");

        BuildPlay(root);

        GameObject mainScreen = Add(root, "Main");
        main.WorldRank_Panel = Add(mainScreen, "WorldRank_Panel");
        main.WorldRank_Panel.AddComponent<Center_Manager>().UIDraggablePanel1 = List<UIDraggablePanel1>(main.WorldRank_Panel, "Center_List", CenterRow());
        // Inactive panels stay hidden until a script activates them, and Commands.Tap refuses
        // anything under them until then.
        main.GameInfo_Panel = Add(mainScreen, "GameInfo_Panel", false);
        main.Help_Panel = Add(mainScreen, "Help_Panel", false);
        main.Info_Free_Menu = Add(mainScreen, "Info_Free_Menu", false);
        main.Upgrade_Popup = Add(mainScreen, "Upgrade_Popup", false);

        GameObject panels = Add(root, "WorldRank");
        world.WorldRanking_Panel = Add(panels, "WorldRanking_Panel", false);
        world.WorldRanking_Panel.AddComponent<Best_Manager>().Best_UIDraggable = List<Best_UIDraggable>(world.WorldRanking_Panel, "Best_List", BestRow());
        world.WorldFame_Panel = Add(panels, "WorldFame_Panel", false);
        world.WorldFame_Panel.AddComponent<Fame_Manager>().Fame_UIDraggable = List<Fame_UIDraggable>(world.WorldFame_Panel, "Fame_List", FameRow());
        world.WorldHelp_Panel = Add(panels, "WorldHelp_Panel", false);
        world.World_Commu_List_Panel = Add(panels, "World_Commu_List_Panel", false);
        world.World_Commu_List_Panel.AddComponent<Comu_Manager>().UIDraggablePanel2 = List<UIDraggablePanel2>(world.World_Commu_List_Panel, "Comu_List", ComuRow());
        world.World_Comu_Contents_Panel = Add(panels, "World_Comu_Contents_Panel", false);
        world.World_Comu_Contents_Panel.AddComponent<Comment_Manager>().UIDraggablePanel3 = List<UIDraggablePanel3>(world.World_Comu_Contents_Panel, "Comment_List", CommentRow());
        world.Rank_Popup1 = Add(panels, "Rank_Popup1", false);
        // Rank_Popup1 gets one label for its message; Rank_Popup2 gets Label1 to Label6, which
        // Fame_Manager fills by name with a month's title and its five ranks.
        Add(world.Rank_Popup1, "Label1").AddComponent<UILabel>();
        world.Rank_Popup2 = Add(panels, "Rank_Popup2", false);
        for (int i = 1; i <= 6; i++) Add(world.Rank_Popup2, "Label" + i).AddComponent<UILabel>();
        world.Rank_Report = Add(panels, "Rank_Report", false);
        world.Rank_Question = Add(panels, "Rank_Question", false);
        world.Rank_Help_Popup = Add(panels, "Rank_Help_Popup", false);
        return root;
    }

    /// <summary>
    /// A null parent leaves the object at the top level of the scene, as the detached row and popup
    /// prefabs need; objects are active unless told otherwise.
    /// </summary>
    static GameObject Add(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds one child per name, each carrying a T component, and returns the parent.
    /// </summary>
    static GameObject Widgets<T>(GameObject parent, params string[] names) where T : Component
    {
        foreach (string name in names) Add(parent, name).AddComponent<T>();
        return parent;
    }

    /// <summary>The play screen: GamePlay_Scr with its play, animation and score layers.</summary>
    static void BuildPlay(GameObject root)
    {
        GameObject playRoot = Add(root, "GamePlay");
        playRoot.AddComponent<AudioSource>();
        // PrefabPlay points back at GamePlay itself; GameMain_Scr.Start_Btn_Close finds Game_Score
        // under it.
        playRoot.AddComponent<GamePlay_Scr>().PrefabPlay = playRoot;

        GameObject play = Add(playRoot, "Game_Play", false);
        Widgets<UILabel>(play, "Score_Label");
        Widgets<UISprite>(play, "Rader_Bar", "Rader_Ani", "Rader_Img", "Text_Num", "Text_Nice", "Text_Aah", "Char_Run", "Char_Stop", "Char_Over", "Char_Wall", "Game_Wall");
        // Builds six play buttons, each with a BoxCollider2D that Commands.Tap checks and a child
        // sprite named game_btn1 to game_btn6.
        for (int i = 1; i <= 6; i++)
        {
            GameObject button = Add(play, "Game_Btn" + i);
            button.AddComponent<BoxCollider2D>();
            Add(button, "sprite").AddComponent<UISprite>().spriteName = "game_btn" + i;
        }

        GameObject ani = Add(playRoot, "Game_Ani", false);
        Widgets<UISprite>(Add(ani, "Ani_Scene1", false), "bit1");
        GameObject scene2 = Add(ani, "Ani_Scene2", false);
        // Ani_Scene2 holds sprites bit2_1 to bit2_13 and Ani_Scene3 holds bit3_1 to bit3_9, each
        // under its inactive scene object.
        for (int i = 1; i <= 13; i++) Widgets<UISprite>(scene2, "bit2_" + i);
        GameObject scene3 = Add(ani, "Ani_Scene3", false);
        for (int i = 1; i <= 9; i++) Widgets<UISprite>(scene3, "bit3_" + i);

        GameObject score = Add(playRoot, "Game_Score", false);
        Widgets<UILabel>(score, "Score_Label", "Medal_Label", "Best_Label");
        score.transform.Find("Best_Label").GetComponent<UILabel>().text = "BEST";
        Widgets<UISprite>(score, "Medal_Sprite");
    }

    /// <summary>A recycling list: a clipped panel holding the scroll view, and its grid.</summary>
    static T List<T>(GameObject parent, string name, GameObject rowPrefab) where T : UIScrollView
    {
        GameObject view = Add(parent, name);
        // A 600-high clip region with 120-high cells lets UIDraggablePanel1.getVerticalCount fit
        // exactly 5 rows with no leftover, so its window is 5 + 4 = 9 rows.
        view.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, -240, 600, 600);
        T list = view.AddComponent<T>();
        UIGrid grid = Add(view, "Grid").AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 120;
        // These fields are found by name, so every list type passed must declare public fields
        // named Grid and prefebContents; otherwise GetField returns null and SetValue throws.
        typeof(T).GetField("Grid").SetValue(list, grid);
        typeof(T).GetField("prefebContents").SetValue(list, rowPrefab);
        return list;
    }

    /// <summary>
    /// Builds a detached row prefab and registers it as Prefab/NAME; the UIDragScrollView is
    /// required because UIDraggablePanel1.AddLast wires each copy's scrollView.
    /// </summary>
    static GameObject Row<T>(string name, string field, Action<GameObject> children) where T : GeneralContents
    {
        GameObject row = Add(null, name);
        row.AddComponent<UIDragScrollView>();
        // The named field of the row script is set to the row itself, so the name must match a
        // public field of T exactly.
        typeof(T).GetField(field).SetValue(row.AddComponent<T>(), row);
        children(row);
        Engine.RegisterResource("Prefab/" + name, row);
        return row;
    }

    static GameObject CenterRow() => Row<Center_Contents>("Center_Row", "Center_Prefeb", row => Widgets<UILabel>(row, "Label1"));

    static GameObject BestRow() => Row<Best_Contents>("Best_Row", "Best_Prefeb", row =>
    {
        Widgets<UILabel>(row, "Label1", "Label2", "Label3", "Label4");
        GameObject picture = Add(row, "Picture_btn");
        picture.AddComponent<UIButton>();
        Add(picture, "Image_Texture").AddComponent<UITexture>();
        Add(row, "My_Best_Btn").AddComponent<UIButton>();
    });

    static GameObject FameRow() => Row<Fame_Contents>("Fame_Row", "Fame_Prefeb", row =>
    {
        row.AddComponent<UIButton>();
        row.AddComponent<BoxCollider2D>();
        Widgets<UILabel>(row, "Label1", "Label2", "Label3");
        Widgets<UISprite>(row, "Click_bg", "Sprite_bg");
        Add(row, "My_Fame_Btn").AddComponent<UIButton>();
    });

    static GameObject ComuRow() => Row<Comu_Contents>("Comu_Row", "Comu_Prefeb", row =>
    {
        row.AddComponent<UIButton>();
        Widgets<UILabel>(row, "Label1");
    });

    static GameObject CommentRow() => Row<Comment_Contents>("Comment_Row", "Comment_Prefeb", row =>
    {
        Widgets<UILabel>(row, "Label1");
        GameObject delete = Add(row, "Del_btn");
        delete.AddComponent<UIButton>();
        row.AddComponent<Comment_Drag_Del>().Del_btn = delete;
    });

    /// <summary>The popup prefabs GameMgr loads: their buttons hidden until a popup shows them.</summary>
    static void RegisterPrefabs()
    {
        // Eight popups, Popup_Game1 to 4 and Popup_Toast1 to 4, share one layout: a background,
        // plus contents holding title and content labels and three buttons that start inactive.
        foreach (string kind in new[] { "Popup_Game", "Popup_Toast" })
            for (int n = 1; n <= 4; n++)
            {
                GameObject popup = Add(null, kind + n);
                Add(popup, "BackGround");
                GameObject contents = Add(popup, "Contents");
                Widgets<UILabel>(contents, "title_label", "content_label");
                foreach (string button in new[] { "btn1", "btn2", "btn3" })
                    Add(contents, button, false).AddComponent<UIButton>();
                // Variant 3 of each kind hides the content label and adds an inactive input label
                // and an inactive edit background.
                if (n == 3)
                {
                    contents.transform.Find("content_label").gameObject.SetActive(false);
                    Add(contents, "input", false).AddComponent<UILabel>();
                    Add(contents, "edit_bg", false).AddComponent<UISprite>();
                }
                // Registered as Prefab/ plus the name, as in Prefab/Popup_Toast3.
                Engine.RegisterResource("Prefab/" + popup.name, popup);
            }

        GameObject choice = Add(null, "Popup_Pic_Choice");
        choice.AddComponent<Popup_Pic_Choice_Scr>();
        Add(choice, "BackGround");
        Engine.RegisterResource("Prefab/Popup_Pic_Choice", choice);

        GameObject picture = Add(null, "Picture_Load");
        picture.AddComponent<Popup_Pic_Load_Scr>();
        // Popup_Pic_Load_Scr.Popup_LoadImage looks for Contents/Picture, which this prefab
        // provides.
        GameObject contents2 = Add(picture, "Contents");
        Widgets<UILabel>(contents2, "Label");
        Widgets<UITexture>(contents2, "Picture");
        Engine.RegisterResource("Prefab/Picture_Load", picture);
    }
}
