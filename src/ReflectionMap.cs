/*
 * Holds a cubemap and an ambient color that defaults to transparent black.
 */
using UnityEngine;

public class ReflectionMap : MonoBehaviour {
	public Cubemap m_CubMap;
	public Color m_Ambient = new Color32(0, 0, 0, 0);
}
