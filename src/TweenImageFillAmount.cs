/*
 * Drives the fill amount of the Image on this object, cached once in Awake, with no text output.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenImageFillAmount : TweenBaseV1
{

    private Image m_image;    

    void Awake()
    {
        m_image = gameObject.GetComponent<Image>();      
    }

    protected override void onChange(float fv)
    {
        m_image.fillAmount = fv;        
    }
}
