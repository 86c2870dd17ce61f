/*
 * Loads a share picture asset once and keeps it in a single GameObject owned by the ShareManager
 * singleton. QR code requests go to the GenerateQrCode singleton with the short-url settings held
 * here. ShareLoadComponent marks itself loaded when LoadComponent delivers the object, then passes
 * the entry stored under "default" to ShareManager.OnLoaded.
 */
using Assets.CommonCode.SharePicture;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

	public class ShareLoadComponent : LoadComponent
	{
		public bool m_bLoaded =false;
		public override void OnLoadedGameObject(GameObject obj, string file, string name = "default")
		{
			base.OnLoadedGameObject(obj,file,name);
			m_bLoaded = true;
			ShareLoaded();
		}
		public void ShareLoaded()
		{
			UnityEngine.Object go;
			if (m_dicLoadedMap.TryGetValue("default", out go))
			{
                GameObject obj = go as GameObject;
				Singleton<ShareManager>.GetInstance().OnLoaded(obj);
			}			
		}
	}

	public class ShareManager:Singleton<ShareManager>
	{
		public List<string> MList;
		public string Url = "http://api.t.sina.com.cn/short_url/shorten.json";
		public string Longurl = "http://act.game-platform.example/she/2016yq/ulink.html?uid=";
		public string AppId = "YOUR_APP_ID";
		public string Uid = "1234";
		protected GameObject m_Obj;
		private event UnityAction<string, string> OnCompleteShot;
		/// <summary>
		/// The first call creates the holder and starts the load; later calls reuse it and replay
		/// ShareLoaded only once loading has finished. Each call replaces any earlier callback.
		/// </summary>
		public virtual GameObject GetSharePicture(string file, UnityAction<string, string> cb)
		{
			if (null == m_Obj)
			{
                m_Obj = new GameObject();
				var loadCmpt = m_Obj.AddComponent<ShareLoadComponent>();
				loadCmpt.Load(file);
			}
			else
			{
				var loadCmpt = m_Obj.GetComponent<ShareLoadComponent>();
				if (loadCmpt.m_bLoaded)
				{
					loadCmpt.ShareLoaded();
				}
			}
			OnCompleteShot = cb;
			return m_Obj;
		}
		/// <summary>
		/// Destroys the holder so the next GetSharePicture loads again from scratch.
		/// </summary>
		public virtual void UnLoad()
		{
			if (null == m_Obj)
			{
				return;
			}
			MonoBehaviour.Destroy(m_Obj);
			m_Obj = null;
			OnCompleteShot = null;
		}		
		public void OnLoaded(GameObject obj)
		{	
		}
		public void GetQrCode(UnityAction<string,Texture2D> cb)
		{
			GenerateQrCode generateQrCode = Singleton<GenerateQrCode>.GetInstance();
			
			generateQrCode.Url = Url;
			generateQrCode.AppId = AppId;
			generateQrCode.Longurl = Longurl;
			generateQrCode.Uid = Uid;
			generateQrCode.GetQrCode(cb);
		}
	}
