/*
 * Singleton login panel that starts hidden. onShow shows it only when the connection has succeeded
 * and the video is paused, and it clears both flags. Clicking login sends a "login_click_login"
 * event to the Lua ModuleContext, resumes the video and hides the panel.
 */
using UnityEngine;

public class UILoginView : MonoBehaviour
{
	public static UILoginView g_instance;
	private GameObject m_uiBtnLogin;
	[HideInInspector] public bool m_connectSuccess;

	private void Awake()
	{
		g_instance = GetComponent<UILoginView> ();
		m_connectSuccess = false;
		m_uiBtnLogin = transform.Find ("uiBtnLogin").gameObject;
		gameObject.SetActive (false);
	}

	public void onClickLoginButton( GameObject _go )
	{
		Singleton<LuaManager>.GetInstance ().CallFunction ("ModuleContext.dispatchEvent", 
			Singleton<LuaManager>.GetInstance ().GetLuaTable ("ModuleContext"), "login_click_login");
		VideoComponent.g_instance.onResume ();
		gameObject.SetActive (false);
	}

	public void onShow()
	{
		if (m_connectSuccess && VideoComponent.g_instance.m_isPause) {
			gameObject.SetActive (true);
			m_connectSuccess = false;
			VideoComponent.g_instance.m_isPause = false;
		}
	}
}
