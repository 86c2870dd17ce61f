/*
 * Copies the global Lua table HitSETable into a two-level string map and answers lookups through
 * GetValue. The outer key is the text of each row's Lua key, and the inner keys are sixteen fixed
 * column names read from that row. Init has to run once before GetValue, which reads only what
 * Init stored.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// HitSE.txt  m_mapHitSE
/// </summary>

public class HitSETable
{
	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("HitSETable");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            Dictionary<string, string> itemdic = new Dictionary<string, string>();

            // Only these sixteen names are copied, and any other column in the Lua row is ignored.
            // Inner keys use the default case-sensitive string comparison, so GetValue needs the
            // exact spelling.
            itemdic.Add("Parry", System.Convert.ToString(itemTab["Parry"]));
            itemdic.Add("WoodShield", System.Convert.ToString(itemTab["WoodShield"]));
            itemdic.Add("MetalShield", System.Convert.ToString(itemTab["MetalShield"]));
            itemdic.Add("EggShell", System.Convert.ToString(itemTab["EggShell"]));
            itemdic.Add("Wooden", System.Convert.ToString(itemTab["Wooden"]));
            itemdic.Add("Bones", System.Convert.ToString(itemTab["Bones"]));
            itemdic.Add("Chitin", System.Convert.ToString(itemTab["Chitin"]));
            itemdic.Add("Mortal", System.Convert.ToString(itemTab["Mortal"]));
            itemdic.Add("Chainmail", System.Convert.ToString(itemTab["Chainmail"]));
            itemdic.Add("PladeArmor", System.Convert.ToString(itemTab["PladeArmor"]));
            itemdic.Add("Araine", System.Convert.ToString(itemTab["Araine"]));
            itemdic.Add("Morvran", System.Convert.ToString(itemTab["Morvran"]));
            itemdic.Add("Ozan", System.Convert.ToString(itemTab["Ozan"]));
            itemdic.Add("Raptor", System.Convert.ToString(itemTab["Raptor"]));
            itemdic.Add("Linza", System.Convert.ToString(itemTab["Linza"]));
            itemdic.Add("Vanescula", System.Convert.ToString(itemTab["Vanescula"]));
            // Add throws ArgumentException when the outer key already exists, so a second Init
            // call fails on its first row.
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

        // Null comes back if the row key is unknown or the column is not one of the sixteen. For
        // example, GetValue(rowKey, "Bones") gives that row's Bones text.
        if (m_dic.TryGetValue(key1, out _dic))
		{
            _dic.TryGetValue(key2, out _value);
		}
		
		return _value;
	}

    /// <summary>
    /// Filled only by Init; being static, it is shared by every caller.
    /// </summary>
    static Dictionary<string, Dictionary<string, string>> m_dic = new Dictionary<string, Dictionary<string, string>>();
	
}
