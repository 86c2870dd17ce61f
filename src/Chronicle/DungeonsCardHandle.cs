/*
 * Calls a Lua function when a new touch lands on this object. Update calls OnPointerDown once per
 * touch, when the input goes from no touch to touch, and skips frames while the UI is blurred
 * unless IsIgnoreBlur is set. OnPointerDown raycasts from the scene camera and matches hits by
 * name, passing Table and Arg to the Lua function when they are set. onClear releases the Lua
 * references.
 */
using UnityEngine;
using UnityEngine.Events;
using LuaInterface;

namespace Chronicle
{
    public class DungeonsCardHandle : MonoBehaviour
    {
        private LuaInterface.LuaTable m_table;
        private LuaInterface.LuaTable m_arg;
        private LuaInterface.LuaFunction m_func;
        private bool m_isIgnoreBlur = false;

        private Vector3 m_MouseDownPosition; //鼠标按下的位置
        private Vector3 m_MousePosition; //每帧鼠标的位置
        private ESceneInputState m_InputState;
        private int m_forntLayer;
        private int m_cardLayer;

        public LuaInterface.LuaTable Table
        {
            get { return m_table; }
            set { m_table = value; }
        }
        public LuaInterface.LuaFunction Func
        {
            get { return m_func; }
            set { m_func = value; }
        }
        public LuaInterface.LuaTable Arg
        {
            get { return m_arg; }
            set { m_arg = value; }
        }
        public bool IsIgnoreBlur
        {
            get { return m_isIgnoreBlur; }
            set { m_isIgnoreBlur = value; }
        }


        void Awake()
        {
            // Bit masks for Physics.Raycast; only the Card mask is used in the main hit test.
            m_cardLayer = 1 << LayerMask.NameToLayer("Card");
            m_forntLayer = 1 << LayerMask.NameToLayer("Front3dLayer");
        }

        void Update()
        {
            bool pointerDown = Input.touchCount > 0;

            //如果UI被模糊了
            if (UIRoot.IsBlured() && !IsIgnoreBlur)
            {
                // While the UI is blurred, a release still resets the state, so the next unblurred
                // touch counts as a new press.
                if (!pointerDown)
                    m_InputState = ESceneInputState.EPointerNone;
                return;
            }

            if (pointerDown)
            {
                m_MousePosition = Input.GetTouch(0).position;
                // Only EPointerNone acts, so holding or moving the finger never triggers a second
                // call.
                switch (m_InputState)
                {
                    case ESceneInputState.EPointerNone:
                        m_InputState = ESceneInputState.EPointerStay;
                        m_MouseDownPosition = m_MousePosition;
                        OnPointerDown(m_MousePosition);
                        break;
                    case ESceneInputState.EPointerDown:
                        break;
                    case ESceneInputState.EPointerStay:
                        break;
                    case ESceneInputState.EPointerMove:
                        break;
                }
            }
            else
            {
                if (m_InputState != ESceneInputState.EPointerNone)
                {
                    m_InputState = ESceneInputState.EPointerNone;
                }
            }
        }

        [NoToLua]
        public void OnPointerDown(Vector3 position)
        {
            RaycastHit hit;
            Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            // Only the closest hit on the Card layer is tested, and the call fires when that
            // object has this object's name, so any object with the same name also triggers it.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_cardLayer))
            {
                if (hit.transform.name == transform.name)
                {
                    if (Func != null)
                    {
                        Func.BeginPCall();
                        // The pushes are conditional, so when Table is null, Arg becomes the first
                        // Lua argument.
                        if (Table != null)
                            Func.Push(Table);
                        if (Arg != null)
                            Func.Push(Arg);
                        Func.PCall();
                        Func.EndPCall();
                    }
                }
            }
            else if (IsIgnoreBlur)
            {
                // With blur ignored and no card hit, every layer is tested, and the first hit with
                // a matching name triggers exactly one call.
                RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);
                foreach (var item in hits)
                {
                    if (item.transform.name == transform.name)
                    {
                        if (Func != null)
                        {
                            Func.BeginPCall(); if (Table != null)
                                Func.Push(Table);
                            if (Arg != null)
                                Func.Push(Arg);
                            Func.PCall();
                            Func.EndPCall();
                        }
                        break;
                    }
                }
            }
        }

        public void onClear()
        {
            // Nulling the references makes later presses skip the Lua call.
            if (Func != null)
            {
                Func.Dispose();
                Func = null;
            }
            if (Table != null)
            {
                Table.Dispose();
                Table = null;
            }
        }
    }
}
