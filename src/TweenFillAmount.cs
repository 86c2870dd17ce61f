/*
 * Drives an Image's fill amount and writes the same value as a whole percentage into every Text
 * under the object.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class TweenFillAmount : TweenBaseV1
{

    private Image m_image;

    private Text[] m_texts;

    void Awake()
    {
        m_image = gameObject.GetComponent<Image>();
        m_texts = gameObject.GetComponentsInChildren<Text>();
    }

    protected override void onChange(float fv)
    {
        m_image.fillAmount = fv;

        foreach (Text t in m_texts)
        {
            // The percentage rounds up: fv 0.123 gives 12.3, shown as "13%".
            t.text = Mathf.CeilToInt(fv*100) + "%";
        }
    }
}
