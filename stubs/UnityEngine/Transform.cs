// Stand-in for the Unity engine's Transform and RectTransform (no engine runs here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public IEnumerator GetEnumerator() { yield break; }
    }

    public class RectTransform : Transform
    {
    }
}
