/*
 * Lazily created singleton that decides which camera renders the scene. It tracks the original
 * camera, a path camera found under a CameraPath object, and a front camera and scene mask that
 * ride on whichever one is current. The Init methods find the path and copy the original camera's
 * settings onto the path camera. StartCameraPath hands rendering, bloom settings and the attached
 * objects to the path camera, and DestroyCameraPath hands them back together with the path
 * camera's last pose. Pause-point moves, shaking and scaling go to the path or its camera, and
 * MoveCamera forwards enum tweens to the CameraMoveComponent on CameraPositions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityStandardAssets.ImageEffects;
namespace Chronicle
{
    using LuaInterface;
    //摄像机管理器
    public class CameraMgr
    {
        #region
        private static CameraMgr s_Instance = null;
        public static CameraMgr Instance
        {
            // Built on first access; construction needs no Unity object.
            get { return s_Instance ?? (s_Instance = new CameraMgr()); }
        }
        #endregion

        #region
        private CameraPath m_CameraPath;
        public CameraPath CameraPath { get { return m_CameraPath; } }
        #endregion

        #region
        private Camera m_CurrentSceneCamera;          //实时摄像机：播放m_CameraPath动画时实际启用
        private Camera m_OriginalSceneCamera;         //原始摄像机：保留摄像机位置
        /// <summary>
        /// Assigning also looks up the child SceneMask, which must exist. It writes m_SceneCamera
        /// directly rather than through the SceneCamera setter, so the front camera and mask are
        /// not re-parented here.
        /// </summary>
        public Camera OriginalSceneCamera
        {
            get { return m_OriginalSceneCamera; }
            set
            {
                m_OriginalSceneCamera = value;
                SceneMask = m_OriginalSceneCamera.transform.Find("SceneMask").gameObject;
                m_SceneCamera = m_OriginalSceneCamera;
            }
        }
        //辅助摄像机：虽然让对面玩家的所有卡旋转了个180度，但是从自己看去依然和本来的一样
        private Camera m_FrontSceneCamera;
        public Camera FrontSceneCamera
        {
            get { return m_FrontSceneCamera; }
            set { m_FrontSceneCamera = value; }
        }
        //当前摄像机
        private Camera m_SceneCamera;
        /// <summary>
        /// FrontSceneCamera and SceneMask must both be assigned before this setter runs. Both are
        /// re-parented to the new camera at zero local position and rotation, so they follow
        /// whichever camera renders.
        /// </summary>
        public Camera SceneCamera
        {
            get { return m_SceneCamera; }
            set
            {
                m_SceneCamera = value;
                m_FrontSceneCamera.transform.SetParent(m_SceneCamera.transform);
                m_FrontSceneCamera.transform.localPosition = Vector3.zero;
                m_FrontSceneCamera.transform.localRotation = Quaternion.identity;
                SceneMask.transform.SetParent(m_SceneCamera.transform);
                SceneMask.transform.localPosition = Vector3.zero;
                SceneMask.transform.localRotation = Quaternion.identity;
            }
        }
        public GameObject SceneMask{get; private set;}
        #endregion

        #region 功能
        /// <summary>
        /// 初始化运动相机
        /// </summary>
        /// <returns></returns>
        public bool InitCameraPath()
        {
            // Returns false and changes nothing if no active CameraPath object exists. Reassigning
            // SceneCamera to the original first re-attaches the front camera and mask to it. The
            // child Camera then copies background, clear flags, culling mask, depth and clip
            // planes so it renders with the same settings.
            var cPath = GameObject.Find("CameraPath");
            if (cPath == null)
            {
                return false;
            }

            m_OriginalSceneCamera.enabled = true;
            SceneCamera = m_OriginalSceneCamera;
            var cSceneCamera = cPath.transform.Find("Camera");
            m_CurrentSceneCamera = cSceneCamera.GetComponent<Camera>();
            m_CurrentSceneCamera.backgroundColor = m_OriginalSceneCamera.backgroundColor;
            m_CurrentSceneCamera.clearFlags = m_OriginalSceneCamera.clearFlags;
            m_CurrentSceneCamera.cullingMask = m_OriginalSceneCamera.cullingMask;
            m_CurrentSceneCamera.depth = m_OriginalSceneCamera.depth;
            m_CurrentSceneCamera.nearClipPlane = m_OriginalSceneCamera.nearClipPlane;
            m_CurrentSceneCamera.farClipPlane = m_OriginalSceneCamera.farClipPlane;

            m_CameraPath = cPath.GetComponent<CameraPath>();
            return true;
        }
        /// <summary>
        /// 初始化编辑器内的相机路线
        /// </summary>
        /// <returns></returns>
        public bool InitEditorCameraPath()
        {
            // Same steps as InitCameraPath, plus copying the target texture so the path camera
            // renders into the same render texture as the original.
            var cPath = GameObject.Find("CameraPath");
            if (cPath == null)
            {
                return false;
            }

            m_OriginalSceneCamera.enabled = true;
            SceneCamera = m_OriginalSceneCamera;
            var cSceneCamera = cPath.transform.Find("Camera");
            m_CurrentSceneCamera = cSceneCamera.GetComponent<Camera>();
            m_CurrentSceneCamera.backgroundColor = m_OriginalSceneCamera.backgroundColor;
            m_CurrentSceneCamera.clearFlags = m_OriginalSceneCamera.clearFlags;
            m_CurrentSceneCamera.cullingMask = m_OriginalSceneCamera.cullingMask;
            m_CurrentSceneCamera.depth = m_OriginalSceneCamera.depth;
            m_CurrentSceneCamera.nearClipPlane = m_OriginalSceneCamera.nearClipPlane;
            m_CurrentSceneCamera.farClipPlane = m_OriginalSceneCamera.farClipPlane;
            m_CurrentSceneCamera.targetTexture = m_OriginalSceneCamera.targetTexture;
            m_CameraPath = cPath.GetComponent<CameraPath>();
            return true;
        }

        /// <summary>
        /// 播放运镜动画：直接移动到镜头运动的开始位置
        /// </summary>
        public void PlayCameraAnimation_MoveToCameraPath()
        {
            // Places the original camera at the pose of the CameraPath root.
            m_OriginalSceneCamera.transform.position = m_CameraPath.transform.position;
            m_OriginalSceneCamera.transform.rotation = m_CameraPath.transform.rotation;
        }
        /// <summary>
        /// 播放运镜动画：释放卡牌的拉升特效
        /// </summary>
        public void PlayCameraAnimation_RaiseUp()
        {
            // Parents the original camera to CameraAnimation at zero local offset so that object's
            // animator moves it. The state plays from time 0 on layer 0, and CameraAnimation must
            // exist.
            var obj = GameObject.Find("CameraAnimation");
            m_OriginalSceneCamera.transform.SetParent(obj.transform);
            m_OriginalSceneCamera.transform.localPosition = Vector3.zero;
            m_OriginalSceneCamera.transform.localRotation = Quaternion.identity;
            Animator animator = obj.GetComponent<Animator>();
            animator.Play("CameraPosition_CardDeployPhase", 0, 0);
        }
        /// <summary>
        /// 播放运镜动画：镜头聚焦对手
        /// </summary>
        public void PlayCameraAnimation_FocusToEnemyPlayer()
        {
            // Same steps as RaiseUp, but plays CameraPosition_BookToFoe.
            var obj = GameObject.Find("CameraAnimation");
            m_OriginalSceneCamera.transform.SetParent(obj.transform);
            m_OriginalSceneCamera.transform.localPosition = Vector3.zero;
            m_OriginalSceneCamera.transform.localRotation = Quaternion.identity;
            Animator animator = obj.GetComponent<Animator>();
            animator.Play("CameraPosition_BookToFoe", 0, 0);
        }
        /// <summary>
        /// 开始镜头运动
        /// </summary>
        /// <returns></returns>
        public bool StartCameraPath()
        {
            // Needs a prior successful Init call. Play with speed 0 starts MovePath on its first
            // frame without advancing it; MoveCameraTo(int) sets the speed later. Rendering then
            // switches from the original camera to the path camera.
            if (m_CameraPath == null)
            {
                return false;
            }

            m_CameraPath.Play("MovePath", 0);
            m_CurrentSceneCamera.enabled = true;
            m_OriginalSceneCamera.enabled = false;
            m_OriginalSceneCamera.transform.SetParent(GameObject.Find("Camera").transform);
            m_OriginalSceneCamera.transform.localPosition = Vector3.zero;
            m_OriginalSceneCamera.transform.localRotation = Quaternion.identity;
            // The original camera must have a BloomOptimized. Its settings are copied to the path
            // camera, which gets the component added if it lacks one, and the original's bloom is
            // switched off.
            BloomOptimized originalBloom = m_OriginalSceneCamera.gameObject.GetComponent<BloomOptimized>();
            originalBloom.enabled = false;
            BloomOptimized currentBloom = m_CurrentSceneCamera.gameObject.GetComponent<BloomOptimized>();
            if (currentBloom == null)
            {
                currentBloom = m_CurrentSceneCamera.gameObject.AddComponent<BloomOptimized>();
            }
            currentBloom.threshold = originalBloom.threshold;
            currentBloom.intensity = originalBloom.intensity;
            currentBloom.blurSize = originalBloom.blurSize;
            currentBloom.fastBloomShader = originalBloom.fastBloomShader;
            currentBloom.m_Tex = originalBloom.m_Tex;
            // Assigned last so that the front camera and mask move onto the path camera.
            SceneCamera = m_CurrentSceneCamera;
            return true;
        }


        /// <summary>
        /// 复位运动
        /// </summary>
        public void ResetCameraPath()
        {
            if (m_CameraPath != null)
            {
                m_CameraPath.Reset();
            }
        }

        /// <summary>
        /// 销毁运动镜头
        /// </summary>
        /// <returns></returns>
        public bool DestroyCameraPath()
        {
            // Returns false when no path is active.
            if (m_CameraPath == null)
            {
                return false;
            }
            
            
            // The path camera is disabled and the references are dropped. The CameraPath object
            // and its camera stay in the scene.
            m_CurrentSceneCamera.enabled = false;
            m_CameraPath = null;
            m_CurrentSceneCamera = null;

            m_OriginalSceneCamera.enabled = true;
            m_OriginalSceneCamera.transform.SetParent(GameObject.Find("Camera").transform);
            //直接设置为入场动画的相机朝向
            m_OriginalSceneCamera.transform.position = SceneCamera.transform.position;
            m_OriginalSceneCamera.transform.rotation = SceneCamera.transform.rotation;

            BloomOptimized originalBloom = m_OriginalSceneCamera.gameObject.GetComponent<BloomOptimized>();
            // Bloom is turned back on, the reverse of StartCameraPath.
            originalBloom.enabled = true;
            SceneCamera = m_OriginalSceneCamera;
            return true;
        }


        /// <summary>
        /// 销毁编辑器内的运动镜头
        /// </summary>
        /// <returns></returns>
        public bool DestroyEditorCameraPath()
		{
            // Unlike DestroyCameraPath, it does not disable the path camera and does not re-parent
            // or reposition the original camera.
            if (m_CameraPath == null)
            {
                return false;
            }

            m_CameraPath = null;
            m_CurrentSceneCamera = null;

            m_OriginalSceneCamera.enabled = true;
            SceneCamera = m_OriginalSceneCamera;
            return true;
        }


        /// <summary>
        /// 移动镜头：可接收Transform做为目标动量。必须先关闭运动镜头
        /// </summary>
        /// <param name="target"></param>
        /// <param name="lookAtTarget"></param>
        public void MoveCameraTo(Transform target, Transform lookAtTarget)
        {
            // Does nothing when no path is active; otherwise the path drops its animator and a
            // CameraMove flies to target while facing lookAtTarget.
            if (m_CameraPath != null)
            {
                m_CameraPath.MoveCameraTo(target, lookAtTarget);
            }
        }

        /// <summary>
        /// 移动镜头：摄像机根据设定的动画移动到对应的暂停点
        /// </summary>
        /// <param name="index"></param>
        public void MoveCameraTo(int index)
        {
            // Does nothing without an active path; the path only accepts indices beyond its
            // current pause index.
            if (m_CameraPath != null)
            {
                m_CameraPath.MoveCameraTo(index);
            }
        }

        public void ShowShaker(float _duration, float _force, float _rate)
        {
            // Acts on the path camera, so an active path is required; a CameraShaker is added on
            // first use and reused after that.
            CameraShaker aShaker = m_CurrentSceneCamera.gameObject.GetComponent<CameraShaker>();
            if(null == aShaker)
            {
                aShaker = m_CurrentSceneCamera.gameObject.AddComponent<CameraShaker>();
            }
            aShaker.onShaker(_duration, _force, _rate);
        }

        /// <summary>
        /// NoToLua keeps this out of the Lua bindings. It scales the path camera's transform and
        /// needs an active path.
        /// </summary>
        [NoToLua]
        public void SetScale(Vector3 _scale)
        {
            m_CurrentSceneCamera.gameObject.transform.localScale = _scale;
        }
        #endregion

        #region 新的摄像机控制方式
        //新的控制方式
        public void MoveCamera(int eCamerPosEnum, Action act = null)
        {
            // The int is cast straight to CameraMoveComponent.CamerPosEnum, so callers pass the
            // enum's numeric value, for example 2 for eLookFoe.
            var camerPositions = GameObject.Find("CameraPositions");
            var comp = camerPositions.GetComponent<CameraMoveComponent>();
            comp.moveTo((CameraMoveComponent.CamerPosEnum)eCamerPosEnum, act);
        }

        #endregion
    }
}
