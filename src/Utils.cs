/*
 * Static helpers for gameplay and UI code: child search, placing and rotating UI elements over
 * world or UI targets, language and emoji text handling, weighted name-length checks, a scene
 * lookup, and storing the last used card group in PlayerPrefs. The position helpers send a target
 * through a camera's screen space back into the UI camera's world space before applying an offset.
 * The name helpers count characters in U+4E00..U+9FBB as 1.5 units and every other character as 1.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Timers;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using LuaInterface;
using Chronicle;
using DG.Tweening;
using UnityEngine.SceneManagement;



public class Utils  {

	public static bool g_isInLobby = false;
	//辅助方法
	public delegate Transform TraversalFind( Transform tr );

	public static string  ConvertString(string _source)
	{
		// Turns '^' into a newline and the closing curly quote ” into a straight double quote;
		// _source must not be null.
		string temp = _source.Replace('^', '\n');
        temp = temp.Replace("”", "\"");
		return temp;
	}

	public static Transform TraversalFindChild( Transform parent, string name )
	{
		TraversalFind traversal = null;
		// Depth-first, children in index order, returning the first descendant with that name at
		// any depth; parent itself is never compared, and null means no match. The lambda calls
		// itself through the traversal variable, which is why the variable is declared before it
		// is assigned.
		traversal = (Transform tr ) => 
		{ 
			for( int i = 0; i < tr.childCount; ++i )
			{
				Transform child = tr.GetChild( i );
				if ( child.name == name )
				{
					return child;
				}
				Transform result = traversal( child );
				if ( result != null )
				{
					return result;
				}
			}
			return null;
		};

		return traversal( parent );
	}

	/// <summary>
	/// Scale applied to the offset in ConvertPosition; the default (1, 1) leaves offsets unchanged.
	/// </summary>
	private static Vector2 m_aspect = Vector2.one;
	public static Vector2 CameraAspect
	{
		get
		{
			return m_aspect;
		}
		
		set
		{
			m_aspect = value;
		}
	}

    private static UIDungeonsAnchor m_dungeonsAnchor;
    public static UIDungeonsAnchor DungeonsAnchor
    {
        get
        {
            return m_dungeonsAnchor;
        }

        set
        {
            m_dungeonsAnchor = value;
        }
    }

	public static void ConvertPosition(Transform _ts, Transform _target, bool _isUi, Vector3 _offset)
	{
        // The target's world position goes to screen space through the UI camera (UI target) or
        // the scene camera (world target), then back to world space through the UI camera; the
        // offset is then added in local space, scaled by CameraAspect. Example: offset (10, 20)
        // with aspect (1.5, 1) moves local x by 15 and y by 20.
        if (_isUi)
        {
            Vector3 temp = UIRoot.m_uiMainCamera.ScreenToWorldPoint(UIRoot.m_uiMainCamera.WorldToScreenPoint(_target.position));
            _ts.position = temp;
        }
        else
        {
            Vector3 temp = Chronicle.CameraMgr.Instance.SceneCamera.WorldToScreenPoint(_target.position);
            Vector3 ts = UIRoot.m_uiMainCamera.ScreenToWorldPoint(temp);

            _ts.position = ts;
        }
        _ts.localPosition = new Vector3(_ts.localPosition.x + _offset.x * m_aspect.x, _ts.localPosition.y + _offset.y * m_aspect.y, _ts.localPosition.z);
	}

    public static void Convent3DPosition(Transform _ts, Transform _target, bool _isUi, Vector3 _offset)
    {
        // Same projection as ConvertPosition, except UI targets are projected with the front scene
        // camera and the offset is added unscaled.
        if (_isUi)
        {
            Vector3 temp = UIRoot.m_uiMainCamera.ScreenToWorldPoint(Chronicle.CameraMgr.Instance.FrontSceneCamera.WorldToScreenPoint(_target.position));
            _ts.position = temp;
        }
        else
        {
            Vector3 temp = Chronicle.CameraMgr.Instance.SceneCamera.WorldToScreenPoint(_target.position);
            Vector3 ts = UIRoot.m_uiMainCamera.ScreenToWorldPoint(temp);

            _ts.position = ts;
        }
        _ts.localPosition = new Vector3(_ts.localPosition.x + _offset.x, _ts.localPosition.y + _offset.y, _ts.localPosition.z);
    }

	public static void UILookAt(Transform _ts, Transform _target, bool _isUi)
	{
		// Both positions are mapped into UI camera world space, and _ts is rotated about z so its
		// x axis points along the direction from the target to _ts. Example: _ts straight above
		// the target gives Atan2(positive, 0), which is 90 degrees.
		Vector3 mouse = UIRoot.m_uiMainCamera.ScreenToWorldPoint(UIRoot.m_uiMainCamera.WorldToScreenPoint(_ts.position));
		Vector3 targetPos = new Vector3();

		if (_isUi)
		{
			targetPos = UIRoot.m_uiMainCamera.ScreenToWorldPoint(UIRoot.m_uiMainCamera.WorldToScreenPoint(_target.position));
		}
		else
		{
			targetPos = UIRoot.m_uiMainCamera.ScreenToWorldPoint(Chronicle.CameraMgr.Instance.SceneCamera.WorldToScreenPoint(_target.position));
		}

		float dy = Mathf.Atan2(mouse.y - targetPos.y, mouse.x - targetPos.x);
		dy = dy * 180 / 3.1415927f;
		_ts.localRotation = Quaternion.AngleAxis(dy, Vector3.forward);
	}

	public static void PlaySceneAnim(string _strPath)
	{
		// Enables the Animator on the object at _strPath; a missing or inactive object or a
		// missing Animator is silently ignored.
		GameObject go = GameObject.Find(_strPath);
		if(null != go)
		{
			Animator anim = go.GetComponent<Animator>();
			if(anim != null)
			{
				anim.enabled = true;
			}
		}
	}


	/// <summary>
	/// 获取语言包内容
	/// </summary>
	/// <param name="_key">Key.</param>
	public static string GetLanguageContent(int _key)
	{
		// Calls the Lua function with the ModuleContext table as its first argument followed by
		// the key; anything other than exactly one return value yields an empty string.
		object[] temp = LuaManager.GetInstance().CallFunction("ModuleContext.onGetLanguageValue", LuaManager.GetInstance().GetLuaTable("ModuleContext", true), _key);
		
		if(temp.Length == 1)
		{
            return Convert.ToString(temp[0]);
        }
		return string.Empty;
	}

	public static string GetEmojiTextKey(string _content)
	{
		// Matches <quad name=... size=... width=.../> tags; the lazy name group stops at the first
		// " size=", and Singleline lets it span newlines.
		Regex emoji = new Regex("<quad name=(.+?) size=(\\d*\\.?\\d+%?) width=(\\d*\\.?\\d+%?)/>", RegexOptions.Singleline);

		string re = string.Empty;

		List<string> KeyList = new List<string>();
		List<string> ReplaceList = new List<string>();

		foreach (Match m in emoji.Matches(_content))
		{
			re = string.Empty;
			string str = m.Groups[1].Value;
			
			// The whole tag is replaced by its name with every '#' removed. Example: "hi<quad
			// name=a#b size=24 width=1/>" becomes "hiab". With no matching tag, re is never set
			// from _content, so the result is an empty string rather than the input.
			string[] Temps = str.Split('#');
			
			for (int i = 0; i < Temps.Length; i++)
			{
				re += Temps[i];
			}
			
			KeyList.Add(m.Value);
			ReplaceList.Add(re);
		}

		for (int i = 0; i < KeyList.Count; i++)
		{
			_content = _content.Replace(KeyList[i], ReplaceList[i]);
			re = _content;
		}
        
		return re;
	}

	/// <summary>
	/// 名字长度限定
	/// </summary>
	/// <returns><c>true</c>, if length is match was named, <c>false</c> otherwise.</returns>
	/// <param name="_name">Name.</param>
	/// <param name="_min">Minimum.</param>
	/// <param name="_max">Max.</param>
	public static bool NameLengthIsMatch(string _name, float _min, float _max)
	{
		float current = 0;

		// The weighted length must lie within [_min, _max], inclusive. Example: "ab中" weighs 1 + 1
		// + 1.5 = 3.5. Null or empty names always fail.
		if (string.IsNullOrEmpty(_name))
		{
			return false;
		}

		char[] strChar = _name.ToCharArray();

		foreach (char c in strChar)
		{
			if (c >= 0x4e00 && c <= 0x9fbb)
			{
				current += 1.5f;
			}
			else
			{
				current += 1;
			}
		}

		return current >= _min && current <= _max;
	}

	public static string LengthName(string _name)
	{
		// Returns the shortest prefix whose weighted length, truncated to an integer, reaches 6,
		// or the whole name if it never does; the character that crosses the limit is kept.
		// Examples: four CJK characters weigh 1.5, 3, 4.5, 6, so all four are returned; "abcdefgh"
		// gives "abcdef". Null input throws.
		float current = 0;

		char[] strChar = _name.ToCharArray();

		int count = 0;

		string re = string.Empty;

		foreach (char c in strChar)
		{
			if (c >= 0x4e00 && c <= 0x9fbb)
			{
				current += 1.5f;
				++count;
			}
			else
			{
				++current;
                ++count;
			}

			if ((int)current >= 6)
			{
				break;
			}
		}
		for (int i = 0; i <= count - 1; ++i)
		{
			re += strChar[i];
		}
	
		return re;
	}


	public static int GetLine(string _inputField, int count)
	{
		// Number of lines when count weighted units fit on each line, rounded up. Example: "abcde"
		// with count 2 gives 2.5, so 3. count must be nonzero, or the quotient is infinite or NaN
		// and Convert.ToDecimal throws.
		int line = 0;
		float current = 0;
		char[] strChar = _inputField.ToCharArray();
		
		foreach (char c in strChar)
		{
			if (c >= 0x4e00 && c <= 0x9fbb)
			{
				current += 1.5f;
			}
			else
			{
				++current;
			}
		}

		line = int.Parse(Math.Ceiling( Convert.ToDecimal(current / count) ).ToString());

		return line;
	}

	/// <summary>
	/// 名字关键字过滤  只能汉字  英文  数字  下划线
	/// </summary>
	/// <returns><c>true</c>, if length keyword was named, <c>false</c> otherwise.</returns>
	/// <param name="_name">Name.</param>
	public static bool NameCharIsMatch(string _name)
	{
		// Allows only CJK U+4E00..U+9FA5, ASCII letters, digits and underscore; '+' requires at
		// least one character, so an empty name fails.
		Regex emoji = new Regex("^[\\u4E00-\\u9FA5A-Za-z0-9_]+$");
		return emoji.IsMatch(_name);
	}

	public static bool IsTestConfig()
	{
		return false;
    }

	public static void CloseGame()
	{
		Application.Quit();
	}

    public static Transform GetOnlineBookObj()
    {
        GameObject objOnlineScene = null;

        // Passes the scene named OnLine to UtilityFun.ShowScene, finds its root object OnLineScene
        // and returns that object's direct child Bookopen3; null if the root or the child is
        // missing.
        Scene scene = SceneManager.GetSceneByName("OnLine");
        UtilityFun.ShowScene(scene);
        GameObject[] rootObjs = scene.GetRootGameObjects();
        for(int i = 0; i < rootObjs.Length; ++i)
        {
            if(rootObjs[i].name == "OnLineScene")
            {
                objOnlineScene = rootObjs[i];
                break;
            }
        }

        return null == objOnlineScene ? null : objOnlineScene.transform.Find("Bookopen3");
    }

    /// <summary>
    /// 保存最近打开过的自定义牌组
    /// </summary>
    public static void SaveLastUsedCardGroup(int _id, bool _isLocal)
    {
        // Stored as "id#True" or "id#False", since bool formats that way; the readers below split
        // on '#' and expect exactly two parts.
        string saveInfo = _id + "#" + _isLocal;
        PlayerPrefs.SetString("LastUsedCardGroup", saveInfo);
    }


    /// 获取最近打开过的自定义牌组是否为本地牌组
    public static bool GetLastUsedCardGroupIsLocal()
    {
        // No saved key gives false, but an empty or malformed saved value gives true;
        // Convert.ToBoolean throws for text other than true or false.
        if(PlayerPrefs.HasKey("LastUsedCardGroup"))
        {
            string sz_value = PlayerPrefs.GetString("LastUsedCardGroup");
            if(string.IsNullOrEmpty(sz_value))
            {
                return true;
            }

            string[] ret = sz_value.Split('#');
            if (ret.Length != 2)
            {
                return true;
            }
            bool isLocal = Convert.ToBoolean(ret[1]);

            return isLocal;
        }

        return false;
    }

    public static int GetLastUsedCardGroupId()
    {
        // Returns -1 when nothing usable is saved; a non-numeric first part makes Convert.ToInt32
        // throw.
        if (PlayerPrefs.HasKey("LastUsedCardGroup"))
        {
            string sz_value = PlayerPrefs.GetString("LastUsedCardGroup");

            if (string.IsNullOrEmpty(sz_value))
            {
                return -1;
            }

            string[] ret = sz_value.Split('#');
            if(ret.Length != 2)
            {
                return -1;
            }

            return Convert.ToInt32(ret[0]);
        }
        return -1;
    }
}
