/*
 * One row of the community list grid. It stores the listener and row index, keeps the row's
 * UIButton disabled while a drag is in progress, and passes presses to the listener's
 * ComuList_On_Accept through reflection.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Comu_Contents : GeneralContents {
	public GameObject Comu_Prefeb;

	MonoBehaviour m_Listener;
	int m_GridIndex;
	
public Comu_Contents()
{
	
}

public override void Initialize(MonoBehaviour listener, int gridIndex, object[] parms)
{
	// 그리드 컨텐츠에 사용자 데이터를 세팅할때 호출된다.
	m_Listener = listener;
	m_GridIndex = gridIndex;
	
	if(parms.Length > 0)
	{
		
	}
	
}

/// <summary>
/// The button stays disabled from the first drag movement until OnPress reports the release.
/// </summary>
void OnDrag(Vector2 delta)
{
	Comu_Prefeb.GetComponent<UIButton>().enabled = false;
	
}

void OnPress(bool isDown)
{
	if(!isDown)
	{
		Comu_Prefeb.GetComponent<UIButton>().enabled = true;	
	}
}

public void PressButton_Accept() {
	System.Type t = m_Listener.GetType();
	// Private and static methods are included so the manager's private handler is found; a missing
	// handler means the press is ignored.
	MethodInfo mInfo = t.GetMethod("ComuList_On_Accept", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
	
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
