/*
 * Sends world-ranking requests through GameMgr and turns their replies into list data or a popup.
 * A request records its kind in GlobalVars.Http_Status before it is sent. Update polls GameMgr's
 * success and fail flags each frame, clears whichever is set, and dispatches on that status. Best
 * and fame replies refill the shared GlobalVars lists in place and reinitialize Best_Manager or
 * Fame_Manager, and the own-rank reply opens Rank_Popup1. There is one status for all requests, so
 * a reply is read by the kind of the most recent request.
 */
using UnityEngine;
using SimpleJSON;
using JsonFx.Json;

/// <summary>
/// Sends the world-ranking requests and, once GameMgr flags a reply, fills the lists or popups
/// that the request in GlobalVars.Http_Status asked for.
/// </summary>
public class GameHttpResult_Scr : MonoBehaviour {
	private static GameHttpResult_Scr s_Instance = null; 
	public static GameHttpResult_Scr instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GameHttpResult_Scr)) as GameHttpResult_Scr;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("GameHttpResult_Scr");
				s_Instance = obj.AddComponent(typeof (GameHttpResult_Scr)) as GameHttpResult_Scr;
			}
			
			return s_Instance;
		}
	}

	//명예의 전당 데이터 없음 체크
	[HideInInspector]
	public bool http_fame_null_chk;

	void OnApplicationQuit() {
		s_Instance = null;
	}

	// 로딩바
	public void Http_Loding_Progress(bool show, bool orientation_type) {
		if (show) {
			GameMgr.instance.Progress_Bar_Open(orientation_type);
		}
		else {
			GameMgr.instance.Progress_Bar_Close();
		}
	}

	// 월드 베스트 리스트
	public void World_Best_List_Http() {
		World_Http_Request(GlobalVars.Data_World_Best_List, "world_best_list.php");
	}

	// 명예의 전당 리스트
	public void World_Fame_List_Http() {
		World_Http_Request(GlobalVars.Data_World_Fame_List, "world_fame_list.php");
	}

	// 나의 순위 (3: 베스트 리스트)
	public void World_My_Rank_Http(int temp_type) {
		// Only type 3 sends anything; other values are ignored.
		if (temp_type == 3) {
			World_Http_Request(GlobalVars.Data_World_My_Best, "world_my_best.php");
		}
	}

	// The reply is handled in Update by this Http_Status.
	void World_Http_Request(int temp_status, string temp_page) {
		// The status is recorded before the request goes out, so Update reads the reply by this
		// request's kind.
		GlobalVars.Http_Status = temp_status;
		WWWForm form = new WWWForm();
		form.AddField("p_game_type", GlobalVars.Ggame_type);
		form.AddField("p_account_id", GlobalVars.Gaccount_id);
		GameMgr.instance.GetHttpRequest_Data(1, GlobalVars.Gweburl + temp_page, form, false, false);
	}

	void Update () {
		// 서버 결과 성공
		if (GameMgr.instance.http_result_success_chk) {
			// Each flag is cleared before its reply is handled, so a reply is handled once.
			GameMgr.instance.http_result_success_chk = false;
			var node = JSON.Parse(GameMgr.instance.ResultJson_Data);

			// 리스트 응답은 요청한 계정의 닉네임을 함께 보냄.
			if (GlobalVars.Http_Status == GlobalVars.Data_World_Best_List || GlobalVars.Http_Status == GlobalVars.Data_World_Fame_List) {
				GlobalVars.Guser_nick_name = node["p_nick"].Value;
			}

			if (GlobalVars.Http_Status == GlobalVars.Data_World_Best_List) {
				// The shared list is refilled in place, never replaced.
				GlobalVars.Gworld_best_List.Clear();
				// The list node is written back to JSON text and read by JsonFx into an entry
				// array.
				world_best_entry[] temp_list = JsonReader.Deserialize<world_best_entry[]>(node["list"].ToString());
				foreach (world_best_entry temp in temp_list) {
					GlobalVars.Gworld_best_List.Add(temp);
				}
				Best_Manager.instance.Initialize();
			}
			else if (GlobalVars.Http_Status == GlobalVars.Data_World_Fame_List) {
				GlobalVars.Gworld_fame_List.Clear();
				world_fame_entry[] temp_list = JsonReader.Deserialize<world_fame_entry[]>(node["list"].ToString());
				foreach (world_fame_entry temp in temp_list) {
					GlobalVars.Gworld_fame_List.Add(temp);
				}
				// An empty month list sets the flag, which makes Fame_Manager show just its notice
				// row.
				http_fame_null_chk = (GlobalVars.Gworld_fame_List.Count == 0);
				Fame_Manager.instance.Initialize();
			}
			else if (GlobalVars.Http_Status == GlobalVars.Data_World_My_Best) {
				// The popup text is built from p_rank and p_score, with a newline between the two
				// parts.
				WorldRank_Scr.instance.Rank_Popup1_Open("나의 순위 " + node["p_rank"].Value + "위\n최고 " + node["p_score"].Value + "점");
			}
		}

		// 서버 결과 실패
		if (GameMgr.instance.http_result_fail_chk) {
			GameMgr.instance.http_result_fail_chk = false;

			if (GlobalVars.Http_Status == GlobalVars.Data_World_Best_List) {
				GlobalVars.Gworld_best_List.Clear();
				Best_Manager.instance.Initialize();
			}
			else if (GlobalVars.Http_Status == GlobalVars.Data_World_Fame_List) {
				GlobalVars.Gworld_fame_List.Clear();
				// On failure the fame list is emptied and flagged as empty, so Fame_Manager again
				// shows only the notice row.
				http_fame_null_chk = true;
				Fame_Manager.instance.Initialize();
			}
			else if (GlobalVars.Http_Status == GlobalVars.Data_World_My_Best) {
				WorldRank_Scr.instance.Rank_Popup1_Open("아직 등록된 순위가 없습니다.");
			}
		}
	}
}
