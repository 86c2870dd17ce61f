/*
 * Each GUI pass draws the static string a as red 20-point text with no background inside a fixed
 * rectangle at (10, 100). The Button's click result is ignored, and s_sLog and s_text are not read
 * here.
 */
using UnityEngine;

// 控制Debug面板

public class DebugComponent : MonoBehaviour {
    public static string a = "Log:";
    public static string s_sLog = "";
    public static string s_text = "";

	protected void Start () {


	
	}
	
	protected void Update () {

	
	}

    protected void OnGUI()
    {

        GUIStyle bb = new GUIStyle();
        bb.normal.background = null;    //这是设置背景填充的
        bb.normal.textColor = new Color(1.0f, 0.0f, 0.0f);   //设置字体颜色的
        bb.fontSize = 20;       //这是字体大小

        GUI.Button(new Rect(10, 100, 1000, 500), a, bb);//这是重点了
    }
}
