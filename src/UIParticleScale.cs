/*
 * Rescales every child particle system, inactive ones included, by the screen aspect measured
 * against a 1280 by 960 reference. Awake records each system's starting local scale, and Start
 * applies the factor to it once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIParticleScale : MonoBehaviour
{
	class ScaleData
	{
		public Transform transform;
		public Vector3 beginScale = Vector3.one;
	}
	private List<ScaleData> scaleDatas;

	private void Awake ()
	{
		scaleDatas = new List<ScaleData>();

		ParticleSystem[] ps = transform.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
		foreach (ParticleSystem p in ps)
		{
			scaleDatas.Add (new ScaleData(){
				transform    = p.transform,
				beginScale   = p.transform.localScale,
			});
		}
	}

	private void Start ()
	{
		float beginScale  = 1280f;
		float beginheight = 960f;
		float beginRate   = beginScale/beginheight;
		float endRate     = Screen.width /(float)Screen.height;
		foreach(ScaleData e in scaleDatas)
		{
			// Skips systems destroyed between Awake and Start.
			if( e.transform == null )
				continue;
			
			// Narrower than 4:3 shrinks and wider grows: 16:9 gives 1.778 / 1.333, about 1.33
			// times the start scale, and 3:4 gives 0.75 / 1.333, about 0.56.
			if( endRate < beginRate)
			{
				float rate = endRate / beginRate;
				e.transform.localScale = e.beginScale * rate;
			}else{
				float rate = beginRate / endRate;
				e.transform.localScale =  e.beginScale / rate;
			}
		}
	}
}
