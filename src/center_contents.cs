/*
 * Labels one row of the world-rank menu grid by its index and forwards presses to the listener's
 * Center_On_Accept by reflection.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Center_Contents : GeneralContents {
	public GameObject Center_Prefeb;
	
	MonoBehaviour m_Listener;
	int m_GridIndex;
	public Center_Contents()
	{
		
	}
	
	public override void Initialize(MonoBehaviour listener, int gridIndex, object[] parms)
	{
		// 그리드 컨텐츠에 사용자 데이터를 세팅할때 호출된다.
		m_Listener = listener;
		m_GridIndex = gridIndex;
		
		if(parms.Length > 0)
		{
			// Indexes 0 to 3 get the overall ranking, hall of fame, community and help titles, in
			// the same order Center_Manager.Center_On_Accept uses; any other value leaves Label1
			// as it was.
			switch((int) parms[0])
			{
			case 0:
				Center_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = "전체랭킹";
				break;
			case 1:
				Center_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = "명예의 전당";
				break;
			case 2:
				Center_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = "커뮤니티";
				break;
			case 3:
				Center_Prefeb.transform.Find("Label1").GetComponent<UILabel>().text = "도움말";
				break;
			}
		}
		
	}
	
	public void PressButton_Accept() {
		System.Type t = m_Listener.GetType();
		// Non-public members are searched so the manager's private handler is found; a missing
		// handler makes the press do nothing.
		MethodInfo mInfo = t.GetMethod("Center_On_Accept", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		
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
