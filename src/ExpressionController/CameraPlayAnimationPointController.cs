/*
 * Plays a camera animation from a loaded prefab and hands the view back afterwards. Execute finds
 * an anchor, either the target Character's root or a scene object whose path comes from a UITable
 * row, then loads the prefab; the load callback places the prefab's parent, finds its Camera and
 * starts _fadeIn. The steps then chain through callbacks: _fadeIn tweens the scene camera onto the
 * prefab camera, _playAnim swaps to the prefab's Camera and Animator, and the animation's finish
 * calls _fadeOut, which restores the scene camera, tweens it back to the saved pose and ends in
 * Stop, which destroys the prefab.
 */
using UnityEngine;

namespace ExpressionController
{
    //镜头动画Point控制器
    public class CameraPlayAnimationPointController : BasePointController
    {
        //镜头动画Point 数据
        private CameraPlayAnimationPoint m_point = null;
        //动画物体
        private GameObject m_goAnim = null;
        /// <summary>
        /// Camera inside the loaded prefab; set in the load callback and used by the fade and play
        /// steps.
        /// </summary>
        private Camera m_camera = null;
        /// <summary>
        /// Scene camera pose and field of view saved by _fadeIn and restored by _fadeOut.
        /// </summary>
        private Quaternion m_oldRotation;
        private Vector3 m_oldPosition;
        private float m_oldFieldOfView;
        public CameraPlayAnimationPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraPlayAnimationPoint)m_data;
        }

        public override bool IsValid()
        {
            // Only PrefabType 0 depends on a combatant, so only that type checks for the target
            // object and Character; other types go straight to the base check.
            if (m_point.PrefabType == 0)
            {
                uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
                GameObject cardObj = m_expController.GetObjById(uID);
                if (null == cardObj)
                {
                    return false;
                }
                Character character = cardObj.GetComponent<Character>();
                if (null == character)
                {
                    return false;
                }
            }

            return base.IsValid();
        }

        protected override void Execute()
        {
            GameObject anchorGo = null;
            UITable tb = null;
            if (m_point.PrefabType == 0)
            {
                uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
                GameObject cardObj = m_expController.GetObjById(uID);
                if (null == cardObj)
                {
                    Stop();
                    return;
                }
                Character character = cardObj.GetComponent<Character>();
                if (null != character)
                {
                    anchorGo = character.GetGoByType(eCharacterAnchor.eRoot);
                }
            }
            else
            {
                // For other prefab types, AnchorName, when present, is parsed as a UITable id
                // whose m_sPlayerUIPath names the anchor object in the scene, and any failing step
                // ends the point. An empty AnchorName leaves anchorGo null, and the prefab is
                // placed from PosX, PosY and PosZ instead.
                if (!string.IsNullOrEmpty(m_point.AnchorName))
                {
                    tb = UITable.Get(System.Convert.ToUInt32(m_point.AnchorName));
                    if (tb == null)
                    {
                        Stop();
                        return;
                    }
                    if (string.IsNullOrEmpty(tb.m_sPlayerUIPath))
                    {
                        Stop();
                        return;
                    }
                    else
                    {
                        anchorGo = GameObject.Find(tb.m_sPlayerUIPath);
                        if (null == anchorGo)
                        {
                            Stop();
                            return;
                        }
                    }
                }
            }
            // The callback uses anchorGo and tb from this call; the prefab is placed through its
            // parent transform and scaled by X, Y and Z in every branch.
            m_goAnim = EffectManager.GetInstance().Load(null, m_point.PrefabPath, m_point.PrefabPath, delegate(GameObject obj)
            {

                if (m_point.PrefabType == 0)
                {
                    obj.transform.parent.position = anchorGo.transform.position;
                    obj.transform.parent.localScale = new Vector3(m_point.X, m_point.Y, m_point.Z);
                    obj.transform.parent.rotation = anchorGo.transform.rotation;
                }
                else
                {
                    if (tb == null || string.IsNullOrEmpty(tb.m_sPlayerUIPath) || string.IsNullOrEmpty(m_point.AnchorName))
                    {
                        obj.transform.parent.position = new Vector3(m_point.PosX, m_point.PosY, m_point.PosZ);
                        obj.transform.parent.localScale = new Vector3(m_point.X, m_point.Y, m_point.Z);
                        obj.transform.parent.rotation = Quaternion.identity;
                    }
                    else
                    {
                        obj.transform.parent.position = anchorGo.transform.position;
                        obj.transform.parent.localScale = new Vector3(m_point.X, m_point.Y, m_point.Z);
                        obj.transform.parent.rotation = anchorGo.transform.rotation;
                    }
                }
                m_camera = obj.GetComponentInChildren<Camera>();
                _fadeIn();
            });
            m_goAnim.name = m_point.PrefabPath;
        }

        public override void Stop()
        {
            // Destroying the prefab ends the animation; clearing the field makes a second Stop
            // skip this step.
            if (null != m_goAnim)
            {
                GameObject.DestroyObject(m_goAnim);
                m_goAnim = null;
            }
            base.Stop();
        }

        private void _fadeIn()
        {
            Vector3 endPos = m_camera.transform.position;
            m_oldRotation = Chronicle.CameraMgr.Instance.SceneCamera.transform.rotation;
            m_oldPosition = Chronicle.CameraMgr.Instance.SceneCamera.transform.position;
            m_oldFieldOfView = Chronicle.CameraMgr.Instance.SceneCamera.fieldOfView;
            // The target is converted into the local space of the scene camera's parent before the
            // distance is measured.
            endPos =  Chronicle.CameraMgr.Instance.SceneCamera.transform.parent.InverseTransformPoint(endPos);
            var trao = Chronicle.CameraMgr.Instance.SceneCamera.gameObject.GetComponent<TweenRatateAndMoveLocal>();
            if (null == trao)
            {
                trao = Chronicle.CameraMgr.Instance.SceneCamera.gameObject.AddComponent<TweenRatateAndMoveLocal>();
            }
            float dis = Vector3.Distance(Chronicle.CameraMgr.Instance.SceneCamera.transform.position, endPos);

            // The third argument is distance divided by FadeIn in seconds; for example 10 units
            // with FadeIn 500 gives 10 / 0.5 = 20. _playAnim is passed as the next step of the
            // chain.
            trao.Init(m_camera.transform, Mathf.Abs(dis) / (m_point.FadeIn / 1000f), _playAnim, Chronicle.CameraMgr.Instance.SceneCamera, m_camera.fieldOfView);
        }

        private void _fadeOut()
        {
            // Reverses _playAnim: the prefab's Animator and Camera are disabled, the prefab is
            // hidden, and the scene camera and the Animator above it are turned back on.
            Animator anim = m_goAnim.GetComponentInChildren<Animator>();
            anim.enabled = false;
            anim.gameObject.GetComponentInChildren<Camera>().enabled = false;
            // In editor mode the render target texture moves back from the prefab camera to the
            // scene camera.
            if (ExpressionManager.GetInstance().m_isEditor)
            {
                Chronicle.CameraMgr.Instance.SceneCamera.targetTexture = m_camera.targetTexture;
                m_camera.targetTexture = null;
            }
            m_goAnim.SetActive(false);
            Chronicle.CameraMgr.Instance.SceneCamera.enabled = true;
            Animator sceneAnim = Chronicle.CameraMgr.Instance.SceneCamera.GetComponentInParent<Animator>();
            if (sceneAnim != null)
            {
                sceneAnim.enabled = true;
            }

            TweenRatateAndMoveLocal trao = Chronicle.CameraMgr.Instance.SceneCamera.gameObject.GetComponent<TweenRatateAndMoveLocal>();
            if (null == trao)
            {
                trao = Chronicle.CameraMgr.Instance.SceneCamera.gameObject.AddComponent<TweenRatateAndMoveLocal>();
            }
            // The rate is again distance over FadeOut in seconds, here measured from the camera's
            // local position to the local origin; Stop is passed as the final step.
            float dis = Vector3.Distance(Chronicle.CameraMgr.Instance.SceneCamera.transform.localPosition, Vector3.zero);
            trao.Init(m_oldPosition, m_oldRotation, Mathf.Abs(dis) / (m_point.FadeOut / 1000f), Stop, Chronicle.CameraMgr.Instance.SceneCamera,m_oldFieldOfView);
        }

        private void _playAnim()
        {
            // In editor mode the prefab camera takes over the scene camera's render target
            // texture.
            if (ExpressionManager.GetInstance().m_isEditor)
            {
                m_camera.targetTexture = Chronicle.CameraMgr.Instance.SceneCamera.targetTexture;
            }
            // The scene camera and the Animator above it are switched off while the prefab's
            // Animator and Camera are switched on.
            Animator sceneAnim = Chronicle.CameraMgr.Instance.SceneCamera.GetComponentInParent<Animator>();
            if (sceneAnim != null)
            {
                sceneAnim.enabled = false;
            }
            Chronicle.CameraMgr.Instance.SceneCamera.enabled = false;
            Animator anim = m_goAnim.GetComponentInChildren<Animator>();
            anim.enabled = true;
            anim.gameObject.GetComponentInChildren<Camera>().enabled = true;
            // The AnimationFunction on the prefab's Animator object receives _fadeOut as its
            // finished callback, which continues the chain.
            AnimationFunction func = anim.GetComponent<AnimationFunction>();
            func.m_finishedFunc = _fadeOut;
        }
    }
}
