/*
 * Renders the attached camera into one screen-sized R8 render texture shared by all enabled CDepth
 * instances. A static count of enabled instances lets the last one to disable release the texture.
 * Awake runs before OnEnable, so m_Camera is set in time.
 */
using UnityEngine;

public class CDepth : CameraUpdate {
    public static RenderTexture s_RtDepth;
    private static int s_RefCount;
    protected Camera m_Camera;

    protected override void Awake()
    {
        base.Awake();
        m_Camera = gameObject.GetComponent<Camera>();
    }

    void OnEnable()
    {
        if(null == s_RtDepth)
        {
            s_RtDepth = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, RenderTextureFormat.R8);
        }
        m_Camera.targetTexture = s_RtDepth;
        s_RefCount++;
    }
    void OnDisable()
    {
        m_Camera.targetTexture = null;
        if (--s_RefCount <= 0 && null != s_RtDepth)
        {
            RenderTexture.ReleaseTemporary(s_RtDepth);
            s_RtDepth = null;
        }
    }

}
