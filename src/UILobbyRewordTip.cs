/*
 * When enabled while the left mouse button is held, moves this object to 50 pixels left of and
 * above the cursor, keeping its depth from the scene camera.
 */
using Chronicle;
using UnityEngine;

public class UILobbyRewordTip : MonoBehaviour {
	
	Vector3 mousePosition ;
	
	Vector3 pos;
	
	void OnEnable() {
		pos = Chronicle.CameraMgr.Instance.SceneCamera.WorldToScreenPoint(this.transform.position);
		
		if (Input.GetMouseButton(0)) {
			mousePosition = Input.mousePosition + new Vector3(-50,50,0);
			mousePosition.z = pos.z; 
			this.transform.position = Chronicle.CameraMgr.Instance.SceneCamera.ScreenToWorldPoint(mousePosition);
		}	
	}	
}
