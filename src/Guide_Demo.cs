/*
 * Asset that stores a serializable list of guide IDs.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class Guide_Demo: ScriptableObject
{
    public List<int> m_GuideIDs;
}
