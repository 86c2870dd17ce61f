/*
 * Calls a Lua function once, when the first frame of a touch raycasts from the scene camera onto
 * "Front3dLayer" and hits an object with this object's name. The function, its table and its
 * argument are disposed and set to null after the call, so later taps do nothing until Func is
 * assigned again. The input state only moves from None to Stay when a touch starts and back to
 * None on release.
 */
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
	public class ClickFrontMask : MonoBehaviour
	{
		private LuaInterface.LuaTable m_table;
		private LuaInterface.LuaTable m_arg;
		private LuaInterface.LuaFunction m_func;

		private Vector3 m_MouseDownPosition;//点击的起始位置
		private Vector3 m_MousePosition;//手指滑动过程中的位置
		private ESceneInputState m_InputState;

		public LuaInterface.LuaTable Table
		{
			get
			{
				return this.m_table;
			}

			set
			{
				this.m_table = value;
			}
		}

		public LuaInterface.LuaTable Arg
		{
			get
			{
				return this.m_arg;
			}

			set
			{
				this.m_arg = value;
			}
		}

		public LuaInterface.LuaFunction Func
		{
			get
			{
				return this.m_func;
			}

			set
			{
				this.m_func = value;
			}
		}

		// Update is called once per frame
		void Update()
		{
			// Only touches are read; mouse input is ignored.
			bool isTouch = Input.touchCount > 0;
			if (isTouch)
			{
				m_MousePosition = Input.GetTouch(0).position;
				switch (m_InputState)
				{
					case ESceneInputState.EPointerNone:
						m_InputState = ESceneInputState.EPointerStay;
						m_MouseDownPosition = m_MousePosition;

						Ray uiCameraHit = CameraMgr.Instance.SceneCamera.ScreenPointToRay(m_MouseDownPosition);
						RaycastHit hitInfo;
						if (Physics.Raycast(uiCameraHit, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Front3dLayer")))
						{
							// The match is by name, so any object on that layer with the same name
							// also triggers the call.
							if (hitInfo.transform.name == this.transform.name)
							{
								if (Func != null)
								{
									Func.BeginPCall();
									if (Table != null)
									{
										// Table is pushed before Arg, so the Lua function receives
										// them in that order; either one may be absent.
										Func.Push(Table);
										Table.Dispose();
										Table = null;
									}
									if (Arg != null)
									{
										Func.Push(Arg);
										Arg.Dispose();
										Arg = null;
									}
									Func.PCall();
									Func.EndPCall();

									Func.Dispose();
									Func = null;
								}
							}

						}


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
				// Resetting on release makes the next touch count as a new press.
				if (m_InputState != ESceneInputState.EPointerNone)
					m_InputState = ESceneInputState.EPointerNone;
			}
		}
	}
}
