/*
 * Keeps a registry of GameObjects under string keys, either UI names or Image instance IDs, each
 * carrying a FKLuaUILoadCompent, and routes Lua requests to the component on the matching object.
 * onOpen and onOpenChild create a root under the given parent or the view layer, add the load
 * component and a LuaLooper bound to the table's Lua state, then start the prefab load.
 * onOpenByImm and onLoadPrefab split creating the root from loading into it, so they must be
 * called in that order with the same name. Asset setters either reuse a registered component or
 * create and register a loader object. IsUseSync is read by the load component to choose LoadImm
 * or Load.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LuaInterface;

public class FKLuaUIManager 
{
	//properties
	private Dictionary<string, GameObject> m_dicRootMap = new Dictionary<string, GameObject>();
	private Dictionary<string, Sprite> m_dicSprtMap = new Dictionary<string, Sprite>();
	/// <summary>
	/// Starts true, so loads go through LoadImm until Lua turns this off.
	/// </summary>
	private bool m_isUseSync = true;
	//end
	
	//methods
	public bool IsUseSync
	{
		get
		{
			return m_isUseSync;
		}
		
		set
		{
			m_isUseSync = value;
		}
	}

	/// <summary>
	/// Destroys every registered object and stored sprite, empties both maps, then asks
	/// ResourceManager to drop unused cache.
	/// </summary>
	public void Destroy()
	{
		foreach(GameObject go in m_dicRootMap.Values)
		{
			GameObject.Destroy(go);
		}
		
		foreach(Sprite st in m_dicSprtMap.Values)
		{
			GameObject.Destroy(st);
		}
		m_dicRootMap.Clear();
		m_dicSprtMap.Clear();

		Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
	}
	
	/// <summary>
	/// The anchors span 0..1 with a zero sizeDelta, so the root stretches over the parent's full
	/// rect.
	/// </summary>
	public GameObject onOpen(string _resName, string _uiName, LuaTable _lt, LuaFunction _func, Transform _tsParent)
	{
		GameObject rootObj = new GameObject(_uiName);
		RectTransform rectTransform = rootObj.AddComponent<RectTransform>();
		rectTransform.SetParent(_tsParent == null ? UIRoot.GetViewLayer() : _tsParent);
		rectTransform.anchorMin = Vector2.zero;
		rectTransform.anchorMax = Vector2.one;
		rectTransform.anchoredPosition3D = Vector3.zero;
		rectTransform.localScale = Vector3.one;
		rectTransform.sizeDelta = Vector2.zero;
		rectTransform.localRotation = Quaternion.identity;
		// When the name is already registered, the new root takes over the entry. The old object
		// stays in the scene but can no longer be reached through this registry.
		if(m_dicRootMap.ContainsKey(_uiName))
		{
			Debug.Log("onOpen Contains uiname = " + _uiName);
			m_dicRootMap[_uiName] = rootObj;
		}
		else
		{
			m_dicRootMap.Add(_uiName, rootObj);
		}

		FKLuaUILoadCompent loadCompent = rootObj.AddComponent<FKLuaUILoadCompent>();
		LuaLooper looper = rootObj.AddComponent<LuaLooper>();
		// The looper is bound to the Lua state that owns _lt and is registered with LuaCoroutine
		// for that state.
		looper.luaState = _lt.GetLuaState();
		LuaCoroutine.Register(_lt.GetLuaState(), looper);
		loadCompent.onLoadPrefab(_resName, _uiName, _lt, _func);

		return rootObj;
	}

	/// <summary>
	/// Creates and registers the root only. onLoadPrefab must follow with the same name, or its
	/// AddComponent call runs on a null object.
	/// </summary>
	public GameObject onOpenByImm(string _uiName, Transform _tsParent)
	{
		GameObject rootObj = new GameObject(_uiName);
		RectTransform rectTransform = rootObj.AddComponent<RectTransform>();
		rectTransform.SetParent(_tsParent == null ? UIRoot.GetViewLayer() : _tsParent);
		rectTransform.anchorMin = Vector2.zero;
		rectTransform.anchorMax = Vector2.one;
		rectTransform.anchoredPosition3D = Vector3.zero;
		rectTransform.localScale = Vector3.one;
		rectTransform.sizeDelta = Vector2.zero;
		rectTransform.localRotation = Quaternion.identity;
		if(m_dicRootMap.ContainsKey(_uiName))
		{
			Debug.Log("onOpenByImm Contains uiname = " + _uiName);
			m_dicRootMap[_uiName] = rootObj;
		}
		else
		{
			m_dicRootMap.Add(_uiName, rootObj);
		}
		return rootObj;
	}

	public void onLoadPrefab(string _resName, string _uiName, LuaTable _lt, LuaFunction _func)
	{
		GameObject rootObj;
		// If _uiName was never registered, rootObj stays null and the next line throws.
		m_dicRootMap.TryGetValue(_uiName, out rootObj);
		FKLuaUILoadCompent loadCompent = rootObj.AddComponent<FKLuaUILoadCompent>();
		LuaLooper looper = rootObj.AddComponent<LuaLooper>();
		looper.luaState = _lt.GetLuaState();
		LuaCoroutine.Register(_lt.GetLuaState(), looper);
		loadCompent.onLoadPrefabByImm(_resName, _uiName, _lt, _func);
	}
	
	/// <summary>
	/// Uses a plain Transform with no RectTransform setup; the root sits at the parent's origin
	/// with unit scale.
	/// </summary>
	public GameObject onOpenChild(string _resName, string _uiName, LuaTable _lt, LuaFunction _func, Transform _tsParent)
	{
		GameObject rootObj = new GameObject(_uiName);
		rootObj.transform.SetParent(_tsParent == null ? UIRoot.GetViewLayer() : _tsParent);
		rootObj.transform.localScale = Vector3.one;
		rootObj.transform.localPosition = Vector3.zero;
		rootObj.transform.localRotation = Quaternion.identity;
		if(m_dicRootMap.ContainsKey(_uiName))
		{
			Debug.Log("onOpenChild Contains uiname = " + _uiName);
			m_dicRootMap[_uiName] = rootObj;
		}
		else
		{
			m_dicRootMap.Add(_uiName, rootObj);
		}

		FKLuaUILoadCompent loadCompent = rootObj.AddComponent<FKLuaUILoadCompent>();

		LuaLooper looper = rootObj.AddComponent<LuaLooper>();
		looper.luaState = _lt.GetLuaState();
		LuaCoroutine.Register(_lt.GetLuaState(), looper);
		loadCompent.onLoadPrefab(_resName, _uiName, _lt, _func);

		return rootObj;
	}
	
	public void onSetLayer(string _uiName, string _layerName)
	{
		if(string.IsNullOrEmpty(_layerName))
		{
			Debug.LogError("_layerName is null!");
			return;
		}

		GameObject obj;
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			// A substring test: "main_view" goes to the view layer and "dialog_tip" to the dialog
			// layer; any other name keeps the current parent.
			if(_layerName.Contains("view"))
			{
				obj.transform.SetParent(UIRoot.GetViewLayer());
			}
			else if(_layerName.Contains("dialog"))
			{
				obj.transform.SetParent(UIRoot.GetDialogLayer());
			}
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			RectTransform rect = obj.GetComponent<RectTransform>();
			// Roots made by onOpenChild have no RectTransform, so one is added before it is
			// stretched like onOpen roots.
			if(null == rect)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.sizeDelta = Vector2.zero;
		}
	}
	
	public void LoadSprite(string _resName, string _uiName, LuaTable _lt, LuaFunction _func)
	{
		// Each call creates a new, unnamed loader object that is never registered, so nothing here
		// closes it.
		GameObject loadObj = new GameObject();
		FKLuaUILoadCompent loadCompent = loadObj.AddComponent<FKLuaUILoadCompent>();
		loadCompent.LoadSprite(_resName, _lt, _func);
	}

	/*只use于Image组件*/
	public void onSetSprite(string _resName, string _uiName, Image _image)
	{
		GameObject obj;
		// Keyed by the Image's instance ID, so each Image gets its own loader and onCloseSprite
		// can find it again. _uiName only names a new loader.
		string key = _image.GetInstanceID().ToString();
		if(m_dicRootMap.TryGetValue(key, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.LoadSprite(_resName, _image);
		}
		else
		{
			obj = new GameObject("SpriteLoader-" + _uiName);
			FKLuaUILoadCompent loadCompent = obj.AddComponent<FKLuaUILoadCompent>();
			loadCompent.LoadSprite(_resName, _image);
			m_dicRootMap[key] = obj;
		}
	}

	public void onSetTexture(string _resName, string _uiName, Material mat, string mainTex = "_MainTex")
	{
		GameObject obj;
		// Reuses the UI root's component when the name is registered; otherwise a loader object is
		// created and registered under _uiName.
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.LoadTexture(_resName, mat, mainTex);
		}
		else
		{
			obj = new GameObject("TextureLoader-" + _uiName);
			FKLuaUILoadCompent loadCompent = obj.AddComponent<FKLuaUILoadCompent>();
			loadCompent.LoadTexture(_resName, mat, mainTex);
			m_dicRootMap[_uiName] = obj;
		}
	}

	public void onSetMaterial(string _resName, string _uiName, Material mat)
	{
		GameObject obj;
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.LoadMaterial(_resName, mat);
		}
		else
		{
			// Same reuse-or-create pattern as onSetTexture, keyed by _uiName.
			obj = new GameObject("TextureLoader-" + _uiName);
			FKLuaUILoadCompent loadCompent = obj.AddComponent<FKLuaUILoadCompent>();
			loadCompent.LoadMaterial(_resName, mat);
			m_dicRootMap[_uiName] = obj;
		}
	}

	/*读取AssetBundle中的资源，*/
	public void SetSpriteToImage(string _resPath, string _key, Image _img)
	{
		GameObject obj;
		// _key is chosen by the caller and becomes the registry key, and also the GameObject name,
		// for a new loader.
		if(m_dicRootMap.TryGetValue(_key, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.OnLoadSprite(_resPath, _img);
		}
		else
		{
			obj = new GameObject(_key);
			FKLuaUILoadCompent loadCompent = obj.AddComponent<FKLuaUILoadCompent>();
			loadCompent.OnLoadSprite(_resPath, _img);
			m_dicRootMap[_key] = obj;
		}
	}
	/*用于读取，非AssetBundle资源*/
	public void onSetSpriteByPath(string _resName, string _uiName, Image _image)
	{
		GameObject obj;
		// Does nothing when _uiName is not registered; no loader is created here.
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.LoadSpriteByPath(_resName, _image);
		}
	}

	public void onLoadResSprite(string _resName, string _uiName, LuaTable _lt, LuaFunction _func)
	{
		GameObject obj;
		// Does nothing when _uiName is not registered.
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.LoadResSprite(_resName, _lt, _func);
		}
	}

	public void onDownLoadTexture(string _url, string _uiName, Image _comp)
	{
		GameObject obj;
		// Does nothing when _uiName is not registered; the download runs on the root's load
		// component.
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			loadCompent.DownloadTexture(_url, _comp);
		}
	}

	public void onCloseUI(string _uiName)
	{
		Debug.Log("close ui " + _uiName);
		GameObject obj;
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			FKLuaUILoadCompent loadCompent = obj.GetComponent<FKLuaUILoadCompent>();
			// UnloadAll comes from the LoadComponent base and runs before the object is destroyed.
			// The cache clear below runs even when the name is unknown.
			loadCompent.UnloadAll();
			GameObject.Destroy(obj);
			m_dicRootMap.Remove(_uiName);
		}
		Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
	}
	
	public void onDestroyUI(string _uiName)
	{
		GameObject obj;
		if(m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			// Destroys at once, without UnloadAll or a cache clear, unlike onCloseUI.
			GameObject.DestroyImmediate(obj);
			m_dicRootMap.Remove(_uiName);
		}
	}

	public void onCloseSprite(Image _image)
	{
		if(null != _image)
		{
			GameObject obj;
			string key = _image.GetInstanceID().ToString();
			// Uses the same instance-ID key that onSetSprite registered.
			if(m_dicRootMap.TryGetValue(key, out obj))
			{
				GameObject.Destroy(obj);
				m_dicRootMap.Remove(key);
			}
		}
	}

	public void onChangeBlurState(bool state)
	{
		// Looks up the camera by the object name "UICamera" and toggles its RadialBlur component.
		GameObject camObj = GameObject.Find("UICamera");
		camObj.GetComponent<RadialBlur>().enabled = state;
	}
	
	public LuaLooper onGetLuaLooper(string _uiName)
	{
		GameObject obj;
		// Returns null for an unregistered name, after logging.
		if(!m_dicRootMap.TryGetValue(_uiName, out obj))
		{
			Debug.Log("not lua looper");
			return null;
		}
		
		return obj.GetComponent<LuaLooper>(); 
	}
	//end
}
