/*
 * Fills one reused row of the hall-of-fame grid from GlobalVars.Gworld_fame_List, or shows a
 * placeholder when GameHttpResult_Scr reports no fame data. Initialize resets the row, then picks
 * one of three layouts: a non-clickable current-month notice, the own-rank button for an index
 * past the list end, or a month's Top5 header with first place's nickname and score. OnDrag and
 * OnPress toggle the row's UIButton during scrolling, and presses reach the listener's
 * Fame_On_Accept by reflection.
 */
using UnityEngine;
using System;
using System.Reflection;


public class Fame_Contents : GeneralContents {
	public GameObject Fame_Prefeb;

	MonoBehaviour m_Listener;
	int m_GridIndex;
	public Fame_Contents()
	{
		
	}
	
	public override void Initialize(MonoBehaviour listener, int gridIndex, object[] parms)
	{
		// 그리드 컨텐츠에 사용자 데이터를 세팅할때 호출된다.
		m_Listener = listener;
		m_GridIndex = gridIndex;
		int date_temp =0;
		
		if(parms.Length > 0)
		{
			// Everything is reset because the row object is refilled for other indexes. This is
			// what clears Label3, which only row 0 sets, and re-enables the collider that the
			// placeholder branch turns off.
			Fame_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = string.Empty;
			Fame_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = string.Empty;
			Fame_Prefeb.transform.Find("Label3").GetComponent<UILabel>().text = string.Empty;
			Fame_Prefeb.transform.Find("Click_bg").gameObject.SetActive(false);
			Fame_Prefeb.transform.Find("Sprite_bg").gameObject.SetActive(false);
			Fame_Prefeb.transform.Find("My_Fame_Btn").gameObject.SetActive(false);
			Fame_Prefeb.GetComponent<BoxCollider2D>().enabled = true;
			

			// The placeholder shows this year and month as a "yyyy년 M월 Top5" header plus a note
			// that the ranking appears after the month ends. It disables both the button and the
			// collider so the row cannot be pressed.
			if(GameHttpResult_Scr.instance.http_fame_null_chk)
			{
				Fame_Prefeb.transform.Find("Click_bg").gameObject.SetActive(true);
				Fame_Prefeb.transform.Find("Sprite_bg").gameObject.SetActive(true);
				
				// Takes the current month number, e.g. "03" gives 3.
				date_temp = int.Parse(System.DateTime.Now.ToString("MM"));
				Fame_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = System.DateTime.Now.ToString("yyyy") +"년 "+date_temp.ToString()+"월 Top5";
				Fame_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = "[888688]" + date_temp.ToString()+"월이 지나면 순위를 확인할 수 있습니다.[-]";
				Fame_Prefeb.GetComponent<UIButton>().enabled = false;
				Fame_Prefeb.GetComponent<BoxCollider2D>().enabled = false;
			}
			else
			{
				// An index equal to or past the list count gets only My_Fame_Btn.
				if((int)parms[0] >= GlobalVars.Gworld_fame_List.Count)
				{
					Fame_Prefeb.transform.Find("My_Fame_Btn").gameObject.SetActive(true);
				}
				else
				{
					Fame_Prefeb.transform.Find("Click_bg").gameObject.SetActive(true);
					Fame_Prefeb.transform.Find("Sprite_bg").gameObject.SetActive(true);
					Fame_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = GlobalVars.Gworld_fame_List[(int)parms[0]].p_year +"년 "+GlobalVars.Gworld_fame_List[(int)parms[0]].p_month+"월 Top5";
					
					// A null first-place font is stored back as "0" in the shared list before
					// int.Parse. A value above 0 wraps the nickname in the [985ae3] color tag, the
					// same color Best_Contents applies as Color(152/255, 90/255, 227/255).
					if(GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_font == null)
						GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_font = "0";
					if(int.Parse(GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_font)>0)
						Fame_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = "[888688]1위 [-][985ae3]" + GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_nick + "[-][888688]님 "+ GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_score + "점[-]";
					else
						Fame_Prefeb.transform.Find("Label2").GetComponent<UILabel>().text = "[888688]1위 " + GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_nick + "님 "+ GlobalVars.Gworld_fame_List[(int)parms[0]].p_first_score + "점[-]";
					
					if((int)parms[0] == 0)
						Fame_Prefeb.transform.Find("Label3").GetComponent<UILabel>().text = "- 지난달 순위";
					
					
				}
			}
		}
		
		
	}
	
	#region Button deleagetes
	void OnDrag(Vector2 delta)
	{
		Fame_Prefeb.GetComponent<UIButton>().enabled = false;
		
	}
	
	void OnPress(bool isDown)
	{
		// Re-enabling is skipped while the placeholder is shown, so its disabled button stays off
		// after a tap.
		if(!isDown && !GameHttpResult_Scr.instance.http_fame_null_chk)
		{
			Fame_Prefeb.GetComponent<UIButton>().enabled = true;	
		}
	}
	
	public void MyRank_Fame_Btn_Open(){

		WorldRank_Scr.instance.MyRank_Fame_Sort_List();
	}

	#endregion
	
	public void PressButton_Accept() {
		System.Type t = m_Listener.GetType();
		// Includes non-public methods so a private handler matches; without one the press is
		// ignored.
		MethodInfo mInfo = t.GetMethod("Fame_On_Accept", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		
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
