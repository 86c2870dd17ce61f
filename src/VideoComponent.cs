/*
 * Plays an intro video into a temporary render texture shown by a child RawImage, pauses briefly
 * at a set frame, then hands over to the OnLine scene and the login or play state. Update drives a
 * small state machine: Playing waits for preparation and the pause frame, and _onPause moves to
 * PausedPlaying through onResume. PausedPlaying waits for the player to stop before _videoEnd runs
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;


public class VideoComponent : MonoBehaviour
{
    public static VideoComponent g_instance;

    protected enum PlayState
    {
        None = -1,
        Playing = 0, // 正在播放
        Pause = 1, // 暂停
        PausedPlaying = 2, // 恢复播放
    }


    VideoPlayer m_videoPlayer;

    private PlayState m_PlayState = PlayState.None;

   
    [HideInInspector]
    public bool m_isPause = false;

    bool  m_videoComplete  = false;

	void Awake()
	{
		m_isPause = false;
		g_instance = GetComponent<VideoComponent>();

		m_videoPlayer = GetComponentInChildren<VideoPlayer>();

		// A temporary texture must be returned with ReleaseTemporary, which OnDestroy does.
		m_videoPlayer.targetTexture = RenderTexture.GetTemporary(900, 674, 0, RenderTextureFormat.ARGB32);

		RawImage rawImg = GetComponentInChildren<RawImage>();
		rawImg.texture = m_videoPlayer.targetTexture;

		RectTransform rt = rawImg.GetComponent<RectTransform>();

        float height = 960f;
        rt.sizeDelta = new Vector2(1280, height);
		m_isPlayVideo = false;
		m_videoPlayer.prepareCompleted += OnVideoPreareComplete;
	}

    public float m_PauseTime = 2.0f;

    bool m_isPlayVideo = false;
    private void OnVideoPreareComplete(VideoPlayer _source)
    {
        m_isPlayVideo = true;
    }

    void Start()
	{
		onPlay();
	}

	void OnDestroy()
	{
		RenderTexture.ReleaseTemporary(m_videoPlayer.targetTexture);
        g_instance = null;
    }

	void Update()
	{
		if (m_PlayState == PlayState.Playing)
		{
			if (m_isPlayVideo)
			{
				if (m_videoPlayer.isPlaying)
				{
					// frame is a frame index, so m_PauseTime counts frames, not seconds: with 2.0
					// the pause fires once frame 2 is reached.
					if ((float)m_videoPlayer.frame >= m_PauseTime)
					{
						_onPause();
					}
				}
			}
		}
		else if (m_PlayState == PlayState.PausedPlaying)
		{
			// m_videoComplete keeps _videoEnd from running again on later frames.
			if(!m_videoPlayer.isPlaying && !m_videoComplete)	
			_videoEnd();		
		}
	}

	public void onPlay()
	{
        m_videoComplete = false;
        m_isPlayVideo = false;
        m_videoPlayer.Play();

        m_PlayState = PlayState.Playing;
        SceneManager.UnloadSceneAsync("loginScene");
    }

    public void onResume()
	{
		m_videoPlayer.Play();
		m_PlayState = PlayState.PausedPlaying;
	}

	void _videoEnd()
	{
		m_videoPlayer.gameObject.SetActive(false);
		m_videoPlayer.Stop();
		m_videoComplete = true;
		Chronicle.CameraMgr.Instance.SceneMask.SetActive(true);
		Chronicle.CameraMgr.Instance.SceneMask.GetComponent<Animator>().Play("Disappear_White");

		Scene loadscene = SceneManager.GetSceneByName("OnLine");
		UtilityFun.ShowScene(loadscene);
		if (!GameMain.g_instance.m_SinglePlay)		
			Singleton<StateManager>.GetInstance().ChangeToState(EGameState.eLoginState);
		else
			Singleton<StateManager>.GetInstance().ChangeToState(EGameState.ePlayState);
	}
	

	void _onPause()
	{
		m_PlayState = PlayState.Pause;
		m_videoPlayer.Pause();
		m_isPause = true;
		// Resumes at once, so the Pause state never outlasts this call and Update next watches for
		// the end.
		onResume();
	}
}
