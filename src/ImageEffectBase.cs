/*
 * Camera image-effect base: Start switches the effect off on hardware or shaders that can't run
 * it, and subclasses render through the lazily built material.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {
				
		public Shader shader;
		private Material m_Material;
		
		// Use this for initialization
		protected virtual void Start () {
				if (!SystemInfo.supportsImageEffects) {
						enabled = false;
						return;
				}
		
				if (!shader || !shader.isSupported)
						enabled = false;
		}

		protected Material material {
				get {
						// A destroyed material compares equal to null in Unity, so after OnDisable
						// the next access builds a new one.
						if (m_Material == null) {
								m_Material = new Material (shader);
								m_Material.hideFlags = HideFlags.HideAndDontSave;
						}
						return m_Material;
				}
		}


		protected virtual void OnDisable ()
		{
				if(m_Material)
					DestroyImmediate(m_Material);
		}
}
