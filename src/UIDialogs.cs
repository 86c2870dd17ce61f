using UnityEngine;
using UnityEngine.UI;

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
/// <summary>
/// Asks whether to download the hot update without Wi-Fi; its button confirms.
/// </summary>
public class UIDialogIsWifi : UIDialogView
{
    void Awake()
    {
        Button ok = GetComponentInChildren<Button>();
        if (ok != null)
        {
            ok.onClick.AddListener(onConfirm);
        }
    }

    /// <summary>
    /// The download goes on over mobile data.
    /// </summary>
    public void onConfirm()
    {
        SingletonComponent<BaseVersionManager>.GetInstance().m_bCanUseHotUpdate = true;
        onHide();
    }
}
public class UIDialogServerMaintain : UIDialogView { }
public class UIDialogUpdateClient : UIDialogView { }
public class UIDialogUpdateResource : UIDialogView { }
