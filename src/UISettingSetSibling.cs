/*
 * On Start, moves this object's parent to the first place among its siblings, so it draws beneath
 * them in UI order.
 */
using UnityEngine;

public class UISettingSetSibling : MonoBehaviour {
	void Start () {
		transform.parent.transform.SetAsFirstSibling();
	}
	void Update () {
	
	}
}
