/*
 * Holds the singleton that fills the comment grid, starting from Start. Initialize builds a single
 * data row whose value is its index. It passes SetupContents to UIDraggablePanel3, which calls it
 * for each row it shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class Comment_Manager : MonoBehaviour {
	private static Comment_Manager s_Instance = null; 
	/// <summary>
	/// Falls back from the cached instance to a scene search, then to a newly created GameObject.
	/// </summary>
	public static Comment_Manager instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Comment_Manager)) as Comment_Manager;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Comment_Manager");
				s_Instance = obj.AddComponent(typeof (Comment_Manager)) as Comment_Manager;
			}
			
			return s_Instance;
		}
	}	
	
	public UIDraggablePanel3 UIDraggablePanel3;         // 드래그 패널
	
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
		// The loop bound of 1 gives exactly one row, index 0.
		for (int i = 0; i < 1; i++) {
			m_ListContentsData.Add (new object[]{i});
		}
		
		UIDraggablePanel3.Initialize (m_ListContentsData.Count, SetupContents, 0);
	}
	
	void SetupContents(UIDraggablePanel3.GridContents contents, int index) {
		
		// Rows the panel requests outside the data list are left unfilled.
		if (index < 0 || m_ListContentsData.Count <= index) {
			return ;
		}
		
		// 그리드 컨텐츠에 데이터 세팅(그리드 컨텐츠에 세팅한 데이터는 사라지지 않고 유저가 변경할때만 변경된다.)
		contents.index = index;
		// Each row object must carry a GeneralContents component, which receives this manager as
		// its listener.
		contents.obj.GetComponent<GeneralContents>().Initialize(this, index, m_ListContentsData[index]);
	}
		

	/// <summary>
	/// Invoked by reflection from Comment_Contents with the row index; out-of-range indexes are
	/// ignored.
	/// </summary>
	void Comment_On_Accept(int index) {
		if(index<0 || m_ListContentsData.Count<=index) {
			return ;
		}
	}

	#region Button delegates
	/// <summary>
	/// These send the fixed values 0, 19, 29, 39 and 49 to UIDraggablePanel3.SetFocus.
	/// </summary>
	void PressButton_SetFocus10 () {
		UIDraggablePanel3.SetFocus(0);
	}
	
	void PressButton_SetFocus20 () {
		UIDraggablePanel3.SetFocus(19);
	}
	
	void PressButton_SetFocus30 () {
		UIDraggablePanel3.SetFocus(29);
	}
	
	void PressButton_SetFocus40 () {
		UIDraggablePanel3.SetFocus(39);
	}
	
	void PressButton_SetFocus50 () {
		UIDraggablePanel3.SetFocus(49);
	}
	#endregion
	
}
