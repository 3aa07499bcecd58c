/*
 * One row of the comment grid: Initialize only records the listener and row index, and
 * PressButton_Accept calls the listener's Comment_On_Accept by reflection with that index.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Comment_Contents : GeneralContents {
	public GameObject Comment_Prefeb;
	
	MonoBehaviour m_Listener;
	int m_GridIndex;
	public Comment_Contents()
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
	public void PressButton_Accept() {
		System.Type t = m_Listener.GetType();
		// The search covers private and static methods, so the manager's private handler matches.
		// If none exists the press does nothing, and the listed reflection exceptions are logged,
		// not rethrown.
		MethodInfo mInfo = t.GetMethod("Comment_On_Accept", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		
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
