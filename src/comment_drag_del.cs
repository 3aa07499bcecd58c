/*
 * Disables the Del_btn button while the attached object is dragged and re-enables it when the
 * press is released.
 */
using UnityEngine;

public class Comment_Drag_Del : MonoBehaviour {
	public GameObject Del_btn;

	public Comment_Drag_Del()
	{
		
	}

	void OnDrag(Vector2 delta)
	{
		Del_btn.GetComponent<UIButton>().enabled = false;
	}

	void OnPress(bool isDown)
	{
		if(!isDown)
		{
			Del_btn.GetComponent<UIButton>().enabled = true;
		}
	}
}
