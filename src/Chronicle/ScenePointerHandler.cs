/*
 * Base component for scene objects that react to the pointer events sent by the scene input
 * implementations. Every method is an empty virtual for subclasses to override. CanBeDragged
 * returns false, so a plain handler never starts a drag.
 */
using UnityEngine;

namespace Chronicle
{
    public class ScenePointerHandler : MonoBehaviour
    {
        [LuaInterface.NoToLua]
        public virtual void OnPointerDown(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerMove(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerUp(Vector3 position)
        {
        }

        /// <summary>
        /// Receives the raycast hit that found this object, passed by reference.
        /// </summary>
        [LuaInterface.NoToLua]
        public virtual void OnPointerIn(ref RaycastHit hitInfo)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerStay(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerOut(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerDragStart(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerDrag(Vector3 position)
        {
        }

        [LuaInterface.NoToLua]
        public virtual void OnPointerDragEnd(Vector3 position)
        {
        }

        /// <summary>
        /// Callers pass a world hit point with isWorldPos true while over the object, and a screen
        /// position with false after the pointer has left every card.
        /// </summary>
        [LuaInterface.NoToLua]
        public virtual bool CanBeDragged(Vector3 position, bool isWorldPos)
        {
            return false;
        }
    }
}
