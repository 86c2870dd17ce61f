/*
 * Drives the loading screen shown during resource checks and downloads. Awake registers the
 * singleton, hides the screen and its progress and hold-on parts, and fills two lists of messages.
 * LateUpdate then picks a new main tip every 5 seconds and steps through the three dotted loading
 * messages every 1.5 seconds. Other code shows and hides the screen and sets progress, download
 * size and status text through the public methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class UILoadView : MonoBehaviour
{
	//===========================================================
	public static UILoadView g_instance;
	//===========================================================
	//资源加载界面变量 	
	float _interval = 5f;
	/// <summary>
	/// Seconds between steps of the dotted loading message.
	/// </summary>
	float _intervalLoadingTipsTime = 1.5f;
	List<string> _listTips = new List<string> ();
	List<string> _lisLoadingTips = new List<string> ();
	Animator _anim;
	[SerializeField] Image m_uiImgProgress;
	[SerializeField] Transform m_tsHoldOn;
	[SerializeField] Text m_txtTips;
	[SerializeField] Text m_txtUpdateDesc;
	[SerializeField] Text m_txtLoadingTips;
	[SerializeField] Text m_txtProgressInfo;
	public RectTransform m_rt;
	public Button m_btnRepair;
	float m_curTime = 0;
	float m_curLoadingTipsTime = 0;//滚动提示语计时
	/// <summary>
	/// Index of the next entry in _lisLoadingTips; it wraps to 0 past the end.
	/// </summary>
	int m_curIndex = 0;//滚动提示语的索引
	void Awake()
	{
		g_instance = GetComponent<UILoadView>();
		// Empties the bar and the progress text before the object is deactivated.
		onSetProgress(0f, 0f);
		gameObject.SetActive(false);
		isShowHoldOn(false);
		isShowProgress(false);
		_listTips.Add ("正在檢查資源和加載場景，請耐心等待...");
		m_btnRepair.gameObject.SetActive (false);
		_lisLoadingTips.Add ("正在加載資源.  ");
		_lisLoadingTips.Add ("正在加載資源.. ");
		_lisLoadingTips.Add ("正在加載資源...");
		_anim = gameObject.GetComponent<Animator> ();
		_onSetTips();
		// Shows the first message at once; LateUpdate changes it only after 1.5 seconds.
		m_txtLoadingTips.text = _lisLoadingTips [0];
	}

	void Start()
	{
	}
	public void OnDestroy()
	{
		g_instance = null;
	}



	void LateUpdate()
	{
		m_curTime += Time.deltaTime;
		if (m_curTime >= _interval)
		{
			m_curTime = 0f;
			_onSetTips();
		}
		m_curLoadingTipsTime += Time.deltaTime;
		if (m_curLoadingTipsTime >= _intervalLoadingTipsTime) {
			// The index wraps before use, so three messages show in the order 0, 1, 2, 0, and so
			// on.
			if (m_curIndex >= _lisLoadingTips.Count) {
				m_curIndex = 0;
			}
			m_txtLoadingTips.text = _lisLoadingTips [m_curIndex];
			m_curIndex++;
			m_curLoadingTipsTime = 0;
		}
	}

	void _onSetTips()
	{
		// Random.Range with int bounds excludes the maximum, so with the single tip added in Awake
		// the index is 0.
		int index = UnityEngine.Random.Range(0, _listTips.Count);
		m_txtTips.text = _listTips[index];
	}

	public	void	onShow()
	{
		gameObject.SetActive( true );
		onSetUpdateDesc(0);
	}

	public	void	onHide()
	{
		gameObject.SetActive( false );
	}
	
	public	void	isShowProgress( bool _isShow )
	{
		m_uiImgProgress.transform.parent.gameObject.SetActive( _isShow );
	}
	
	public	void	onSetProgress( float _progress , float _bytes , bool show = false)
	{
		m_uiImgProgress.fillAmount = _progress;
		if (!show) {
			m_txtProgressInfo.text = string.Empty;
		} else {
			// Size is printed with two decimals and progress is truncated to a whole percent, so
			// 0.456 shows as 45%.
			m_txtProgressInfo.text = "已下載 :" + _bytes.ToString ("f2") + "MB      " + (int)(_progress * 100) + "%";
		}
	}
	
	public	void	isShowHoldOn( bool _isShow )
	{
		m_tsHoldOn.gameObject.SetActive( _isShow );
	}
	
	public	void	isShowUpdateDesc( bool _isShow )
	{
		m_txtUpdateDesc.transform.parent.gameObject.SetActive (_isShow);
		m_txtLoadingTips.gameObject.SetActive (_isShow);
	}

	public void OnClickRepair()
	{
	}

	/// <summary>
	/// Values other than 0, 1 or 2 leave the text unchanged.
	/// </summary>
	public void onSetUpdateDesc( int _type = 0 )
	{
		if ( _type == 0 )
		{
			m_txtUpdateDesc.text = "正在獲取更新信息...";
		}
		else if ( _type == 1 )
		{
			m_txtUpdateDesc.text = "更新中...";
		}
		else if ( _type == 2 )
		{
			m_txtUpdateDesc.text = "正在啟封魔法書...";
		}
	}

	public	void	onPlayAnim( Action _func )
	{
		AnimationClipPlayFinished animationEvent = gameObject.GetComponent<AnimationClipPlayFinished> ();
		// Passes the callback to AnimationClipPlayFinished together with the clip name
		// "DisAppear".
		animationEvent.Init ("DisAppear", _func);
	}
}
