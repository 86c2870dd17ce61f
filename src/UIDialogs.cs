using UnityEngine;

/// <summary>
/// A dialog of the logo screen: shown and hidden by activating its object.
/// </summary>
public class UIDialogView : MonoBehaviour
{
    public void onShow()
    {
        gameObject.SetActive(true);
    }

    public void onHide()
    {
        gameObject.SetActive(false);
    }
}

public class UIDialogConntetNetFailed : UIDialogView { }
public class UIDialogIsWifi : UIDialogView { }
public class UIDialogServerMaintain : UIDialogView { }
public class UIDialogUpdateClient : UIDialogView { }
public class UIDialogUpdateResource : UIDialogView { }
