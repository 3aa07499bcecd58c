/*
 * Keeps the singleton that builds the world best-ranking grid. Initialize makes one row per
 * ranking entry, plus one more for the own-rank button when there are at least
 * m_List_Btn_Start_Cnt entries. It hands the row count to Best_UIDraggable with SetupContents as
 * the row filler. Row presses come back through Best_On_Accept, which opens the picture popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Best_Manager : MonoBehaviour {
	private static Best_Manager s_Instance = null; 
	/// <summary>
	/// Returns the cached instance, else the first one found in the scene, else a fresh component
	/// on a new GameObject.
	/// </summary>
	public static Best_Manager instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Best_Manager)) as Best_Manager;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Best_Manager");
				s_Instance = obj.AddComponent(typeof (Best_Manager)) as Best_Manager;
			}
			
			return s_Instance;
		}
	}

	public Best_UIDraggable Best_UIDraggable;         // 드래그 패널 직접 호출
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
		// With 4 or more entries the loop runs to Count inclusive, e.g. 10 entries give rows 0 to
		// 10. With 3 entries only rows 0 to 2 are made and there is no own-rank row.
		if(GlobalVars.Gworld_best_List.Count>=m_List_Btn_Start_Cnt)
		{
			for (int i = 0; i < GlobalVars.Gworld_best_List.Count +1; i++) {
				m_ListContentsData.Add (new object[]{i});
			}
		}
		else
		{
			for (int i = 0; i <  GlobalVars.Gworld_best_List.Count; i++) {
				m_ListContentsData.Add (new object[]{i});
			}
		}
		
		
		Best_UIDraggable.Initialize (m_ListContentsData.Count, SetupContents, 0);
	
	}
	
	void SetupContents(Best_UIDraggable.GridContents contents, int index) {

		// Indexes the panel asks for outside the data list are not filled.
		if (index < 0 || m_ListContentsData.Count <= index) {
			return ;
		}
		
		// 그리드 컨텐츠에 데이터 세팅(그리드 컨텐츠에 세팅한 데이터는 사라지지 않고 유저가 변경할때만 변경된다.)
		contents.index = index;
		contents.obj.GetComponent<GeneralContents>().Initialize(this, index, m_ListContentsData[index]);
	}
	
	void Best_On_Accept(int index) {
		// Checked against the ranking list, not the rows: the extra own-rank row has no entry.
		if(index<0 || GlobalVars.Gworld_best_List.Count<=index) {
			return ;
		}
		GameMgr.instance.Popup_Picture_Open();
		
		string strPath = GlobalVars.Gworld_best_List[index].p_image;
		if(strPath!=string.Empty && strPath != null)
		{
			StartCoroutine(GameMgr.instance.Popup_GetTexture(GlobalVars.Gweburl_upload_url + strPath, Popup_Pic_Load_Scr.instance.Popup_LoadImage));	
		}
		else
		{
			// Without an image path the popup gets a default picture from Gweburl instead.
			StartCoroutine(GameMgr.instance.Popup_GetTexture(GlobalVars.Gweburl + "world_pic.png", Popup_Pic_Load_Scr.instance.Popup_LoadImage));	
		}
	}



}
