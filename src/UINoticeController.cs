/*
 * Scrolls announcement text across a banner. While playback is on, Update takes the next text,
 * checking the special queue first, then normal, then lobby. It then starts a coroutine that
 * tweens the text from the right edge to beyond the left edge, and the tween's completion sets
 * m_isPlay to fetch the next text. In the lobby and while idle, a random table line is queued
 * after its interval, and leaving the lobby stops lobby playback and clears all queues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINoticeController : MonoBehaviour 
{
	private RectTransform m_rectTrans;
	private EmojiText m_txtContent;
	private bool m_isPlay;
	private bool m_isResetContent;
	[SerializeField] private float		m_normalSpeed = 200.0f;
	[SerializeField] private float		m_specialSpeed = 100.0f;
	private float m_curSpeed = 0f;
	private TweenLocal m_tween;
	private AnouncementTable m_tb;
	private float m_interval;
	private bool m_isInLobbyPlay;//当前是否还在大厅播放
	private Queue<string> m_queueNormal = new Queue<string> ();
	private Queue<string> m_queueSpecial = new Queue<string> ();
	private Queue<string> m_queueInLobby = new Queue<string> ();
	/// <summary>
	/// Row of AnouncementTable read in Awake; it supplies the lobby interval and the ids of the
	/// random texts.
	/// </summary>
	private uint m_tbId = 1;

	private void Awake()
	{
		m_rectTrans = transform.GetComponent<RectTransform> ();
		m_txtContent = gameObject.GetComponentInChildren<EmojiText> ();
		_onResetPosition ();
		m_tb = AnouncementTable.Get (m_tbId);
		m_isInLobbyPlay = false;
	}

	private void _onResetPosition()
	{
		StopCoroutine (_onDelayMove ());
		RectTransform myRt = m_txtContent.GetComponent<RectTransform> ();
		float txtRtX = myRt.sizeDelta.x;
		// Half the banner width from its centre, which is the right edge when the pivots are
		// centred.
		float startLocalPosX = m_rectTrans.sizeDelta.x / 2;
		m_txtContent.transform.localPosition = new Vector3 (startLocalPosX, 0, 0);
		// The banner background shows only while there is text.
		if (string.IsNullOrEmpty (m_txtContent.text) == true) {
			transform.GetComponent<Image> ().enabled = false;
		} else {
			transform.GetComponent<Image> ().enabled = true;
		}
		m_txtContent.gameObject.SetActive (true);
	}

	public void onAddNormalNotice(string _content)
	{
		m_queueNormal.Enqueue (_content);
		// Resetting the lobby timer puts off the next random lobby notice.
		m_interval = 0;
	}

	public void onAddSpecialNotice(string _content)
	{
		m_queueSpecial.Enqueue (_content);
		m_interval = 0;
	}

	public void onStop()
	{
		if( m_tween ) {
			m_tween.enabled = false;
			Destroy (m_tween);
		}
		m_txtContent.text = string.Empty;
		_onResetPosition ();
		m_queueNormal.Clear ();
		m_queueSpecial.Clear ();
		m_queueInLobby.Clear ();
		m_interval = 0;
		m_isPlay = false;
		m_isInLobbyPlay = false;
	}

	public void onBegin()
	{
		transform.GetComponent<Image> ().enabled = true;
		// isPlay reports true from here until the tween is destroyed, which blocks new lobby
		// notices.
		m_tween = m_txtContent.gameObject.AddComponent<TweenLocal>();
		m_isPlay = true;
	}

	private void Update()
	{
		if( m_isPlay ) {
			// On the frame after a dequeue, the text is repositioned, shown again and the move
			// coroutine started; m_isPlay stays false until the tween completes.
			if( m_isResetContent ) {
				m_isResetContent = false;
				m_isPlay = false;
				_onResetPosition ();
				StopCoroutine (_onDelayMove ());
				StartCoroutine (_onDelayMove ());
				return;
			}
			// Only one text is taken per frame, in queue priority order.
			if( m_queueSpecial.Count > 0 ) {
				m_txtContent.transform.localPosition = new Vector3 (700 - 9, 0, 0);
				m_txtContent.text = m_queueSpecial.Dequeue ();
				m_txtContent.gameObject.SetActive (false);
				m_isResetContent = true;
				m_curSpeed = m_specialSpeed;
				return;
			}
			if (m_queueNormal.Count > 0) {
				m_txtContent.transform.localPosition = new Vector3 (700 - 9, 0, 0);
				m_txtContent.text = m_queueNormal.Dequeue ();
				m_txtContent.gameObject.SetActive (false);
				m_isResetContent = true;
				m_curSpeed = m_normalSpeed;
				return;
			}
			if (m_queueInLobby.Count > 0) {
				m_txtContent.transform.localPosition = new Vector3 (700 - 9, 0, 0);
				m_txtContent.text = m_queueInLobby.Dequeue ();
				m_txtContent.gameObject.SetActive (false);
				m_isResetContent = true;
				m_curSpeed = m_normalSpeed;
				return;
			}
			// All queues are empty: the text is cleared and the tween removed, so isPlay turns
			// false and the lobby timer can run again.
			m_isResetContent = false;
			m_isPlay = false;
			m_isInLobbyPlay = false;
			m_txtContent.text = string.Empty;
			m_txtContent.transform.localPosition = new Vector3 (700 - 9, 0, 0);
			_onResetPosition ();
			GameObject.Destroy (m_tween);
			m_tween = null;
		}
		// After m_iRandomInterval seconds idle in the lobby, one random line is queued and
		// playback begins.
		if(isPlay()==false && Utils.g_isInLobby)
		{
			m_interval += Time.deltaTime;
			if (m_interval >= m_tb.m_iRandomInterval) {
				m_queueInLobby.Enqueue (_onGetRandomContent ());
				m_interval = 0;
				m_isInLobbyPlay = true;
				onBegin ();
			}
		}
		// Only playback started by the lobby timer is stopped on leaving the lobby.
		if (Utils.g_isInLobby == false && m_isInLobbyPlay) {
			onStop ();
		}
	}

	public bool isPlay()
	{
		return m_tween != null;
	}

	private void _onShowNextContent()
	{
		m_isPlay = true;
	}

	private string _onGetRandomContent()
	{
		int[] ids = m_tb.m_viRandomLangID;
		// Random.Range with int bounds excludes the length, so any non-empty id array gives a
		// valid index.
		int index = UnityEngine.Random.Range (0, ids.Length);
		int langId = ids [index];
		string txt = Utils.GetLanguageContent (langId);
		return txt;
	}

	/// <summary>
	/// Variant that waits 0.2 seconds and takes the tween and the speed choice as arguments instead
	/// of fields.
	/// </summary>
	private IEnumerator _onDelayMove(TweenLocal _tween , bool _isNoraml)
	{
		yield return new WaitForSeconds(0.2f);
		_onResetPosition();
		if (isPlay ()) {
			float endPosX = _onCalcEndX ();
			_tween.InterV3( m_txtContent.transform.localPosition , new Vector3( endPosX , 0 , 0 ) , _isNoraml == true ? m_normalSpeed : m_specialSpeed , _onShowNextContent );
		}
	}

	/// <summary>
	/// Time is distance over speed: from x 691 to an end of -1000 at speed 200 gives 1691 / 200,
	/// about 8.5 seconds.
	/// </summary>
	private float _onCalcTime(bool _isNoraml)
	{
		float endPosX = _onCalcEndX ();
		float allDis = endPosX - m_txtContent.transform.localPosition.x;
		allDis = Mathf.Abs (allDis);
		float time = allDis / (_isNoraml == true ? m_normalSpeed : m_specialSpeed);
		return time;
	}

	/// <summary>
	/// The left banner edge minus the text width, so the text is fully off the banner: banner 800
	/// and text 600 give -400 - 600 = -1000.
	/// </summary>
	private float _onCalcEndX()
	{
		float txtRtX = m_txtContent.GetComponent<RectTransform>().sizeDelta.x;
		float endPosX = 0 - m_rectTrans.sizeDelta.x / 2 - txtRtX;
		return endPosX;
	}

	/// <summary>
	/// Waits for the next fixed-update step; then, if the tween still exists, it moves the text to
	/// the end point at m_curSpeed, and completion calls _onShowNextContent.
	/// </summary>
	private IEnumerator _onDelayMove()
	{
		yield return new WaitForFixedUpdate();
		if (isPlay ()) {
			float endPosX = _onCalcEndX ();
			m_tween.InterV3( m_txtContent.transform.localPosition , new Vector3( endPosX , 0 , 0 ) , m_curSpeed , _onShowNextContent );
		}
	}
}
