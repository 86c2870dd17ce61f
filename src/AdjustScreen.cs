using UnityEngine;
using UnityEngine.UI;

public class AdjustScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Wider than 3:2 matches height, otherwise width. For example, 1920x1080 gives 1 and
		// 1280x960 gives 0. This is checked only once.
		if((float)Screen.width / (float)Screen.height > 1.5f)
		{
			this.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
		}
		else
		{
			this.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
