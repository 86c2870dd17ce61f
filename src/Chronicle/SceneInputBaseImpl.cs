/*
 * Base input handler whose Update and Reset do nothing; subclasses set InputMode.
 */
namespace Chronicle
{
    public class SceneInputBaseImpl
    {
        public ESceneInputMode InputMode { get; protected set; }

        public virtual void Update() { }

        public virtual void Reset() { }
    }
}
