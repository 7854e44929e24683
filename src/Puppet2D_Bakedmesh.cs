/*
 * Every frame, even in the editor, bakes the skinned mesh and moves each child to the baked vertex
 * at the same index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Puppet2D_Bakedmesh : MonoBehaviour 
{
	public SkinnedMeshRenderer skin;
	
	void Start () 
	{
		skin = transform.GetComponent<SkinnedMeshRenderer>();
	}
	
	void Update () 
	{
		if (skin)
		{
			Mesh msh = new Mesh();
			skin.BakeMesh(msh);
			
			int i = 0;
			foreach( Transform child in transform )    
			{
				// A NaN vertex only logs a warning, and that child keeps its position.
				if (float.IsNaN(msh.vertices[i].x) == false) child.localPosition = msh.vertices[i];
				else Debug.LogWarning("vertex "+i+" is corrupted");
				i++;
			}
			
			DestroyImmediate(msh);
		}
	}	
}
