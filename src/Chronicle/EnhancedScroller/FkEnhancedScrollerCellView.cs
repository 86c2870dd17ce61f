using UnityEngine;

namespace Chronicle.EnhancedScroller
{
    /// <summary>
    /// The scroller and its cell view are named by the delegates only; nothing in the game drives them.
    /// </summary>
    public class FkEnhancedScroller : MonoBehaviour
    {
    }

    public class FkEnhancedScrollerCellView : MonoBehaviour
    {
    }
}
