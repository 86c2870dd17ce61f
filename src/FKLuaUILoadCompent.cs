/*
 * Loads UI prefabs, sprites, textures and materials through the LoadComponent base, then hands
 * each result to waiting Lua callbacks or applies it to queued Image and Material targets. Each
 * request uses one string key as both the load name and the dictionary key, and the OnLoaded*
 * overrides match their name argument against those keys. A key that is already cached is served
 * at once. A key already in m_lLoadingRes only joins the queue, so one load answers every waiter.
 * The manager's IsUseSync flag decides whether Load or LoadImm starts the load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LuaInterface;

public class FKLuaUILoadCompent : LoadComponent
{
	
	//properties
	private Dictionary<string, Dictionary<LuaTable, LuaFunction>> m_dicFuncMap = new Dictionary<string, Dictionary<LuaTable, LuaFunction>>();
	/// <summary>
	/// Images waiting for the sprite with this key; they receive it in OnLoadedSprite.
	/// </summary>
	private Dictionary<string, List<Image>> m_dicImageMap= new Dictionary<string, List<Image>>();
	/// <summary>
	/// Loaded sprites by key; later requests for the same key skip loading entirely.
	/// </summary>
	private Dictionary<string, Sprite> m_dicSpriteMap = new Dictionary<string, Sprite>();
	
	/// <summary>
	/// Runs parallel to m_dicMatMainTexMap: entry i here pairs with texture property name i there,
	/// because LoadTexture appends to both lists together.
	/// </summary>
	private Dictionary<string, List<Material> > m_dicMatMap = new Dictionary<string, List<Material>>();
	private Dictionary<string, List<string> > m_dicMatMainTexMap = new Dictionary<string, List<string>>();
	private Dictionary<string, Texture> m_dicTexMap = new Dictionary<string, Texture>();

	/// <summary>
	/// Materials waiting for a loaded Material under this key; they get its shader and a copy of
	/// its properties.
	/// </summary>
	private Dictionary<string, List<Material> > m_dicRendererMap = new Dictionary<string, List<Material>>();
	private Dictionary<string, Material> m_dicMaterialMap = new Dictionary<string, Material>();

	/// <summary>
	/// Keys with a load in flight. The Contains checks keep each key in the list at most once,
	/// which stops a second load of the same asset.
	/// </summary>
	private List<string> m_lLoadingRes = new List<string>();
	//end

	//methods
	public void onLoadPrefab(string _resName, string _uiName, LuaTable _lt, LuaFunction _func)
	{
		// Reopening the same UI name drops the earlier callbacks, so only the newest caller is
		// notified.
		if(m_dicFuncMap.ContainsKey(_uiName))
		{
			m_dicFuncMap.Remove(_uiName);
		}
		// The entry is created even when _func is null, so OnLoadedGameObject still finds the
		// name.
		Dictionary<LuaTable, LuaFunction> dic = new Dictionary<LuaTable, LuaFunction>();
		m_dicFuncMap.Add(_uiName, dic);
		if(null != _func)
		{
			dic.Add(_lt, _func);
		}
		
		if(LuaHelper.GetFxLuaUIManager().IsUseSync)
		{
			// For example, _resName "Bag" loads "UI/prefab/Bag.prefab" under the name _uiName,
			// which OnLoadedGameObject later matches.
			LoadImm("UI/prefab/" + _resName + ".prefab", typeof(GameObject), _uiName);
		}
		else
		{
			Load("UI/prefab/" + _resName + ".prefab", typeof(GameObject), _uiName);
		}
	}

	/// <summary>
	/// Same registration as onLoadPrefab, but it always uses LoadImm and ignores IsUseSync.
	/// </summary>
	public void onLoadPrefabByImm(string _resName, string _uiName, LuaTable _lt, LuaFunction _func)
	{
		if(m_dicFuncMap.ContainsKey(_uiName))
		{
			m_dicFuncMap.Remove(_uiName);
		}
		Dictionary<LuaTable, LuaFunction> dic = new Dictionary<LuaTable, LuaFunction>();
		m_dicFuncMap.Add(_uiName, dic);
		if(null != _func)
		{
			dic.Add(_lt, _func);
		}
		
		LoadImm("UI/prefab/" + _resName + ".prefab", typeof(GameObject), _uiName);	
	}

	public void LoadSprite(string _resName, LuaTable _lt, LuaFunction _func)
	{
		if(m_dicSpriteMap.ContainsKey(_resName))
		{
			// Cache hit: the callback runs right away with (_lt, sprite). Both Lua references are
			// then disposed, so the caller must not reuse them.
			_func.BeginPCall();
			_func.Push(_lt);
			_func.Push(m_dicSpriteMap[_resName]);
			_func.PCall();
			_func.EndPCall();

			_func.Dispose();
			if(null != _lt)
			{
				_lt.Dispose();
			}
		}
		else
		{
			// Every callback registered for a key is stored, so calls made while it is loading
			// are all answered when it arrives.
			if(!m_dicFuncMap.ContainsKey(_resName))
			{
				m_dicFuncMap.Add(_resName, new Dictionary<LuaTable, LuaFunction>());
			}
			m_dicFuncMap[_resName][_lt] = _func;
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);
				
				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					// The atlas path has no extension: key "icon_gold" loads "UI/Atlas/icon_gold".
					LoadImm("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
				else
				{
					Load("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
			}
			
		}
	}

	/// <summary>
	/// Takes the same path as the callback form of LoadSprite and shares its cache, queue and atlas
	/// prefix.
	/// </summary>
	public void LoadResSprite(string _resName, LuaTable _lt, LuaFunction _func)
	{
		if(m_dicSpriteMap.ContainsKey(_resName))
		{
			_func.BeginPCall();
			_func.Push(_lt);
			_func.Push(m_dicSpriteMap[_resName]);
			_func.PCall();
			_func.EndPCall();

			_func.Dispose();
			if(null != _lt)
			{
				_lt.Dispose();
			}
		}
		else
		{
			if(!m_dicFuncMap.ContainsKey(_resName))
			{
				m_dicFuncMap.Add(_resName, new Dictionary<LuaTable, LuaFunction>());
			}
			m_dicFuncMap[_resName][_lt] = _func;
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);
				
				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					LoadImm("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
				else
				{
					Load("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
			}
			
		}
	}
	
	/// <summary>
	/// Assigns a cached sprite directly. Otherwise the Image is queued and gets the sprite when
	/// OnLoadedSprite arrives.
	/// </summary>
	public void LoadSprite(string _resName, Image _image)
	{
		if(m_dicSpriteMap.ContainsKey(_resName))
		{
			_image.sprite = m_dicSpriteMap[_resName];
		}
		else
		{
			if(!m_dicImageMap.ContainsKey(_resName))
			{
				m_dicImageMap[_resName] = new List<Image>();
			}
			m_dicImageMap[_resName].Add(_image);
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);

				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					LoadImm("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中	
				}
				else
				{
					LoadImm("UI/Atlas/" + _resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
			}
			
		}
	}
	/*自己管理的加载path的情况*/
	public void LoadTexture(string _resName, Material _mat, string _mainTex)
	{
		if(m_dicTexMap.ContainsKey(_resName))
		{
			_mat.SetTexture(_mainTex, m_dicTexMap[_resName]);
		}
		else
		{
			if(!m_dicMatMap.ContainsKey(_resName))
			{
				m_dicMatMap[_resName] = new List<Material>();
			}
			if(!m_dicMatMainTexMap.ContainsKey(_resName))
			{
				m_dicMatMainTexMap[_resName] = new List<string>();
			}
			m_dicMatMap[_resName].Add(_mat);
			m_dicMatMainTexMap[_resName].Add(_mainTex);
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);

				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					LoadImm(_resName, typeof(Texture), _resName);	//resname = 自己定义的key，用于存放在dic中	
				}
				else
				{
					Load(_resName, typeof(Texture), _resName);		//resname = 自己定义的key，用于存放在dic中
				}
			}
			
		}
	}

	/// <summary>
	/// On a cache hit the target takes both the shader and the property values of the cached
	/// material.
	/// </summary>
	public void LoadMaterial(string _resName, Material _mat)
	{
		if(m_dicMaterialMap.ContainsKey(_resName))
		{
			_mat.shader = m_dicMaterialMap[_resName].shader;
			_mat.CopyPropertiesFromMaterial(m_dicMaterialMap[_resName]);
		}
		else
		{
			if(!m_dicRendererMap.ContainsKey(_resName))
			{
				m_dicRendererMap[_resName] = new List<Material>();
			}
			m_dicRendererMap[_resName].Add(_mat);

			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);
				
				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					// The load path is "UI/material/" plus the key, while the bare key stays the
					// dictionary key.
					LoadImm("UI/material/" + _resName, typeof(Material), _resName);  //resname = 自己定义的key，用于存放在dic中	
				}
				else
				{
					Load("UI/material/" +_resName, typeof(Material), _resName);		//resname = 自己定义的key，用于存放在dic中
				}
			}
		}
	}

	/*由AssetBundle加载美术资源*/
	public void OnLoadSprite(string _resName, Image _image)
	{
		if(m_dicSpriteMap.ContainsKey(_resName))
		{
			_image.sprite = m_dicSpriteMap[_resName];
		}
		else
		{
			if(!m_dicImageMap.ContainsKey(_resName))
			{
				m_dicImageMap[_resName] = new List<Image>();
			}
			m_dicImageMap[_resName].Add(_image);
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);
				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					LoadImm(_resName + ".png", typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中	
				}
				else
				{
					Load(_resName + ".png", typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
			}
			
		}
	}

	/// <summary>
	/// The key is used unchanged as the load path.
	/// </summary>
	public void LoadSpriteByPath(string _resName, Image _image)
	{
		if(m_dicSpriteMap.ContainsKey(_resName))
		{
			_image.sprite = m_dicSpriteMap[_resName];
		}
		else
		{
			if(!m_dicImageMap.ContainsKey(_resName))
			{
				m_dicImageMap[_resName] = new List<Image>();
			}
			m_dicImageMap[_resName].Add(_image);
			if(!m_lLoadingRes.Contains(_resName))
			{
				m_lLoadingRes.Add(_resName);
				if(LuaHelper.GetFxLuaUIManager().IsUseSync)
				{
					LoadImm(_resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中	
				}
				else
				{
					Load(_resName, typeof(Sprite), _resName);	//resname = 自己定义的key，用于存放在dic中
				}
			}	
		}
	}

	public void DownloadTexture(string _url, Image _comp)
	{
		// The coroutine runs on this component, so destroying its GameObject stops the download.
		StartCoroutine(DoDownloadText1(_url, _comp));
	}

	private IEnumerator DoDownloadText1(string url, Image comp)
	{
		WWW www = new WWW(url);
		// Yielding the WWW object suspends the coroutine until the request finishes.
		yield return www;
		try 
		{
			// Unity's overloaded null check also skips an Image that was destroyed during the
			// wait. The sprite covers the whole texture (for example 256x128), with its pivot at
			// the bottom-left.
			if (www.isDone && www.error == null && comp != null)
			{
				comp.sprite = Sprite.Create(www.texture, new Rect(0f, 0f, www.texture.width, www.texture.height), Vector2.zero);
			}
		} 
		catch (System.Exception e) 
		{
			Debugger.LogError(e.Message);
		} 
		finally 
		{
			// The request is disposed in finally, even when building the sprite throws.
			www.Dispose();
		}
		yield return null;
	}

	/// <summary>
	/// Prefab results are neither cached nor tracked in m_lLoadingRes; they only feed the callbacks
	/// registered by onLoadPrefab.
	/// </summary>
	public override void OnLoadedGameObject(GameObject obj, string file, string name)
	{
		base.OnLoadedGameObject (obj, file, name);
		if(m_dicFuncMap.ContainsKey(name))
		{
			Dictionary<LuaTable, LuaFunction> dic = m_dicFuncMap[name];
			foreach(KeyValuePair<LuaTable, LuaFunction> kp in dic)
			{
				kp.Value.BeginPCall();
				kp.Value.Push(kp.Key);
				kp.Value.Push(obj);
				kp.Value.PCall();
				kp.Value.EndPCall();

				kp.Value.Dispose();
				if(null != kp.Key)
				{
					kp.Key.Dispose();
				}
			}
			// The callback dictionary is cleared but stays in the map, so ContainsKey for this
			// name remains true afterwards.
			m_dicFuncMap[name].Clear();
		}
	}

	public override void OnLoadedSprite(Sprite sp, string file, string name)
	{
		base.OnLoadedSprite(sp, file, name);
		if(m_dicSpriteMap.ContainsKey(name))
		{
			// A reload overwrites the cached sprite rather than calling Add, which would throw on
			// a duplicate key.
			m_dicSpriteMap[name] = sp;
		}
		else
		{
			m_dicSpriteMap.Add(name, sp);
		}
		// Removing the key here sends later requests to the cache branch instead of the queue.
		m_lLoadingRes.Remove(name);
		// Callbacks run first, then images queued under the same key are updated.
		if(m_dicFuncMap.ContainsKey(name))
		{
			Dictionary<LuaTable, LuaFunction> dic = m_dicFuncMap[name];
			foreach(KeyValuePair<LuaTable, LuaFunction> kp in dic)
			{
				kp.Value.BeginPCall();
				kp.Value.Push(kp.Key);
				kp.Value.Push(sp);
				kp.Value.PCall();
				kp.Value.EndPCall();

				kp.Value.Dispose();
				if(null != kp.Key)
				{
					kp.Key.Dispose();
				}
			}
			m_dicFuncMap[name].Clear();
		}
		if(m_dicImageMap.ContainsKey(name))
		{
			List<Image> lp = m_dicImageMap[name];
			// Null entries are skipped; Unity's overloaded null also covers Images that were
			// destroyed while waiting.
			for(int i=0; i<lp.Count; ++i)
			{
				if(null != lp[i])
				{
					lp[i].sprite = sp;
				}
			}
			m_dicImageMap[name].Clear();
		}
	}

	public override void OnLoadedMaterial (Material mat, string file, string name)
	{
		base.OnLoadedMaterial (mat, file, name);
		// The material is cached first, so later LoadMaterial calls copy from it directly.
		if(m_dicMaterialMap.ContainsKey(name))
		{
			m_dicMaterialMap[name] = mat;
		}
		else
		{
			m_dicMaterialMap.Add(name, mat);
		}
		m_lLoadingRes.Remove(name);
		if(m_dicFuncMap.ContainsKey(name))
		{
			Dictionary<LuaTable, LuaFunction> dic = m_dicFuncMap[name];
			foreach(KeyValuePair<LuaTable, LuaFunction> kp in dic)
			{
				kp.Value.BeginPCall();
				kp.Value.Push(kp.Key);
				kp.Value.Push(mat);
				kp.Value.PCall();
				kp.Value.EndPCall();

				kp.Value.Dispose();
				if(null != kp.Key)
				{
					kp.Key.Dispose();
				}
			}
			m_dicFuncMap[name].Clear();
		}
		else if(m_dicRendererMap.ContainsKey(name))
		{
			List<Material> ls = m_dicRendererMap[name];
			for(int i=0; i<ls.Count; ++i)
			{
				if(null != ls[i])
				{
					ls[i].shader = mat.shader;
					ls[i].CopyPropertiesFromMaterial(mat);
				}
			}
			m_dicRendererMap[name].Clear();
		}
	}

	/// <summary>
	/// Caches the texture, runs any Lua callbacks, or else sets it on every queued material.
	/// </summary>
	public override void OnLoadedTexture (Texture tex, string file, string name)
	{
		base.OnLoadedTexture (tex, file, name);
		if(m_dicTexMap.ContainsKey(name))
		{
			m_dicTexMap[name] = tex;
		}
		else
		{
			m_dicTexMap.Add(name, tex);
		}
		m_lLoadingRes.Remove(name);
		if(m_dicFuncMap.ContainsKey(name))
		{
			Dictionary<LuaTable, LuaFunction> dic = m_dicFuncMap[name];
			foreach(KeyValuePair<LuaTable, LuaFunction> kp in dic)
			{
				kp.Value.BeginPCall();
				kp.Value.Push(kp.Key);
				kp.Value.Push(tex);
				kp.Value.PCall();
				kp.Value.EndPCall();

				kp.Value.Dispose();
				if(null != kp.Key)
				{
					kp.Key.Dispose();
				}
			}
			m_dicFuncMap[name].Clear();
		}
		else if(m_dicMatMap.ContainsKey(name))
		{
			List<Material> ls = m_dicMatMap[name];
			for(int i=0; i<ls.Count; ++i)
			{
				if(null != ls[i])
				{
					// Index i works here because each material and its property name were added
					// together: materials [A,B] with names ["_MainTex","_Mask"] give A._MainTex
					// and B._Mask.
					string texName = m_dicMatMainTexMap[name][i];
					ls[i].SetTexture(texName, tex);
				}
			}
			m_dicMatMap[name].Clear();
		}
	}

	/// <summary>
	/// Clears the sprite and texture caches and their waiting queues before the base cleanup runs.
	/// </summary>
	public override void OnDestroy ()
	{
		m_dicImageMap.Clear();
		m_dicSpriteMap.Clear();

		m_dicMatMap.Clear();
		m_dicMatMainTexMap.Clear();
		m_dicTexMap.Clear();
		
		base.OnDestroy ();
	}
	//end

}
