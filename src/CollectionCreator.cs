/*
 * Builds a card object named Card_ plus the id as a child of the current scene camera, placed 50
 * units ahead on its local z axis with identity rotation and unit scale, and gives it a BaseMesh
 * holding both ids and a collider.
 */
using System;
using LuaInterface;
using UnityEngine;
using Chronicle;

/// <summary>
/// 创建某一类对象
/// </summary>
public class CollectionCreator : Singleton<CollectionCreator>
{
    public GameObject CreateCard(int id,UInt32 tid, bool isFront)
    {
        GameObject o = new GameObject("Card_" + id);
        o.transform.parent = CameraMgr.Instance.SceneCamera.transform;
        o.transform.localPosition = new Vector3(0, 0, 50);
        o.transform.localRotation = Quaternion.identity;
        o.transform.localScale = Vector3.one;
            
        BaseMesh bm = o.AddComponent<BaseMesh>();
        bm.Gid = id;
        bm.Tid = tid;
        bm.AddCollider();
        return o;
    }
}
