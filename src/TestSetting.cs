/*
 * Slide-out debug panel for tuning Chronicle.CardHandleConfig values at runtime. Awake parks the
 * panel off screen and fills each input field with the current config value. OnClickBtn tweens the
 * panel in or out, and OnChangeValue writes a field's parsed text back to the matching config
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSetting : MonoBehaviour
{
    public Button m_btn;
    public InputField m_cardScaleInCheckPoint;
    public InputField m_pointAdsorbCardTime;
    public InputField m_tempPointAdsorbCardTime;
    public InputField m_cardDropToHandTime;
    public InputField m_cardSortInHandTime;
    public InputField m_followPointerAngleSpeed;
    public InputField m_followPointerMaxAngle;
    public InputField m_followPointerDisToAngleRadio;
    public InputField m_followPointerMoveSpeed;

    /// <summary>
    /// Awake sets this to true, so the serialized false never takes effect.
    /// </summary>
    public bool m_isHide = false;

    private TweenLocal m_tw;

    private void Awake()
    {
        // Starts hidden at x -602, the same position OnClickBtn tweens back to when hiding.
        m_isHide = true;
        transform.localPosition = new Vector3(-602, 0, 0);
        // OnClickBtn uses this tween, so the panel's object must carry a TweenLocal.
        m_tw = gameObject.GetComponent<TweenLocal>();

        // Each field shows the live config value as ToString formats it, so edits start from the
        // current setting.
        m_cardScaleInCheckPoint.text = Chronicle.CardHandleConfig.CardScaleInCheckPoint.ToString();
        m_pointAdsorbCardTime.text = Chronicle.CardHandleConfig.PointAdsorbCardTime.ToString();
        m_tempPointAdsorbCardTime.text = Chronicle.CardHandleConfig.TempPointAdsorbCardTime.ToString();
        m_cardDropToHandTime.text = Chronicle.CardHandleConfig.CardDropToHandTime.ToString();
        m_cardSortInHandTime.text = Chronicle.CardHandleConfig.CardSortInHandTime.ToString();
        m_followPointerAngleSpeed.text = Chronicle.CardHandleConfig.FollowPointerAngleSpeed.ToString();
        m_followPointerMaxAngle.text = Chronicle.CardHandleConfig.FollowPointerMaxAngle.ToString();
        m_followPointerDisToAngleRadio.text = Chronicle.CardHandleConfig.FollowPointerDisToAngleRadio.ToString();
        m_followPointerMoveSpeed.text = Chronicle.CardHandleConfig.FollowPointerMoveSpeed.ToString();
    }

    public void OnClickBtn()
    {
        // The flag flips first, then the tween runs from the current position, so a click during a
        // tween reverses it from where the panel stands.
        if (!m_isHide)
        {
            m_isHide = true;
            m_tw.InterV3(transform.localPosition, new Vector3(-602, 0, 0), 600f);
        }
        else
        {
            m_isHide = false;
            m_tw.InterV3(transform.localPosition, new Vector3(0, 0, 0), 600f);
        }
    }

    public void OnChangeValue(GameObject _go)
    {
        // _go must carry an InputField. It is matched by reference against the nine serialized
        // fields, and a field that matches none changes nothing.
        InputField tmpiif = _go.GetComponent<InputField>();
        if (tmpiif.Equals(m_cardScaleInCheckPoint))
        {
            // Convert.ToSingle parses with the current culture and throws FormatException on empty
            // or non-numeric text, leaving the config value unchanged. For example, the text 1.5
            // sets 1.5f.
            Chronicle.CardHandleConfig.CardScaleInCheckPoint = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_pointAdsorbCardTime))
        {
            Chronicle.CardHandleConfig.PointAdsorbCardTime = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_tempPointAdsorbCardTime))
        {
            Chronicle.CardHandleConfig.TempPointAdsorbCardTime = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_cardDropToHandTime))
        {
            Chronicle.CardHandleConfig.CardDropToHandTime = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_cardSortInHandTime))
        {
            Chronicle.CardHandleConfig.CardSortInHandTime = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_followPointerAngleSpeed))
        {
            Chronicle.CardHandleConfig.FollowPointerAngleSpeed = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_followPointerMaxAngle))
        {
            Chronicle.CardHandleConfig.FollowPointerMaxAngle = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_followPointerDisToAngleRadio))
        {
            Chronicle.CardHandleConfig.FollowPointerDisToAngleRadio = System.Convert.ToSingle(tmpiif.text);
        }
        else if (tmpiif.Equals(m_followPointerMoveSpeed))
        {
            Chronicle.CardHandleConfig.FollowPointerMoveSpeed = System.Convert.ToSingle(tmpiif.text);
        }
    }

}
