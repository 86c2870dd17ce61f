/*
 * Builds one dynamic mesh that holds all the numbers shown on a card, with at most one
 * CardSingleNum per ECardValueType. AddSingleNum registers an entry once. SetValue updates an
 * entry and rebuilds the mesh. refreshNums writes every entry's background geometry first and then
 * every entry's number geometry into fresh lists. The mesh is owned here and assigned to whichever
 * MeshFilter is current, whose renderer material is cached as NumMaterial.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keys for CardNums entries; each value can be registered only once per CardNums instance.
/// </summary>
public enum ECardValueType
{
    ECVT_Attack,
    ECVT_Hp,
    ECVT_Quality,
    ECVT_Cost,
    EAttack,
    EHp,
    EArmor,
    ECoin,
    ENeedCoin,
    EMaxHp,
    ETempAttack,
    EWeaponAttack,
    EWeaponDur,
    ERCoin,
    ERCurHP,
    ERWAttack,
    ERWWear,
    ERArmor,
    ERAttack,
}


public class CardNums
{
    /// <summary>
    /// Created once in the constructor and kept for the object's life; SetMeshFilter reattaches the
    /// same mesh rather than building a new one.
    /// </summary>
    private readonly Mesh m_NumMesh;
    private MeshFilter m_NumMeshFilter;
    private readonly Dictionary<ECardValueType, CardSingleNum> m_SingleNums = new Dictionary<ECardValueType, CardSingleNum>();

    public Mesh NumMesh { get { return m_NumMesh; } }
    public Material NumMaterial { get; set; }

    /// <summary>
    /// numFilter must be non-null and have a MeshRenderer; the mesh is marked dynamic because every
    /// value change rebuilds it.
    /// </summary>
    public CardNums(MeshFilter numFilter)
    {
        m_NumMeshFilter = numFilter;
        m_NumMesh = new Mesh();
        m_NumMesh.name = "NumMesh";
        m_NumMesh.MarkDynamic();
        m_NumMeshFilter.mesh = m_NumMesh;
        NumMaterial = m_NumMeshFilter.transform.GetComponent<MeshRenderer>().material;
    }

    public MeshFilter NumMeshFilter
    {
        get
        {
            return m_NumMeshFilter;
        }
    }

    /// <summary>
    /// Null only drops the reference and leaves the old filter's mesh in place; a non-null filter
    /// receives the shared mesh and its material is cached.
    /// </summary>
    public void SetMeshFilter(MeshFilter numFilter)
    {
        if (numFilter == null)
        {
            m_NumMeshFilter = null;
        }
        else
        {
            m_NumMeshFilter = numFilter;
            m_NumMeshFilter.mesh = m_NumMesh;
            NumMaterial = m_NumMeshFilter.transform.GetComponent<MeshRenderer>().material;
        }
    }

    /// <summary>
    /// Forgets all registered numbers and detaches the mesh from the current filter; the mesh keeps
    /// its last geometry until the next refresh.
    /// </summary>
    public void RemoveFromMeshFilter()
    {
        m_SingleNums.Clear();
        if (m_NumMeshFilter != null)
        {
            m_NumMeshFilter.mesh = null;
            m_NumMeshFilter = null;
        }
    }

    /// <summary>
    /// First registration wins: a later call for the same valueType is ignored, value and position
    /// included. The mesh is not rebuilt until RefreshAll or SetValue.
    /// </summary>
    public void AddSingleNum(int value, ECardValueType valueType, int position)
    {
        CardSingleNum cardSingleNum;
        if (!m_SingleNums.TryGetValue(valueType, out cardSingleNum))
        {
            cardSingleNum = new CardSingleNum(value, position)
            {
                ValueType = valueType
            };
            m_SingleNums.Add(valueType, cardSingleNum);
        }
    }

    /// <summary>
    /// Two-value variant with the same first-registration-wins rule.
    /// </summary>
    public void AddSingleNum(int value1, int value2,ECardValueType valueType, int position)
    {
        CardSingleNum cardSingleNum;
        if (!m_SingleNums.TryGetValue(valueType, out cardSingleNum))
        {
            cardSingleNum = new CardSingleNum(value1,value2, position)
            {
                ValueType = valueType
            };
            m_SingleNums.Add(valueType, cardSingleNum);
        }
    }

    public void RefreshAll()
    {
        refreshNums();
    }

    /// <summary>
    /// An unregistered type is ignored, but the mesh is still rebuilt.
    /// </summary>
    public void SetValue(ECardValueType valueType, int value)
    {
        CardSingleNum cardSingleNum;
        if (m_SingleNums.TryGetValue(valueType,out cardSingleNum))
        {
            cardSingleNum.SetValue(value);
        }
        refreshNums();
    }

    public void SetValue(ECardValueType valueType, int value1,int value2)
    {
        CardSingleNum cardSingleNum;
        if (m_SingleNums.TryGetValue(valueType, out cardSingleNum))
        {
            cardSingleNum.SetValue(value1,value2);
        }
        refreshNums();
    }


    // private 
    private void refreshNums()
    {
        var vectors = new List<Vector3>();
        var uvs = new List<Vector2>();
        var triangles = new List<int>();
        var colors = new List<Color>();
        var uv2s = new List<Vector2>();

        // In index order, all backgrounds come before any digits, so each digit's triangles follow
        // every background.
        foreach (var cardSingleNum in m_SingleNums)
        {
            cardSingleNum.Value.FillBgMeshData(vectors, uvs, triangles, colors, uv2s);
        }

        foreach (var cardSingleNum in m_SingleNums)
        {
            cardSingleNum.Value.FillMeshData(vectors, uvs, triangles, colors, uv2s);
        }

        // Vertices are assigned before triangles so the indices are within range when the
        // triangles are set.
        m_NumMesh.Clear(true);
        m_NumMesh.vertices = vectors.ToArray();
        m_NumMesh.uv = uvs.ToArray();
        m_NumMesh.triangles = triangles.ToArray();
        m_NumMesh.colors = colors.ToArray();
        m_NumMesh.uv2 = uv2s.ToArray();
    }

    /// <summary>
    /// The int is passed as a float to the ZScale property of the cached material.
    /// </summary>
    public void SetZScale(int z)
    {
        NumMaterial.SetFloat("ZScale", z);
    }

}
