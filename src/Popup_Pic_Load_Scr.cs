using UnityEngine;

/// <summary>
/// Sits on the root of the Picture_Load prefab and shows the downloaded picture in it.
/// </summary>
public class Popup_Pic_Load_Scr : MonoBehaviour {
	private static Popup_Pic_Load_Scr s_Instance = null; 
	public static Popup_Pic_Load_Scr instance {
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Popup_Pic_Load_Scr)) as Popup_Pic_Load_Scr;
			}
			
			if (s_Instance == null)
			{
				GameObject obj = new GameObject("Popup_Pic_Load_Scr");
				s_Instance = obj.AddComponent(typeof (Popup_Pic_Load_Scr)) as Popup_Pic_Load_Scr;
			}
			
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	public void Popup_LoadImage(Texture2D texture) {
		transform.Find("Contents").Find("Picture").GetComponent<UITexture>().mainTexture = texture;
	}
}
