using UnityEngine;

/// <summary>
/// Sits on the Popup_Pic_Choice prefab; its close button hands the closing back to GameMgr.
/// </summary>
public class Popup_Pic_Choice_Scr : MonoBehaviour {
	private static Popup_Pic_Choice_Scr s_Instance = null; 
	public static Popup_Pic_Choice_Scr instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Popup_Pic_Choice_Scr)) as Popup_Pic_Choice_Scr;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Popup_Pic_Choice_Scr");
				s_Instance = obj.AddComponent(typeof (Popup_Pic_Choice_Scr)) as Popup_Pic_Choice_Scr;
			}
			
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	public void Close_OnClick() {
		GameMgr.instance.Popup_Pic_Choice_Close();
	}
}
