#pragma warning disable 1591

namespace ExpressionController
{
    /// <summary>
    /// 再生モードの制御.
    /// </summary>
    public enum ePlayMode
    {
        /// <summary>
        /// Only eNone is numbered; the rest count on: eInit 1, ePlay 2, eCannotPlay 3, eEnd 4.
        /// </summary>
        eNone = 0,
        /// <summary>
        /// 初期化
        /// </summary>
        eInit,

        /// <summary>
        /// 再生OK
        /// </summary>
        ePlay,

        /// <summary>
        /// 再生NG
        /// </summary>
        eCannotPlay,

        /// <summary>
        /// Appending here is safe; inserting above shifts later values.
        /// </summary>
        eEnd
    }
}
#pragma warning restore 1591
