/*
 * Draws a curved guide line of segments from one object, plus an offset, to another, with an arrow
 * head at the target. SetArrow stores the endpoints and requests the arrow head and ten segments.
 * OnLoadedGameObject gives each segment a base distance that drops by 15 from 50, so later
 * segments start further back. Each Update moves every segment along a sine arc at its base
 * distance plus a shared growing offset, fades it near both ends, and sends it back behind the
 * start once it is well past the target.
 */
using System.Collections.Generic;
using UnityEngine;

class ArrowAnim : LoadComponent
{
	static string s_ArrowName   = "Arrow";

	static int s_dicCount       = 10;
	static float s_stepLenth    = -15;
	/// <summary>
	/// Base distance of each loaded segment; its current position along the path is this value plus
	/// m_Offest.
	/// </summary>
	Dictionary<GameObject, float>		m_DicArrowGo  = new Dictionary<GameObject , float>();
	/// <summary>
	/// Base distance for the next segment handed out; the tenth loaded segment gets 50 - 9 * 15 =
	/// -85 and starts hidden.
	/// </summary>
	float m_stepCur = 50;

	GameObject m_ArrowGo;
	GameObject m_Ra;
	GameObject m_From;
	GameObject m_To;
	Vector3 m_CardOffset;
	public void SetArrow(GameObject from, GameObject to, Vector3 offset)
	{
		//箭头
		Load("Effect/prefab/XinShouYingDao/FX_XinShou_QuanAndJianTou.prefab", typeof(GameObject), s_ArrowName);
		for (int i = 0; i < s_dicCount; ++i)
		{
			Load("Effect/prefab/XinShouYingDao/FX_XinShou_JianTouLine.prefab", typeof(GameObject), i.ToString());
		}
		m_From       = from;
		m_To         = to;
		m_CardOffset = offset;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	float m_Offest = 0;//控制后一个生成的点跟前一个点的距离，所以我们generate都要+这个距离
	public void Update()
	{
		if (m_From == null || m_From.transform == null)
		{
			return;
		}
		Vector3 pos1 = m_From.transform.position + m_CardOffset;
		Vector3 pos2 = m_To.transform.position;
		// The look-at frame has +z pointing from pos1 toward pos2, so the local arc (z along the
		// path, y as height) maps into world space.
		Matrix4x4 	matrix  = Matrix4x4.LookAt( pos1 , pos2 , Vector3.up);
		matrix.SetColumn(3, pos1);

		float distance = (pos1 - pos2).magnitude;
		// Copying the keys lets the loop assign m_DicArrowGo[item] below without invalidating the
		// dictionary's enumerator.
		foreach (var item in new List<GameObject>(m_DicArrowGo.Keys))//不加new list会报错
		{
			Vector4 tmpPos    = new Vector4( 0f , 0f , 0f , 1f );
			Vector3 tmpNormal = new Vector3( 0f , 0f , 1f);
			m_Offest += Time.deltaTime * 2f;
			float zPos =m_Offest + m_DicArrowGo[item] ;
			float percent = zPos/ distance ;//这句话的意思就是离预设的最大距离还有多远lerp一个出来的百分比,在百分之1的时候过圈圈
			if (percent > 1f)//所有的过完圈圈
			{
				item.SetActive(false);
				// A segment more than 60 units past the target takes the next, lower base
				// distance, so it travels the path again.
				if (zPos - distance > 60f)
				{
					m_DicArrowGo[item] = m_stepCur;
					m_stepCur += s_stepLenth;
				}
				continue;
			}
			if (percent < 0f)//最初的有波浪效果的点
			{
				item.SetActive(false);
				continue;
			}
			item.SetActive(true);
			GetPosAndNormal(percent , distance, ref tmpPos, ref tmpNormal);
			tmpPos     = matrix * tmpPos;
			tmpNormal  = matrix * tmpNormal;
			item.transform.position  = tmpPos;
			item.transform.forward   = tmpNormal;

			MeshRenderer r       = item.GetComponent<MeshRenderer>();
			// Alpha is the distance to the nearer end over 15, capped at 1: with distance 100 and
			// zPos 6 it is 0.4, and at zPos 50 it is 1.
			float rest           = distance - zPos;
			float v              = zPos;
			float ver            = Mathf.Min(rest, v);
			float alpha          = ver / 15f;
			alpha                = Mathf.Min(alpha, 1f);
			r.material.SetVector("_C_BYcolor", new Vector4(1f, 1f, 1f, alpha));

		}

	
		if( null != m_ArrowGo)
		{
			m_ArrowGo.transform.position = pos2;
			Vector3 normal       = new Vector3( 0f , 0f , 1f );
			// Cos(PI) is -1, so this is the arc's slope at its end, used to turn the arrow head's
			// child.
			normal.y             = Mathf.Cos( Mathf.PI ) * 7f * Mathf.PI / distance;
			normal               = matrix * normal;
			m_Ra.transform.forward = normal;
		}
	}

	/// <summary>
	/// Puts a point on y = 7 * sin(PI * rate) at depth rate * dis, and sets the normal's y to the
	/// slope there; rate 0.5 with dis 100 gives (0, 7, 50) and slope 0.
	/// </summary>
	protected void GetPosAndNormal(float rate , float dis , ref Vector4 pos , ref Vector3 nor)
	{
		pos.z              = rate * dis;
		pos.y              = Mathf.Sin( Mathf.PI * rate ) * 7f;
		
		//y = 7 * sin( x );
		//y' = 7 * cos( x );
		nor.y              = Mathf.Cos( Mathf.PI * rate ) * 7f * Mathf.PI / dis;
	}

	public override void OnLoadedGameObject(GameObject obj, string file, string name)
	{
		base.OnLoadedGameObject(obj, file, name);
		if (s_ArrowName == name)
		{
			m_ArrowGo = obj;
			m_Ra      = m_ArrowGo.transform.GetChild(0).gameObject;
		}
		else
		{
			m_DicArrowGo.Add(obj, m_stepCur);
			m_stepCur += s_stepLenth;
			obj.SetActive(false);
		}
	}
}
