/*
 * Loads the Lua global table "TipsTable" into a static dictionary keyed by unsigned id, each row
 * pairing an unsigned language id with a note string. Lookups work once Init has run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class TipsTable
    {
        public uint m_uiLanguageID;
public string m_sNote;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("TipsTable",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                TipsTable table = new TipsTable();
                // m_uiLanguageID is only stored as a number here; nothing in this class resolves
                // it.
                table.m_uiLanguageID = Convert.ToUInt32(data["m_uiLanguageID"]);
// A nil note becomes an empty string through Convert.ToString.
table.m_sNote = Convert.ToString(data["m_sNote"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            TipsTable o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static TipsTable Get(uint _id)
        {

            TipsTable o = null;
            // A miss logs the id and returns null.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表TipsTable中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , TipsTable> GetAllTale()
        {
            // Returns the live map rather than a copy.
            return m_table;
        }

        private static Dictionary<uint , TipsTable> m_table = new Dictionary<uint , TipsTable>();
    }
