/*
 * MonoBehaviour singleton that owns one input implementation per scene input mode and, each frame,
 * runs the Update of the active one while Enable is true. SwitchInputMode resets the outgoing
 * implementation before swapping it out. The class also offers helpers that read touch 0 for
 * position and movement.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Chronicle
{
    public class SceneInputMgr : MonoBehaviour
    {
        private static SceneInputMgr s_Instance;

        private Dictionary<ESceneInputMode, SceneInputBaseImpl> m_DicInputImpls;

        private SceneInputBaseImpl m_CurrentInputImpl;
        public SceneInputBaseImpl CurrentInputImpl
        {
            get { return m_CurrentInputImpl; }
        }

        public static SceneInputMgr Instance
        {
            get { return s_Instance; }
        }

        public bool Enable { get; set; }

        [LuaInterface.NoToLua]
        public void Awake()
        {
            // Instance is null until Awake runs, and the last component to wake replaces it.
            s_Instance = this;

            Enable = true;
            m_CurrentInputImpl = null;

            // Each implementation is created once and reused, so its fields carry over between
            // switches except what its Reset clears.
            m_DicInputImpls = new Dictionary<ESceneInputMode, SceneInputBaseImpl>()
            {
                { ESceneInputMode.EShowCard, new SceneInputShowCardImpl() },
                { ESceneInputMode.EBanPick, new SceneInputBanPickImpl() },
                { ESceneInputMode.ECollection, new CollectionInputImpl() },
                { ESceneInputMode.EBrowserCard, new SceneInputBrowserCardImpl()},
            };
        }

        [LuaInterface.NoToLua]
        public void Update()
        {
            if (m_CurrentInputImpl != null && Enable)
            {
                m_CurrentInputImpl.Update();
            }
        }

        public static SceneInputMgr GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// Switching to the current mode returns true with no Reset. ENone clears the active
        /// implementation. A mode missing from the dictionary makes TryGetValue set it to null and
        /// return false, after the old implementation was already reset.
        /// </summary>
        public bool SwitchInputMode(ESceneInputMode mode)
        {
            if (m_CurrentInputImpl != null)
            {
                if (m_CurrentInputImpl.InputMode == mode)
                {
                    return true;
                }

                m_CurrentInputImpl.Reset();
            }

            bool ret = true;

            if (mode == ESceneInputMode.ENone)
            {
                m_CurrentInputImpl = null;
            }
            else
            {
                ret = m_DicInputImpls.TryGetValue(mode, out m_CurrentInputImpl);
            }

            return ret;
        }

        public Vector3 GetPointer()
        {
            if (Input.touchCount > 0)            
            {
                // Returns z = 0, or Vector3.zero when no finger is down.
                Vector2 pos = Input.GetTouch(0).position;
                return new Vector3(pos.x, pos.y, 0);
            }

            return Vector3.zero;
        }

        public Vector2 GetPointerDeltaPosition()
        {
			if (Input.touchCount > 0)
			{
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// Reads the Mouse X/Y axes scaled by a third rather than the touch delta, and
					// only during the Moved phase. The Vector3 becomes a Vector2, dropping z.
					return new Vector3(Input.GetAxis("Mouse X") / 3, Input.GetAxis("Mouse Y") / 3, 0);
				}
			}

            return Vector3.zero;
        }
    }
}
