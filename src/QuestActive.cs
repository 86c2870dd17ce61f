/*
 * Reads the Lua global table "QuestActive" into a static dictionary keyed by unsigned id. Each row
 * holds a count and one item id with its quantity, and lookups over the dictionary work once Init
 * has run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class QuestActive
    {
        public int m_iNum;
public uint m_uiItem1;
public int m_iItemNum1;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("QuestActive",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                // A row that is not a Lua table leaves data null, and the first field read below
                // then throws.
                data = value.Value as LuaTable;
                QuestActive table = new QuestActive();
                table.m_iNum = Convert.ToInt32(data["m_iNum"]);
// m_uiItem1 is read with Convert.ToUInt32, so a negative value in the Lua data throws
// OverflowException during Init.
table.m_uiItem1 = Convert.ToUInt32(data["m_uiItem1"]);
table.m_iItemNum1 = Convert.ToInt32(data["m_iItemNum1"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            QuestActive o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static QuestActive Get(uint _id)
        {

            QuestActive o = null;
            // Returns null for an unknown id after logging it.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表QuestActive中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , QuestActive> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , QuestActive> m_table = new Dictionary<uint , QuestActive>();
    }
