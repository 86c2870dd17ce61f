/*
 * Copies the global Lua table EffectConversionTable into a two-level string map and answers
 * lookups through GetValue. The outer key is the text of the row key, and the inner keys are the
 * column names "1" to "7". Init fills the map that GetValue reads, so it must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Effect_Conversion.txt  m_kEffect_Conversion
/// </summary>

public class EffectConversionTable
{
	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("EffectConversionTable");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            Dictionary<string, string> itemdic = new Dictionary<string, string>();

            // The columns are read by the string keys "1" to "7", not by Lua array positions.
            itemdic.Add("1", System.Convert.ToString(itemTab["1"]));
            itemdic.Add("2", System.Convert.ToString(itemTab["2"]));
            itemdic.Add("3", System.Convert.ToString(itemTab["3"]));
            itemdic.Add("4", System.Convert.ToString(itemTab["4"]));
            itemdic.Add("5", System.Convert.ToString(itemTab["5"]));
            itemdic.Add("6", System.Convert.ToString(itemTab["6"]));
            itemdic.Add("7", System.Convert.ToString(itemTab["7"]));
            // Add throws ArgumentException on a key already present, so Init can run only once.
            m_dic.Add(item.Key.ToString(), itemdic);
		}
		
		if (itemTab != null)
		{
			itemTab.Dispose();
		}
		tab.Dispose();
		dic.Dispose();
	}
	

    public static string GetValue(string key1, string key2)
	{
		string _value = null;
        Dictionary<string, string> _dic = new Dictionary<string, string>();

        // Null comes back when either the row key or the column key is missing.
        if (m_dic.TryGetValue(key1, out _dic))
		{
            _dic.TryGetValue(key2, out _value);
		}
		
		return _value;
	}

    static Dictionary<string, Dictionary<string, string>> m_dic = new Dictionary<string, Dictionary<string, string>>();
	
}
