/*
 * Holds the singleton that builds the four-row world-rank menu on Start and routes row presses.
 * SetupContents passes each row's index as its data. Center_On_Accept turns the index coming back
 * from Center_Contents into the matching WorldRank_Scr screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Center_Manager : MonoBehaviour {
	private static Center_Manager s_Instance = null; 
	/// <summary>
	/// Uses the scene's existing Center_Manager if there is one, otherwise creates one on a new
	/// GameObject.
	/// </summary>
	public static Center_Manager instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Center_Manager)) as Center_Manager;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Center_Manager");
				s_Instance = obj.AddComponent(typeof (Center_Manager)) as Center_Manager;
			}
			
			return s_Instance;
		}
	}	
	
	public UIDraggablePanel1 UIDraggablePanel1;         // 드래그 패널
	
	List<object[]> m_ListContentsData = new List<object[]>();           // 컨텐츠에 들어갈 데이터 리스트
	
	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	public void Start () {
		Initialize ();
	}
	
	public void Initialize () {
		// NGUIGrid 초기화
		m_ListContentsData.Clear ();
		// Rows 0 to 3 carry their own index as data, and Center_Contents picks the title from it.
		for (int i = 0; i < 4; i++) {
			m_ListContentsData.Add (new object[]{i});
		}
		

		
		UIDraggablePanel1.Initialize (m_ListContentsData.Count, SetupContents, 0);
	}
	
	void SetupContents(UIDraggablePanel1.GridContents contents, int index) {

		// Indexes the panel requests beyond the 4 rows are not filled.
		if (index < 0 || m_ListContentsData.Count <= index) {
			return ;
		}
		
		// 그리드 컨텐츠에 데이터 세팅(그리드 컨텐츠에 세팅한 데이터는 사라지지 않고 유저가 변경할때만 변경된다.)
		contents.index = index;
		contents.obj.GetComponent<GeneralContents>().Initialize(this, index, m_ListContentsData[index]);
	}
	
	void Center_On_Accept(int index) {
		// Out-of-range indexes return early; 0 to 3 map in order to ranking, hall of fame,
		// community list and help.
		if(index<0 || m_ListContentsData.Count<=index) {
			return ;
		}
		
		if(index == 0)
			WorldRank_Scr.instance.WorldRanking_Btn_Open();
		else if(index == 1)
			WorldRank_Scr.instance.WorldFame_Btn_Open();
		else if(index == 2)
			WorldRank_Scr.instance.World_Commu_List_Btn_Open();
		else if(index == 3)
			WorldRank_Scr.instance.WorldHelp_Btn_Open();
		else{
		}
		
	}

	#region Button delegates
	/// <summary>
	/// These pass the fixed values 0, 19, 29, 39 and 49 to the panel's SetFocus.
	/// </summary>
	void PressButton_SetFocus10 () {
		UIDraggablePanel1.SetFocus(0);
	}
	
	void PressButton_SetFocus20 () {
		UIDraggablePanel1.SetFocus(19);
	}
	
	void PressButton_SetFocus30 () {
		UIDraggablePanel1.SetFocus(29);
	}
	
	void PressButton_SetFocus40 () {
		UIDraggablePanel1.SetFocus(39);
	}
	
	void PressButton_SetFocus50 () {
		UIDraggablePanel1.SetFocus(49);
	}
	#endregion
	
}
