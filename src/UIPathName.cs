/*
 * Holds the canvas path under the UI root as a constant.
 */
using UnityEngine;

public class UIPathName
{

    public const string uiCanvas = "UIRoot/Canvas";
}
