using UnityEngine;

namespace Chronicle.EnhancedScroller
{
    /// <summary>
    /// ScrollerScrolledDelegate is called whenever the scroller
    /// is moved by the user via touch or mouse scrolling, or
    /// is moved via some internal means (such as the scrollbar).
    /// During tweening while jumping to a cell scripted by
    /// the user, or a snapping tween, this event will not be
    /// called to avoid redundant processing.  Please use the
    /// ScrollerTweeningChangedDelegate or the
    /// ScrollerSnappedDelegate in this case.
    /// </summary>
    /// <param name="val">A Vector2 of the current normalized scroll position.  Simply use the Y parameter of the Vector2 if you are scrolling vertically.</param>
    public delegate void ScrollerScrolledDelegate(FkEnhancedScroller scroller, Vector2 val, float scrollPosition);

    /// <summary>
    /// ScrollerScrollingChangedDelegate is called whenever the
    /// scroll begins or ends.
    /// </summary>
    /// <param name="scrolling">Whether the scroller is scrolling</param>
    public delegate void ScrollerScrollingChangedDelegate(FkEnhancedScroller scroller, bool scrolling);

    /// <summary>
    /// ScrollerTweeningChangedDelegate is called whenever a tween
    /// begins or ends on the scroller.
    /// </summary>
    /// <param name="tweening">Whether the scroller is tweening</param>
    public delegate void ScrollerTweeningChangedDelegate(FkEnhancedScroller scroller, bool tweening);

    /// <summary>
    /// ScrollerSnappedDelegate is called whenever a cell in the scroller
    /// has snapped into place.
    /// </summary>
    /// <param name="cellIndex">The index of the scroller's cell (1 to numberOfCells)</param>
    /// <param name="dataIndex">The index of the data cell (0 to numberOfCells - 1)</param>
    public delegate void ScrollerSnappedDelegate(FkEnhancedScroller scroller, int cellIndex, int dataIndex, FkEnhancedScrollerCellView cellView);

    /// <summary>
    /// Data source the scroller asks for its cell count, cell sizes and cell views. Count and sizes
    /// should describe the same data set.
    /// </summary>
    public interface IFkEnhancedScrollerDelegate
    {
        /// <summary>
        /// Valid data indexes run from 0 to this count minus 1.
        /// </summary>
        int GetNumberOfCells(FkEnhancedScroller scroller);
        /// <summary>
        /// Asked per data index, not per cell index; the two are numbered differently (see
        /// ScrollerSnappedDelegate).
        /// </summary>
        float GetCellViewSize(FkEnhancedScroller scroller, int dataIndex);
        /// <summary>
        /// The view may be a reused one, so set every shown field from dataIndex and don't rely on
        /// what it held before.
        /// </summary>
        FkEnhancedScrollerCellView GetCellView(FkEnhancedScroller scroller, int dataIndex, int cellIndex);
    }
}
