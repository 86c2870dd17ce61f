// Stand-in for the Unity engine's GameObject (no engine runs here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; }
        public Transform transform { get; internal set; }
    }
}
