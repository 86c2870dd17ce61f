/*
 * Reads the Lua global table "UITable" into a static dictionary keyed by unsigned id. Each row
 * holds a name and two path strings, one for the player side and one for the enemy side, and
 * lookups work once Init has run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class UITable
    {
        public string m_sName;
public string m_sPlayerUIPath;
public string m_sEnemyUIPath;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("UITable",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                UITable table = new UITable();
                table.m_sName = Convert.ToString(data["m_sName"]);
// Paths are stored exactly as given. A nil entry becomes an empty string, not null, so a null
// check alone won't detect a missing path.
table.m_sPlayerUIPath = Convert.ToString(data["m_sPlayerUIPath"]);
table.m_sEnemyUIPath = Convert.ToString(data["m_sEnemyUIPath"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            UITable o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static UITable Get(uint _id)
        {

            UITable o = null;
            // Get logs and returns null on a miss, while IsHas checks without logging.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表UITable中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , UITable> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , UITable> m_table = new Dictionary<uint , UITable>();
    }
