using UnityEngine;

public static class ShiftLayer
{
    /// <summary>
    /// Puts the object and everything under it on the layer.
    /// </summary>
    public static void SetLayer(GameObject _go, int _layer)
    {
        _go.layer = _layer;
        for (int i = 0; i < _go.transform.childCount; i++)
        {
            SetLayer(_go.transform.GetChild(i).gameObject, _layer);
        }
    }
}
