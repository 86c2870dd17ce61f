/*
 * Each frame this resets the camera projection with a 4:3 aspect and then rescales it to the real
 * screen ratio, treating 16:9 as the widest. Every instance joins a static list as it wakes, and
 * the cameras already in the list get LerpAsp called.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraUpdate : MonoBehaviour {
	
    private static List<CameraUpdate> m_3dCameraList = new List<CameraUpdate>();
    protected static float s_Rate = 16.0f / 9.0f;



    private float m_scaleX;
    private float m_scale;

	public virtual void UpdateC()
	{
		
		Camera camera =  (Camera)gameObject.GetComponent(typeof(Camera));

		camera.ResetProjectionMatrix();

		camera.aspect =  1024.0f/768.0f;

		Matrix4x4 prjMat = camera.projectionMatrix;

        float aspectWH = (float)Screen.width / (float)Screen.height;
        // Up to 16:9 only the height is scaled: at 16:10 (1.6) the factor is 1.6 / 1.333 = 1.2.
        // Wider screens scale x by 16:9 over the screen ratio (21:9 gives 0.762) and y by 1.333,
        // and the x factor goes to Utils.CameraAspect.
        if (aspectWH < s_Rate + 0.01f)
        {
            float scaleH = aspectWH / camera.aspect;
            Matrix4x4 scaleMat = Matrix4x4.Scale(new Vector3(1.0f, scaleH, 1.0f));
            prjMat = scaleMat * prjMat;
        }
        else
        {
            float scaleW = s_Rate / camera.aspect;
            float scaleH= s_Rate / aspectWH;
            Matrix4x4 scaleMat = Matrix4x4.Scale(new Vector3(scaleH, scaleW, 1.0f));
            Utils.CameraAspect = new Vector2(scaleH, scaleH);
            prjMat = scaleMat * prjMat;
        }

        
		camera.projectionMatrix = prjMat;

	}

    protected virtual void Awake()
    {

        NotifyOtherCameras();

        UpdateC();

    }

    void NotifyOtherCameras()
    {
        foreach (CameraUpdate cam in m_3dCameraList)
        {
            cam.LerpAsp();
        }

        m_3dCameraList.Add(this);
    }


    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        UpdateC();
    }

    #region api
    protected virtual void LerpAsp()
    {

    }
    #endregion api
}
