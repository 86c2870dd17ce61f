/*
 * Reads the Lua global table "AnouncementTable" into a static uint-keyed dictionary, where each
 * row holds an interval and a list of language ids. Init copies that list from its one-based Lua
 * form into a zero-based int array, and the lookup methods then read from the shared m_table.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class AnouncementTable
    {
        public int m_iRandomInterval;
        public int[] m_viRandomLangID;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("AnouncementTable");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                AnouncementTable meta_info = new AnouncementTable();
                meta_info.m_iRandomInterval = Convert.ToInt32(meta["m_iRandomInterval"]);
                // The array length comes from the Lua table's Length. A row with {101, 102} gives
                // m_viRandomLangID[0] = 101 and [1] = 102, and a row without the field keeps null.
                meta_info.m_viRandomLangID =  (LuaTable)meta["m_viRandomLangID"] == null ? null : new int[((LuaTable)meta["m_viRandomLangID"]).Length];
                LuaDictTable luaDictTable_m_viRandomLangID = null;
                if ((LuaTable)meta["m_viRandomLangID"] != null)
                {
                    luaDictTable_m_viRandomLangID = ((LuaTable)meta["m_viRandomLangID"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viRandomLangID_de in luaDictTable_m_viRandomLangID)
                    {
                        meta_info.m_viRandomLangID[Convert.ToInt32(meta_m_viRandomLangID_de.Key) - 1] = Convert.ToInt32(meta_m_viRandomLangID_de.Value);
                    }
                    luaDictTable_m_viRandomLangID.Dispose();
                }
                m_table[Convert.ToUInt32(meta_de.Key)] = meta_info;
            }
            if (meta != null)
            {
                meta.Dispose();
            }
            luaTable.Dispose();
            luaDictTable.Dispose();
        }
 
        public static bool IsHas( uint _id)
        {
            AnouncementTable info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Logs an error and returns null for an unknown id, so IsHas is the quiet check when
        /// absence is expected.
        /// </summary>
        public static AnouncementTable Get(uint _id)
        {
            AnouncementTable info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表AnouncementTable中没找到 id = " + _id);
            }
            return info;
        }
        /// <summary>
        /// Hands out m_table itself, so changes made through it are seen by every later lookup.
        /// </summary>
        public static Dictionary<uint, AnouncementTable> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, AnouncementTable> m_table = new Dictionary<uint, AnouncementTable>();      
    }
