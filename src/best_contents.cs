/*
 * Fills one reused row of the world best-ranking grid from GlobalVars.Gworld_best_List, using the
 * index in parms[0]. Initialize first blanks the labels and hides both buttons. It then either
 * shows the own-rank button for an index past the list end, or fills rank, nickname, score, date
 * and a picture that GameMgr loads asynchronously into LoadImage. A press is passed by reflection
 * to the listener's Best_On_Accept with the stored grid index.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Best_Contents : GeneralContents {
	public GameObject Best_Prefeb;

	MonoBehaviour m_Listener;
	int m_GridIndex;
	
	public Best_Contents()
	{
		
	}
	
	/// <summary>
	/// parms[0] must be a boxed int, as Best_Manager supplies; an empty array leaves the row as it
	/// was.
	/// </summary>
	public override void Initialize(MonoBehaviour listener, int gridIndex, object[] parms)
	{
		// 그리드 컨텐츠에 사용자 데이터를 세팅할때 호출된다.
		m_Listener = listener;
		m_GridIndex = gridIndex;
		
		if(parms.Length > 0)
		{
			// Every visible part is reset first because the same row object is refilled for
			// different indexes; otherwise text or buttons from an earlier entry would remain.
			Best_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = string.Empty;
			Best_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = string.Empty;
			Best_Prefeb.transform.Find("Label3").GetComponent<UILabel>().text = string.Empty;
			Best_Prefeb.transform.Find("Label4").GetComponent<UILabel>().text = string.Empty;
			Best_Prefeb.transform.Find("Picture_btn").gameObject.SetActive(false);
			Best_Prefeb.transform.Find("My_Best_Btn").gameObject.SetActive(false);

			// An index equal to the list count is the extra row Best_Manager adds once the list
			// has 4 or more entries. For example, index 10 with 10 entries shows only My_Best_Btn.
			if((int)parms[0] >= GlobalVars.Gworld_best_List.Count)
			{
				Best_Prefeb.transform.Find("My_Best_Btn").gameObject.SetActive(true);
			}else{
				Best_Prefeb.transform.Find("Picture_btn").gameObject.SetActive(true);
				// The zero-based index becomes a 1-based rank, e.g. index 0 gives "1위".
				Best_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = (((int)parms[0])+1).ToString()+"위";
				// A null font type is written back as "0" in the shared list so int.Parse below
				// never receives null; a non-numeric value would still throw.
				if(GlobalVars.Gworld_best_List[(int)parms[0]].p_font_type == null)
					GlobalVars.Gworld_best_List[(int)parms[0]].p_font_type = "0";
				if(int.Parse(GlobalVars.Gworld_best_List[(int)parms[0]].p_font_type)>0)
					Best_Prefeb.transform.Find("Label2").GetComponent<UILabel>().color = new Color(152f/255f,90f/255f,227f/255f);
				else
					Best_Prefeb.transform.Find("Label2").GetComponent<UILabel>().color = new Color(0f/255f,0f/255f,0f/255f);
				
				Best_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = GlobalVars.Gworld_best_List[(int)parms[0]].p_nick;
				Best_Prefeb.transform.Find("Label3").GetComponent<UILabel>().text = GlobalVars.Gworld_best_List[(int)parms[0]].p_score;
				Best_Prefeb.transform.Find("Label4").GetComponent<UILabel>().text = GlobalVars.Gworld_best_List[(int)parms[0]].p_update_date;
				
				
				
				string strPath = GlobalVars.Gworld_best_List[(int)parms[0]].p_image_small;
				// Cleared before the download starts so the row does not keep showing the previous
				// entry's picture while loading.
				Best_Prefeb.transform.Find("Picture_btn").Find("Image_Texture").GetComponent<UITexture>().mainTexture = null;
				if(strPath !=string.Empty && strPath != null)
				{
					StartCoroutine(GameMgr.instance.Load_GetTexture(GlobalVars.Gweburl_upload_url + strPath,m_GridIndex,LoadImage));
				}
				else 
				{
					Best_Prefeb.transform.Find("Picture_btn").Find("Image_Texture").GetComponent<UITexture>().mainTexture = Resources.Load("Noimage/world_pic3", typeof(Texture2D)) as Texture;	
				}
			}
			
			
		}
		
	}
	
	public void LoadImage(Texture2D texture,int index_num)
	{	
		// The grid index passed to Load_GetTexture comes back here. A texture for an index this
		// row no longer holds is dropped, as is a null texture.
		if(texture != null && index_num == m_GridIndex)
		{
			Best_Prefeb.transform.Find("Picture_btn").Find("Image_Texture").GetComponent<UITexture>().mainTexture = texture;
		}
	}
	
	public void MyRank_Best_Btn_Open(){
		
		GameHttpResult_Scr.instance.World_My_Rank_Http(3);
	}
	
	public void PressButton_Accept() {
		// The lookup includes non-public members so the manager's private Best_On_Accept is found.
		// If the listener has no such method the press is ignored, and the three listed reflection
		// exceptions are only logged.
		System.Type t = m_Listener.GetType();
		MethodInfo mInfo = t.GetMethod("Best_On_Accept", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		
		if (mInfo == null) {
			return ;
		}
		try {
			mInfo.Invoke (m_Listener, new object[]{m_GridIndex});
		} catch (TargetException) {
			Debug.Log ("TargetException");
		} catch (ArgumentException) {
			Debug.Log ("ArgumentException");
		} catch (TargetParameterCountException) {
			Debug.Log ("TargetParameterCountException");
		}
	}
}
