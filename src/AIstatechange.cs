/*
 * Loads the rows of the Lua global table "AIstatechange" into a static dictionary keyed by uint id
 * and answers lookups from it. Init reads four integer fields per row and copies the m_viRange and
 * m_viTime lists from one-based Lua sequences into zero-based arrays. IsHas, Get and GetAllTale
 * then read the same m_table, which stays empty until Init has run.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class AIstatechange
    {
        public int m_iGroup;
        public int m_iCamp;
        public int m_iType;
        public int m_iAddOrSub;
        public int[] m_viRange;
        public int[] m_viTime;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("AIstatechange");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                AIstatechange meta_info = new AIstatechange();
                meta_info.m_iGroup = Convert.ToInt32(meta["m_iGroup"]);
                meta_info.m_iCamp = Convert.ToInt32(meta["m_iCamp"]);
                meta_info.m_iType = Convert.ToInt32(meta["m_iType"]);
                meta_info.m_iAddOrSub = Convert.ToInt32(meta["m_iAddOrSub"]);
                // A nil list stays null, so readers of m_viRange and m_viTime must tell a null
                // field apart from an empty array made from an empty Lua table.
                meta_info.m_viRange =  (LuaTable)meta["m_viRange"] == null ? null : new int[((LuaTable)meta["m_viRange"]).Length];
                LuaDictTable luaDictTable_m_viRange = null;
                if ((LuaTable)meta["m_viRange"] != null)
                {
                    luaDictTable_m_viRange = ((LuaTable)meta["m_viRange"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viRange_de in luaDictTable_m_viRange)
                    {
                        // Each key k writes slot k-1; for example, {10, 20, 30} fills indices 0 to
                        // 2. A string that is not a number makes Convert.ToInt32 throw
                        // FormatException.
                        meta_info.m_viRange[Convert.ToInt32(meta_m_viRange_de.Key) - 1] = Convert.ToInt32(meta_m_viRange_de.Value);
                    }
                    luaDictTable_m_viRange.Dispose();
                }
                meta_info.m_viTime =  (LuaTable)meta["m_viTime"] == null ? null : new int[((LuaTable)meta["m_viTime"]).Length];
                LuaDictTable luaDictTable_m_viTime = null;
                if ((LuaTable)meta["m_viTime"] != null)
                {
                    luaDictTable_m_viTime = ((LuaTable)meta["m_viTime"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viTime_de in luaDictTable_m_viTime)
                    {
                        meta_info.m_viTime[Convert.ToInt32(meta_m_viTime_de.Key) - 1] = Convert.ToInt32(meta_m_viTime_de.Value);
                    }
                    luaDictTable_m_viTime.Dispose();
                }
                // Convert.ToUInt32 turns the Lua key, typically a double such as 3.0, into id 3.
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
            AIstatechange info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        public static AIstatechange Get(uint _id)
        {
            AIstatechange info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表AIstatechange中没找到 id = " + _id);
            }
            return info;
        }
        /// <summary>
        /// Returns the live dictionary rather than a copy, so adding or removing entries through it
        /// changes what IsHas and Get see.
        /// </summary>
        public static Dictionary<uint, AIstatechange> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, AIstatechange> m_table = new Dictionary<uint, AIstatechange>();      
    }
