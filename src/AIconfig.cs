/*
 * Loads the Lua global table "AIconfig" into a static dictionary of AIconfig rows keyed by uint
 * id, and answers lookups from it. Init walks each Lua row, copies its scalar fields with
 * Convert.ToInt32, turns its m_viState list into a zero-based int array, and stores the row under
 * its converted key. IsHas, Get and GetAllTale only read the shared m_table. Init must therefore
 * have run, against a Lua state that already holds the table, before any lookup finds rows.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class AIconfig
    {
        public int m_iJob;
        public int m_iCardPack;
        public int m_iLevel;
        public int m_iSelfPropertyInc;
        public int m_iSelfPropertyDec;
        public int m_iEnemyPropertyInc;
        public int m_iEnemyPropertyDec;
        public int[] m_viState;
        public int m_iScriptId;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("AIconfig");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                AIconfig meta_info = new AIconfig();
                meta_info.m_iJob = Convert.ToInt32(meta["m_iJob"]);
                meta_info.m_iCardPack = Convert.ToInt32(meta["m_iCardPack"]);
                meta_info.m_iLevel = Convert.ToInt32(meta["m_iLevel"]);
                meta_info.m_iSelfPropertyInc = Convert.ToInt32(meta["m_iSelfPropertyInc"]);
                meta_info.m_iSelfPropertyDec = Convert.ToInt32(meta["m_iSelfPropertyDec"]);
                meta_info.m_iEnemyPropertyInc = Convert.ToInt32(meta["m_iEnemyPropertyInc"]);
                meta_info.m_iEnemyPropertyDec = Convert.ToInt32(meta["m_iEnemyPropertyDec"]);
                // The array is sized by the Lua table's Length, and each key k fills slot k-1: a
                // Lua list {4, 6} has keys 1 and 2 and becomes new int[] {4, 6}. A missing
                // m_viState leaves the field null rather than empty.
                meta_info.m_viState =  (LuaTable)meta["m_viState"] == null ? null : new int[((LuaTable)meta["m_viState"]).Length];
                LuaDictTable luaDictTable_m_viState = null;
                if ((LuaTable)meta["m_viState"] != null)
                {
                    luaDictTable_m_viState = ((LuaTable)meta["m_viState"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viState_de in luaDictTable_m_viState)
                    {
                        meta_info.m_viState[Convert.ToInt32(meta_m_viState_de.Key) - 1] = Convert.ToInt32(meta_m_viState_de.Value);
                    }
                    luaDictTable_m_viState.Dispose();
                }
                meta_info.m_iScriptId = Convert.ToInt32(meta["m_iScriptId"]);
                // Keys are converted to uint, so a negative key throws OverflowException. A
                // repeated key, or a second Init, overwrites the earlier row because m_table is
                // never cleared.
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
            AIconfig info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        public static AIconfig Get(uint _id)
        {
            AIconfig info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表AIconfig中没找到 id = " + _id);
            }
            return info;
        }
        public static Dictionary<uint, AIconfig> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, AIconfig> m_table = new Dictionary<uint, AIconfig>();      
    }
