/*
 * Declares private references to a self object, a hero and a list of NPC objects, with no methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player{
    private GameObject m_self;
    private GameObject m_Hero;
    private List<GameObject> m_ListNPC;
}
