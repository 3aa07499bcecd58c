/*
 * Holds the singleton that builds the community grid on Start with one row, and opens the
 * community contents screen on WorldRank_Scr when that row is pressed. SetupContents gives each
 * requested row its index as data through the GeneralContents component on the row object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Comu_Manager : MonoBehaviour {
	private static Comu_Manager s_Instance = null; 
	/// <summary>
	/// Reuses the cached or scene instance before creating a new GameObject.
	/// </summary>
	public static Comu_Manager instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Comu_Manager)) as Comu_Manager;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Comu_Manager");
				s_Instance = obj.AddComponent(typeof (Comu_Manager)) as Comu_Manager;
			}
			
			return s_Instance;
		}
	}	
	
	public UIDraggablePanel2 UIDraggablePanel2;         // 드래그 패널
	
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
		// Exactly one row, index 0, is created.
		for (int i = 0; i < 1; i++) {
			m_ListContentsData.Add (new object[]{i});
		}
		
		UIDraggablePanel2.Initialize (m_ListContentsData.Count, SetupContents, 0);
	}
	
	void SetupContents(UIDraggablePanel2.GridContents contents, int index) {
		
		// Rows requested outside the data list are not filled.
		if (index < 0 || m_ListContentsData.Count <= index) {
			return ;
		}
		
		// 그리드 컨텐츠에 데이터 세팅(그리드 컨텐츠에 세팅한 데이터는 사라지지 않고 유저가 변경할때만 변경된다.)
		contents.index = index;
		contents.obj.GetComponent<GeneralContents>().Initialize(this, index, m_ListContentsData[index]);
	}
		

	void ComuList_On_Accept(int index) {
		// Only index 0 passes this check, and its press opens the community contents view.
		if(index<0 || m_ListContentsData.Count<=index) {
			return ;
		}
		
		WorldRank_Scr.instance.World_Comu_Contents_Btn_Open();
	}

	#region Button delegates
	/// <summary>
	/// The fixed values 0, 19, 29, 39 and 49 go to UIDraggablePanel2.SetFocus.
	/// </summary>
	void PressButton_SetFocus10 () {
		UIDraggablePanel2.SetFocus(0);
	}
	
	void PressButton_SetFocus20 () {
		UIDraggablePanel2.SetFocus(19);
	}
	
	void PressButton_SetFocus30 () {
		UIDraggablePanel2.SetFocus(29);
	}
	
	void PressButton_SetFocus40 () {
		UIDraggablePanel2.SetFocus(39);
	}
	
	void PressButton_SetFocus50 () {
		UIDraggablePanel2.SetFocus(49);
	}
	#endregion
	
}
