/// <summary>
/// The guide parts GuideExpressionMgr.LoadComponent builds; the name keys the load's callbacks.
/// </summary>
public enum GuideComponentType
{
    Bubble,
    Bubble_Anchor,
    Effect,
    Arrow,
    Button,
}
