/*
 * Loads the Lua global table "Campaignchapter" into a static dictionary of Campaignchapter rows
 * keyed by uint id. Init reads four integer fields per row and copies m_viNeedStar and m_viReward
 * from one-based Lua lists into zero-based int arrays. IsHas, Get and GetAllTale then read the
 * shared m_table, which holds nothing until Init has run.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class Campaignchapter
    {
        public int m_iChapterName;
        public int m_iChapterDesc;
        public int m_iStartTheLevelID;
        public int m_iStarCount;
        public int[] m_viNeedStar;
        public int[] m_viReward;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("Campaignchapter");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                Campaignchapter meta_info = new Campaignchapter();
                // m_iChapterName and m_iChapterDesc are stored as ints through Convert.ToInt32,
                // and a nil field becomes 0.
                meta_info.m_iChapterName = Convert.ToInt32(meta["m_iChapterName"]);
                meta_info.m_iChapterDesc = Convert.ToInt32(meta["m_iChapterDesc"]);
                meta_info.m_iStartTheLevelID = Convert.ToInt32(meta["m_iStartTheLevelID"]);
                meta_info.m_iStarCount = Convert.ToInt32(meta["m_iStarCount"]);
                // A nil m_viNeedStar keeps the field null. Otherwise its length is the Lua table's
                // Length and each key k fills slot k-1, so {3, 6, 9} fills indices 0, 1 and 2.
                meta_info.m_viNeedStar =  (LuaTable)meta["m_viNeedStar"] == null ? null : new int[((LuaTable)meta["m_viNeedStar"]).Length];
                LuaDictTable luaDictTable_m_viNeedStar = null;
                if ((LuaTable)meta["m_viNeedStar"] != null)
                {
                    luaDictTable_m_viNeedStar = ((LuaTable)meta["m_viNeedStar"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viNeedStar_de in luaDictTable_m_viNeedStar)
                    {
                        meta_info.m_viNeedStar[Convert.ToInt32(meta_m_viNeedStar_de.Key) - 1] = Convert.ToInt32(meta_m_viNeedStar_de.Value);
                    }
                    luaDictTable_m_viNeedStar.Dispose();
                }
                meta_info.m_viReward =  (LuaTable)meta["m_viReward"] == null ? null : new int[((LuaTable)meta["m_viReward"]).Length];
                LuaDictTable luaDictTable_m_viReward = null;
                if ((LuaTable)meta["m_viReward"] != null)
                {
                    luaDictTable_m_viReward = ((LuaTable)meta["m_viReward"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viReward_de in luaDictTable_m_viReward)
                    {
                        // Values must be numeric: a number is rounded to the nearest integer, and
                        // non-numeric text throws FormatException.
                        meta_info.m_viReward[Convert.ToInt32(meta_m_viReward_de.Key) - 1] = Convert.ToInt32(meta_m_viReward_de.Value);
                    }
                    luaDictTable_m_viReward.Dispose();
                }
                // A repeated converted key overwrites the earlier chapter, and a negative key
                // throws OverflowException.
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
            Campaignchapter info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Logs an error for an unknown id and returns null instead of throwing.
        /// </summary>
        public static Campaignchapter Get(uint _id)
        {
            Campaignchapter info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表Campaignchapter中没找到 id = " + _id);
            }
            return info;
        }
        /// <summary>
        /// Hands back m_table itself, so edits made through it change later lookups.
        /// </summary>
        public static Dictionary<uint, Campaignchapter> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, Campaignchapter> m_table = new Dictionary<uint, Campaignchapter>();      
    }
