using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton feeding the hall-of-fame list, Best_Manager's twin; Initialize is called once
/// the fame list is filled.
/// </summary>
public class Fame_Manager : MonoBehaviour {
	private static Fame_Manager s_Instance = null; 
	public static Fame_Manager instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Fame_Manager)) as Fame_Manager;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Fame_Manager");
				s_Instance = obj.AddComponent(typeof (Fame_Manager)) as Fame_Manager;
			}
			
			return s_Instance;
		}
	}

	public Fame_UIDraggable Fame_UIDraggable;         // 드래그 패널 직접 호출
	List<object[]> m_ListContentsData = new List<object[]>();           // 컨텐츠에 들어갈 데이터 리스트
	[HideInInspector]
	public int m_List_Btn_Start_Cnt;           // 내 랭킹 등장
	
	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	public void Initialize () {
		// NGUIGrid 초기화
		m_List_Btn_Start_Cnt = 4;
		m_ListContentsData.Clear ();
		// Without a month only the notice row is shown; with 4 or more months one extra row holds
		// the own-rank button.
		if(GameHttpResult_Scr.instance.http_fame_null_chk)
		{
			m_ListContentsData.Add (new object[]{0});
		}
		else if(GlobalVars.Gworld_fame_List.Count>=m_List_Btn_Start_Cnt)
		{
			for (int i = 0; i < GlobalVars.Gworld_fame_List.Count +1; i++) {
				m_ListContentsData.Add (new object[]{i});
			}
		}
		else
		{
			for (int i = 0; i <  GlobalVars.Gworld_fame_List.Count; i++) {
				m_ListContentsData.Add (new object[]{i});
			}
		}
		
		Fame_UIDraggable.Initialize (m_ListContentsData.Count, SetupContents, 0);
	}
	
	void SetupContents(Fame_UIDraggable.GridContents contents, int index) {

		if (index < 0 || m_ListContentsData.Count <= index) {
			return ;
		}
		
		// 그리드 컨텐츠에 데이터 세팅(그리드 컨텐츠에 세팅한 데이터는 사라지지 않고 유저가 변경할때만 변경된다.)
		contents.index = index;
		contents.obj.GetComponent<GeneralContents>().Initialize(this, index, m_ListContentsData[index]);
	}
	
	/// <summary>
	/// Shows the tapped month's top five in Rank_Popup2; the notice row and the own-rank row do
	/// nothing here.
	/// </summary>
	void Fame_On_Accept(int index) {
		if(index<0 || m_ListContentsData.Count<=index) {
			return ;
		}
		if(GameHttpResult_Scr.instance.http_fame_null_chk || index >= GlobalVars.Gworld_fame_List.Count) {
			return ;
		}
		
		world_fame_entry temp_fame = GlobalVars.Gworld_fame_List[index];
		WorldRank_Scr.instance.Rank_Popup2.SetActive(true);
		GameMgr.instance.System_Backkey_insert(31);
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label1").GetComponent<UILabel>().text = temp_fame.p_year +"년 "+temp_fame.p_month+"월 Top5";
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label2").GetComponent<UILabel>().text = "1위 " + temp_fame.p_first_nick + " " + temp_fame.p_first_score + "점";
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label3").GetComponent<UILabel>().text = "2위 " + temp_fame.p_second_nick + " " + temp_fame.p_second_score + "점";
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label4").GetComponent<UILabel>().text = "3위 " + temp_fame.p_third_nick + " " + temp_fame.p_third_score + "점";
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label5").GetComponent<UILabel>().text = "4위 " + temp_fame.p_fourth_nick + " " + temp_fame.p_fourth_score + "점";
		WorldRank_Scr.instance.Rank_Popup2.transform.Find("Label6").GetComponent<UILabel>().text = "5위 " + temp_fame.p_fifth_nick + " " + temp_fame.p_fifth_score + "점";
	}



}
