/*
 * Drives the world-ranking screens by toggling panel and popup GameObjects and registering each
 * opened panel with GameMgr's back-key handling. Each open method activates its panel, inserts a
 * back-key code (11 to 15 for panels, 30 for Rank_Popup1), and the ranking and hall-of-fame
 * openers also start their HTTP list requests. Each close method deactivates its object and then
 * calls System_Backkey_delete. MyRank_Fame_Sort_List reads GlobalVars.Gworld_fame_List, works out
 * the player's hall-of-fame standing and passes the text to Rank_Popup1_Open.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// World-ranking screens: opens and closes the ranking, hall-of-fame, help and community panels
/// and their popups, each with its back-key code.
/// </summary>
public class WorldRank_Scr : MonoBehaviour {
	private static WorldRank_Scr s_Instance = null; 
	public static WorldRank_Scr instance {
		get {
			// The first lookup searches the scene; if no WorldRank_Scr exists, a new GameObject
			// gets the component, and its panel fields are then unassigned.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(WorldRank_Scr)) as WorldRank_Scr;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("WorldRank_Scr");
				s_Instance = obj.AddComponent(typeof (WorldRank_Scr)) as WorldRank_Scr;
			}
			
			return s_Instance;
		}
	}

	//월드 랭킹 패널
	public GameObject WorldRanking_Panel;
	public GameObject WorldFame_Panel;
	public GameObject WorldHelp_Panel;
	public GameObject World_Commu_List_Panel;
	public GameObject World_Comu_Contents_Panel;
	//월드 랭킹 팝업
	public GameObject Rank_Popup1;
	public GameObject Rank_Popup2;
	public GameObject Rank_Report;
	public GameObject Rank_Question;
	public GameObject Rank_Help_Popup;

	/// <summary>
	/// Clearing the cached reference makes the next instance access search the scene again.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}

	// 패널 열기
	public void WorldRanking_Btn_Open() {
		WorldRanking_Panel.SetActive(true);
		GameMgr.instance.System_Backkey_insert(11);
		GameHttpResult_Scr.instance.World_Best_List_Http();
	}

	public void WorldFame_Btn_Open() {
		WorldFame_Panel.SetActive(true);
		GameMgr.instance.System_Backkey_insert(12);
		GameHttpResult_Scr.instance.World_Fame_List_Http();
	}

	public void WorldHelp_Btn_Open() {
		WorldHelp_Panel.SetActive(true);
		GameMgr.instance.System_Backkey_insert(13);
	}

	public void World_Commu_List_Btn_Open() {
		// Comu_Manager sits in this panel and fills its list in its own Start.
		World_Commu_List_Panel.SetActive(true);
		GameMgr.instance.System_Backkey_insert(14);
	}

	public void World_Comu_Contents_Btn_Open() {
		World_Comu_Contents_Panel.SetActive(true);
		GameMgr.instance.System_Backkey_insert(15);
	}

	/// <summary>
	/// Counts each nick's places over all months of the hall of fame, orders the nicks by count and
	/// then by best score, and shows the player's place in Rank_Popup1.
	/// </summary>
	public void MyRank_Fame_Sort_List() {
		List<fame_list_sort1_entry> sort1_List = new List<fame_list_sort1_entry>();
		List<fame_list_sort2_entry> sort2_List = new List<fame_list_sort2_entry>();

		// 월별 1~5위를 한 줄씩
		for (int i = 0; i < GlobalVars.Gworld_fame_List.Count; i++) {
			world_fame_entry temp_fame = GlobalVars.Gworld_fame_List[i];
			string[] temp_nick = { temp_fame.p_first_nick, temp_fame.p_second_nick, temp_fame.p_third_nick, temp_fame.p_fourth_nick, temp_fame.p_fifth_nick };
			string[] temp_score = { temp_fame.p_first_score, temp_fame.p_second_score, temp_fame.p_third_score, temp_fame.p_fourth_score, temp_fame.p_fifth_score };
			for (int j = 0; j < 5; j++) {
				fame_list_sort1_entry temp_sort1 = new fame_list_sort1_entry();
				temp_sort1.nick = temp_nick[j];
				temp_sort1.score = int.Parse(temp_score[j]);
				temp_sort1.del = 0;
				sort1_List.Add(temp_sort1);
			}
		}

		// 닉네임별 횟수와 최고 점수
		for (int i = 0; i < sort1_List.Count; i++) {
			if (sort1_List[i].del == 1)
				continue;

			fame_list_sort2_entry temp_sort2 = new fame_list_sort2_entry();
			temp_sort2.nick = sort1_List[i].nick;
			temp_sort2.count = 0;
			temp_sort2.score = 0;
			for (int j = i; j < sort1_List.Count; j++) {
				if (sort1_List[j].del == 0 && sort1_List[j].nick == temp_sort2.nick) {
					temp_sort2.count++;
					if (sort1_List[j].score > temp_sort2.score)
						temp_sort2.score = sort1_List[j].score;
					sort1_List[j].del = 1;
				}
			}
			sort2_List.Add(temp_sort2);
		}

		// 횟수, 점수 순으로 정렬
		sort2_List = sort2_List.OrderByDescending(x => x.count).ThenByDescending(x => x.score).ToList();
		for (int i = 0; i < sort2_List.Count; i++) {
			sort2_List[i].index = i + 1;
		}

		// This default text stays when the list is empty or no nick equals Guser_nick_name
		// exactly.
		string temp_text = "명예의 전당 기록이 없습니다.";
		for (int i = 0; i < sort2_List.Count; i++) {
			if (sort2_List[i].nick == GlobalVars.Guser_nick_name) {
				temp_text = "명예의 전당 " + sort2_List[i].index + "위\n" + sort2_List[i].count + "회 선정, 최고 " + sort2_List[i].score + "점";
				break;
			}
		}

		Rank_Popup1_Open(temp_text);
	}

	// 순위 팝업 (뒤로가기 30)
	public void Rank_Popup1_Open(string temp_text) {
		Rank_Popup1.SetActive(true);
		GameMgr.instance.System_Backkey_insert(30);
		// Find throws nothing on a missing child but returns null, so the popup needs a child
		// named Label1 with a UILabel.
		Rank_Popup1.transform.Find("Label1").GetComponent<UILabel>().text = temp_text;
	}

	// 패널 닫기
	public void WorldRanking_Btn_Close() {
		WorldRanking_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void WorldFame_Btn_Close() {
		WorldFame_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void WorldHelp_Btn_Close() {
		WorldHelp_Panel.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Rank_Popup1_Close() {
		Rank_Popup1.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Rank_Popup2_Close() {
		Rank_Popup2.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Rank_Report_Close() {
		Rank_Report.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Rank_Question_Close() {
		Rank_Question.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}

	public void Rank_Help_Popup_Close() {
		Rank_Help_Popup.SetActive(false);
		GameMgr.instance.System_Backkey_delete();
	}
}
