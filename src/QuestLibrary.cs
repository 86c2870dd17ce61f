/*
 * Turns the Lua global table "QuestLibrary" into a static id-keyed dictionary of quest rows. Each
 * row has a name, type, count, description text and two item-and-quantity pairs, and lookups work
 * after Init fills the dictionary. Nothing clears the dictionary, so a second Init call overwrites
 * matching ids and keeps the rest.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class QuestLibrary
    {
        public string m_sName;
public int m_iType;
public int m_iNum;
public string m_sDec;
public uint m_uiItem1;
public int m_iItemNum1;
public uint m_uiItem2;
public int m_iItemNum2;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("QuestLibrary",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                QuestLibrary table = new QuestLibrary();
                table.m_sName = Convert.ToString(data["m_sName"]);
table.m_iType = Convert.ToInt32(data["m_iType"]);
table.m_iNum = Convert.ToInt32(data["m_iNum"]);
table.m_sDec = Convert.ToString(data["m_sDec"]);
// Item ids use Convert.ToUInt32 and quantities use Convert.ToInt32. A nil field becomes 0 either
// way, and a negative item id throws OverflowException.
table.m_uiItem1 = Convert.ToUInt32(data["m_uiItem1"]);
table.m_iItemNum1 = Convert.ToInt32(data["m_iItemNum1"]);
table.m_uiItem2 = Convert.ToUInt32(data["m_uiItem2"]);
table.m_iItemNum2 = Convert.ToInt32(data["m_iItemNum2"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            // data still refers to the last row read; it is null only when the table had no
            // entries.
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            QuestLibrary o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static QuestLibrary Get(uint _id)
        {

            QuestLibrary o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表QuestLibrary中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , QuestLibrary> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , QuestLibrary> m_table = new Dictionary<uint , QuestLibrary>();
    }
