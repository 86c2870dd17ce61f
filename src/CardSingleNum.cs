/*
 * Builds the mesh data for one number badge on a card: a background quad chosen by value type,
 * plus one quad per glyph, all appended to lists supplied by the caller. A value is split into
 * glyph indices (digits 0 to 9, 10 for minus, 11 for slash), centred horizontally using NumWidths,
 * and placed at one of four fixed anchor positions. A fraction is drawn as numerator, slash and
 * denominator at a smaller scale, with the numerator shifted up and right and the denominator down
 * and left. Glyph vertices carry a one-hot color naming their position and a zero uv2, while
 * background vertices carry a zero color and a uv2 of one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class CardSingleNum
{
    private enum ENumType
    {
        ENormal,
        EFraction
    }

    public const int MinusSignNumber = 10;
    public const int SlashNumber = 11;
    public const float NumHeight = 1f;
    public const float NumSpacing = -0.01f;
    public const float NormalNumScale = 0.50f;
    public const float FractionOffsetX = 0.35f;
    public const float FractionOffsetY = 0.20f;
    public const float FractionNumScale = 0.45f;
    /// <summary>
    /// Glyph widths in unscaled units, indexed by glyph: 0 to 9 for digits, 10 for minus, 11 for
    /// slash. The same width sets both the quad's width and its UV width.
    /// </summary>
    public static float[] NumWidths = new float[]
    {
        0.627451f, 0.4117647f, 0.60784316f, 0.5980392f, 0.61764705f,
        0.60784316f, 0.6372549f, 0.54901963f, 0.5882353f, 0.6372549f,
        0.627451f,
        1f
    };
    /// <summary>
    /// UV corners of each value type's background, in the same order as FillBgMeshData's vertices:
    /// top-left, bottom-left, bottom-right, top-right. A type with no entry makes FillBgMeshData
    /// throw.
    /// </summary>
    public static Dictionary<ECardValueType, Vector2[]> NumBgUvs = new Dictionary<ECardValueType, Vector2[]>
    {
        {ECardValueType.EHp, new Vector2[]{new Vector2(0.19921875f, 0.19921875f), new Vector2(0.19921875f, 0.0f), new Vector2(0.3984375f, 0.0f), new Vector2(0.3984375f, 0.19921875f)}},
        {ECardValueType.EAttack, new Vector2[]{new Vector2(0.7910156f, 0.19921875f), new Vector2(0.7910156f, 0f), new Vector2(0.9902344f, 0f), new Vector2(0.9902344f, 0.19921875f)}},
        {ECardValueType.ENeedCoin, new Vector2[]{new Vector2(0f, 0.19921875f), new Vector2(0f, 0f), new Vector2(0.19921875f, 0f), new Vector2(0.19921875f, 0.19921875f)}},
        {ECardValueType.ERCoin, new Vector2[]{new Vector2(0f, 0.19921875f), new Vector2(0f, 0f), new Vector2(0.19921875f, 0f), new Vector2(0.19921875f, 0.19921875f)}},
        {ECardValueType.ERCurHP, new Vector2[]{new Vector2(0.19921875f, 0.19921875f), new Vector2(0.19921875f, 0f), new Vector2(0.3984375f, 0f), new Vector2(0.3984375f, 0.19921875f)}},
        {ECardValueType.ERWWear, new Vector2[]{new Vector2(0.3984375f, 0.19921875f), new Vector2(0.3984375f, 0f), new Vector2(0.59765625f, 0f), new Vector2(0.59765625f, 0.19921875f)}},
        {ECardValueType.ERArmor, new Vector2[]{new Vector2(0.59765625f, 0.19921875f), new Vector2(0.59765625f, 0f), new Vector2(0.796875f, 0f), new Vector2(0.796875f, 0.19921875f)}},
        {ECardValueType.ERAttack, new Vector2[]{new Vector2(0.7910156f, 0.19921875f), new Vector2(0.7910156f, 0f), new Vector2(0.9902344f, 0f), new Vector2(0.9902344f, 0.19921875f)}},
    };

    /// <summary>
    /// Anchor of each position in card space, indexed by m_Position, so positions run from 0 to 3.
    /// </summary>
    public static Vector2[] NumOffsets = new Vector2[]
    {
        new Vector2(-1.407f, 4.208f),
        new Vector2(-1.407f, 3.217f),
        new Vector2(-1.407f, 0.400f),
        new Vector2(1.31f, 0.400f),
    };

    private int m_Value1;
    private int m_Value2;
    private ECardValueType m_ValueType;
    private readonly int m_Position;

    private ENumType m_NumType;

    public CardSingleNum(int value, int position)
    {
        m_NumType = ENumType.ENormal;
        // The single-value form stores the value in both fields; only m_Value1 is read for
        // ENormal.
        m_Value1 = m_Value2 = value;
        m_Position = position;
    }

    public CardSingleNum(int value1, int value2, int position)
    {
        m_NumType = ENumType.EFraction;
        m_Value1 = value1;
        m_Value2 = value2;
        m_Position = position;
    }

    public ECardValueType ValueType
    {
        set { m_ValueType = value; }
    }

    public void FillMeshData(List<Vector3> vertices, List<Vector2> uvs, List<int> triangles, List<Color> colors, List<Vector2> uv2s)
    {
        List<int> nums = getSingleNums();
        // Total advance = sum of glyph widths + (count - 1) * NumSpacing, and starting at minus
        // half of it centres the string. For 25: 0.6078 + 0.6078 - 0.01 = 1.2057, so startX =
        // -0.6028, before generateNumData applies the scale.
        float startX = (nums.Count - 1) * NumSpacing;
        foreach (var num in nums)
        {
            startX += NumWidths[num];
        }
        startX = -startX * 0.5f;
        if (m_NumType == ENumType.EFraction)
        {
            float offsetX = FractionOffsetX;
            float offsetY = FractionOffsetY;
            foreach (var num in nums)
            {
                // The slash sits on the baseline. Digits before it get +0.35, +0.20, and flipping
                // the signs here puts the denominator at -0.35, -0.20.
                if (num == SlashNumber)
                {
                    generateNumData(startX, 0f, FractionNumScale, num, vertices, uvs, triangles, colors, uv2s);
                    offsetX *= -1;
                    offsetY *= -1;
                }
                else
                {
                    generateNumData(startX + offsetX, offsetY, FractionNumScale, num, vertices, uvs, triangles, colors, uv2s);
                }
                startX += NumWidths[num] + NumSpacing;
            }
        }
        else
        {
            foreach (var num in nums)
            {
                generateNumData(startX, 0f, NormalNumScale, num, vertices, uvs, triangles, colors, uv2s);
                startX += NumWidths[num] + NumSpacing;
            }
        }
    }

    public void FillBgMeshData(List<Vector3> vertices, List<Vector2> uvs, List<int> triangles, List<Color> colors, List<Vector2> uv2s)
    {
        // The background is a unit quad at z 0 centred on the anchor, behind glyphs at z 0.01.
        // Indices start at the current vertex count, so several badges can share one mesh.
        int vi = vertices.Count;
        Vector2 offset = NumOffsets[m_Position];
        vertices.Add(new Vector3(-0.5f + offset.x, 0.5f + offset.y, 0));
        vertices.Add(new Vector3(-0.5f + offset.x, -0.5f + offset.y, 0));
        vertices.Add(new Vector3(0.5f + offset.x, -0.5f + offset.y, 0));
        vertices.Add(new Vector3(0.5f + offset.x, 0.5f + offset.y, 0));
        uvs.AddRange(NumBgUvs[m_ValueType]);
        triangles.AddRange(new[] {vi, vi + 3, vi + 1, vi + 3, vi + 2, vi + 1});

        // A zero color and a uv2 of one mark these vertices as background, unlike glyph vertices.
        var tag = new Color(0, 0, 0, 0);
        colors.Add(tag);
        colors.Add(tag);
        colors.Add(tag);
        colors.Add(tag);
        uv2s.Add(Vector2.one);
        uv2s.Add(Vector2.one);
        uv2s.Add(Vector2.one);
        uv2s.Add(Vector2.one);
    }

    public void SetValue(int value)
    {
        // Switching back to a single value leaves m_Value2 as it was; the normal path never reads
        // it.
        m_NumType = ENumType.ENormal;
        m_Value1 = value;
    }

    public void SetValue(int value1, int value2)
    {
        m_NumType = ENumType.EFraction;
        m_Value1 = value1;
        m_Value2 = value2;
    }

    private List<int> getSingleNums()
    {
        // Base-10 split that inserts each digit at the front, so digits land in reading order
        // ahead of anything already in the list; the do-while gives 0 a single digit.
        Action<int, List<int>> decompos = (value, result) =>
        {
            do
            {
                result.Insert(0, value % MinusSignNumber);
                value /= MinusSignNumber;
            }
            while (value > 0);
        };

        var numbers = new List<int>();
        if (m_NumType == ENumType.ENormal)
        {
            // For -25 the digits of 25 give [2,5], and the minus sign then makes [10,2,5].
            decompos(Math.Abs(m_Value1), numbers);
            if (m_Value1 < 0)
            {
                numbers.Insert(0, MinusSignNumber);
            }
        }
        else
        {
            // Denominator first, then slash, then numerator, each inserted at the front: 3/10
            // gives [1,0], then [11,1,0], then [3,11,1,0].
            int v1 = m_Value1;
            int v2 = m_Value2;
            decompos(v2, numbers);
            numbers.Insert(0, SlashNumber);
            decompos(v1, numbers);
        }
        return numbers;
    }

    private void generateNumData(float startX, float startY, float scale, int value, List<Vector3> vertices, List<Vector2> uvs, List<int> triangles, List<Color> colors, List<Vector2> uv2s)
    {
        int vi = vertices.Count;
        
        float width = NumWidths[value];
        float height = NumHeight;

        Vector2 offset = NumOffsets[m_Position];
        // Layout coordinates are scaled first and the anchor is added afterwards, so the scale
        // shrinks glyph size and spacing but not the anchor.
        vertices.Add(new Vector3(scale * startX + offset.x, scale * (startY + height * .5f) + offset.y, 0.01f));
        vertices.Add(new Vector3(scale * startX + offset.x, scale * (startY - height * .5f) + offset.y, 0.01f));
        vertices.Add(new Vector3(scale * (startX + width) + offset.x, scale * (startY - height * .5f) + offset.y, 0.01f));
        vertices.Add(new Vector3(scale * (startX + width) + offset.x, scale * (startY + height * .5f) + offset.y, 0.01f));

        // Glyphs sit in a grid five cells wide, with cell size 0.19921875, sampled around the cell
        // centre, and v is flipped with 1 - v. For glyph 7 (column 2, row 1): u = 0.4980, v =
        // 0.2988. The UV half-width scales with the glyph's width.
        var u = 0.19921875f * (value % 5) + 0.099609375f;
        var v = 0.19921875f * (value / 5) + 0.099609375f;
        var w = width * 0.19921875f * 0.5f;
        var h = 0.099609375f;
        uvs.Add(new Vector2(u - w, 1 - v + h));
        uvs.Add(new Vector2(u - w, 1 - v - h));
        uvs.Add(new Vector2(u + w, 1 - v - h));
        uvs.Add(new Vector2(u + w, 1 - v + h));
 
        // Same winding as the background: (0,3,1) and (3,2,1) over top-left, bottom-left,
        // bottom-right, top-right.
        triangles.Add(vi);
        triangles.Add(vi + 3);
        triangles.Add(vi + 1);
        triangles.Add(vi + 3);
        triangles.Add(vi + 2);
        triangles.Add(vi + 1);

        // One-hot color: channel r, g, b or a is set for position 0, 1, 2 or 3.
        var tag = new Color(m_Position == 0 ? 1 : 0, m_Position == 1 ? 1 : 0, m_Position == 2 ? 1 : 0, m_Position == 3 ? 1 : 0);
        colors.Add(tag);
        colors.Add(tag);
        colors.Add(tag);
        colors.Add(tag);
        uv2s.Add(Vector2.zero);
        uv2s.Add(Vector2.zero);
        uv2s.Add(Vector2.zero);
        uv2s.Add(Vector2.zero);

    }
}
