/*
 * Holds FFD control transforms with their path numbers and, while Editable, drops destroyed
 * controls every frame, including in edit mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Puppet2D_FFDStoreData : MonoBehaviour 
{
	public List<Transform> FFDCtrls = new List< Transform>();
	public List<int> FFDPathNumber = new List< int>();
	[HideInInspector]
	public bool Editable = true;

	void Update () 
	{
		if (Editable) 
		{
			// Iterating backwards keeps the remaining indices valid after RemoveAt.
			for (int i = FFDCtrls.Count-1; i >= 0; i --)
				if (FFDCtrls[i] == null) FFDCtrls.RemoveAt(i);
		}
	}
}
