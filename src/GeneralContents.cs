/*
 * Base row script whose virtual Initialize does nothing until overridden.
 */
using UnityEngine;

public class GeneralContents : MonoBehaviour
{
	public virtual void Initialize(MonoBehaviour listener, int gridIndex, object[] parms)
	{

	}
}
