/*
 * Holds a gray level, a colour and a depth value as inspector fields.
 */
using UnityEngine;

public class CampaignGrayScale : MonoBehaviour {

    public float m_grayScale = 0;
    public Color m_color;
    public float m_depth = 0;
}
