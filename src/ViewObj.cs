/*
 * Extends Hero so that each loaded object, after the base handling, is reset to the local origin
 * with no rotation and unit scale.
 */
using UnityEngine;

public class ViewObj : Hero
{
	public override void OnLoadedGameObject(GameObject obj, string file, string objName)
	{
		base.OnLoadedGameObject(obj,file,objName);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}
}
