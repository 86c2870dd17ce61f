/*
 * Shows the logo screen on Awake and counts m_duration down each frame while it is shown. When the
 * count reaches zero, onHide calls ProjectLogin.OnLogoFinish and deactivates the object. Awake
 * also keeps the device screen from sleeping.
 */
using UnityEngine;

public class UILogoView : MonoBehaviour
{
	public static UILogoView	g_instance;
	public	float m_duration;
	public UIDialogConntetNetFailed m_netFailed;
    public UIDialogIsWifi m_isWifi;
    public UIDialogServerMaintain m_serverMaintain;
	public UIDialogUpdateClient m_updateClient;
	public UIDialogUpdateResource m_updateRes;
    bool				m_isShow;
	
	void Awake()
	{
		m_isShow = false;
		g_instance = GetComponent<UILogoView>();
		onShow();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void LateUpdate()
	{
		if ( m_isShow )
		{
			m_duration -= Time.deltaTime;
			if ( m_duration <= 0f )
			{
				onHide();
			}
		}
	}
	
	public	void onShow()
	{
		m_isShow = true;
		gameObject.SetActive( true );
	}
	
	public	void onHide()
	{
		// m_isShow is false only while OnLogoFinish runs, so a call back into onHide from there
		// returns here.
		if ( !m_isShow )
		{
			return;
		}
		m_isShow = false;
		ProjectLogin.OnLogoFinish();
		m_isShow = true;
		gameObject.SetActive(false);
	}


}
