/*
 * Holds game-wide state in static fields: constants for game states and server request kinds, the
 * server base addresses, version and device flags, the signed-in user's profile, scores, medals
 * and item counts, and the ranking lists. Every reader and writer shares the same values for the
 * life of the process, and none of them are reset here. The best and fame list counts are read by
 * the list scroll views when they place their last dummy row.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using System;
using JsonFx.Json;

public static class GlobalVars
{
	//게임상태
	public const int READY = 0;
	public const int PROCESS = 1;
	public const int GAMEOVER1 = 2;
	public const int GAMEOVER2 = 3;
	public const int GAMEOVER3 = 4;
	public const int GAMESCORE = 5;
	public const int RESURRECT = 7;

	//Http 상태
	public const int Http_In_It = 0;

	public const int Data_Login = 10; //일반메일로그인
	public const int Data_User_Register = 11; //회원가입
	public const int Data_Profile_Update_Reg = 12;
	public const int Data_Profile_Update_Del = 13;
	public const int Data_Score_Reg = 14; //게임스코어 등록
	public const int Data_World_Rank_List = 15; //랭킹 등록 리스트
	public const int Data_World_Today_List = 16; //오늘의 랭킹 등록리스트
    public const int Data_World_My_Rank = 17; //나의 랭킹 순위 등록 정보
	public const int Data_World_My_Today = 18; //나의 오늘의 랭킹 순위 등록 정보
    public const int Data_World_Fame_List = 19; //랭킹 등록 리스트 전설의 유저
    public const int Data_World_Best_List = 20;
    public const int Data_World_My_Fame = 21; //나의 전설 순위 등록 정보
	public const int Data_World_My_Best = 22;

	public const int Data_World_Help_List = 30; 
	public const int Data_World_Report_Reg = 31;
	public const int Data_World_Question_Reg = 32;
	public const int Data_User_Nick_Update = 50;

	/// <summary>
	/// Whole milliseconds since the Unix epoch in UTC, as the long timers of GamePlay_Scr store
	/// them.
	/// </summary>
	public static long GetCurrentMilliseconds()
	{
		// The epoch has UTC kind to match DateTime.UtcNow, and the cast drops any fraction of a
		// millisecond.
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (long)(DateTime.UtcNow - epoch).TotalMilliseconds;
	}

	/// <summary>
	/// Base address for requests; the upload address extends it with an upload folder.
	/// </summary>
	public static string Gweburl = "http://www.game-server.example/game/bp/";
	public static string Gweburl_upload_url = "http://www.game-server.example/game/bp/upload/";
	public static bool Ggame_ad_launch_chk = true;
	public static float Ggame_ver = 2.07f;
	public static int Ggame_type = 1;
	public static int Gdevice_type = 0;
	public static string Gaccount_id = string.Empty;
	public static string Guser_nick_name = string.Empty;
	public static string Gupload_pic_path = string.Empty;
	public static int Gpopup_num = 0;
	public static int Gpopup_toast_num = 0;
	public static int Galert_cmd = 0;
	public static int Guser_reg_score_chk = 0;
	public static int Guser_best_score = 0;
	public static List<post_score_entry> Guser_score_List = new List<post_score_entry>();
	public static int Guser_gold_medal = 0;
	public static int Guser_silver_medal = 0;
	public static int Guser_bronze_medal = 0;
	public static float Ghack_prevent_gold5 = 0f;
	public static float Ghack_prevent_silver5 = 0f;
	public static float Ghack_prevent_bronze5 = 0f;
	public static float Ghack_prevent_gold25 = 0f;
	public static float Ghack_prevent_silver25 = 0f;
	public static float Ghack_prevent_bronze25 = 0f;
	public static int Guser_item1_cnt = 0;
	public static int Guser_item2_cnt = 0;
	public static int Guser_item3_cnt = 0;
	public static int Guser_item4_cnt = 0;
	public static int Grader_upgrade_cnt = 0;
	public static int Grader_use_chk = 0;
	public static int GAME_STATUS = 0;
	public static int Http_Status = 0;
	public static List<world_rank_entry> Gworld_rank_List = new List<world_rank_entry>();
	public static List<world_rank_entry> Gworld_today_List = new List<world_rank_entry>();
	/// <summary>
	/// Best_UIDraggable and Fame_UIDraggable compare the counts of these two lists with their
	/// managers' thresholds to offset the last dummy row.
	/// </summary>
	public static List<world_fame_entry> Gworld_fame_List = new List<world_fame_entry>();
	public static List<world_best_entry> Gworld_best_List = new List<world_best_entry>();
	public static List<world_adv_entry> Gworld_adv_List = new List<world_adv_entry>();
}
