/*
 * Turns the Lua global table "ArenaReward" into ArenaReward rows kept in a static dictionary keyed
 * by uint id. Each row carries an image name string and three int lists, m_viPack,
 * m_viCoinOrRunedust and m_viCard. Each list is copied from a one-based Lua sequence into a
 * zero-based array. Init must run once the Lua state holds the table, after which IsHas, Get and
 * GetAllTale read the same m_table.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class ArenaReward
    {
        public string m_sImg;
        public int[] m_viPack;
        public int[] m_viCoinOrRunedust;
        public int[] m_viCard;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("ArenaReward");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                ArenaReward meta_info = new ArenaReward();
                // Convert.ToString on a nil field returns an empty string rather than null, so
                // m_sImg is not null after loading.
                meta_info.m_sImg = Convert.ToString(meta["m_sImg"]);
                // A nil list becomes null. Otherwise the array takes the Lua Length and is filled
                // by key, so the three lists can differ in length from row to row.
                meta_info.m_viPack =  (LuaTable)meta["m_viPack"] == null ? null : new int[((LuaTable)meta["m_viPack"]).Length];
                LuaDictTable luaDictTable_m_viPack = null;
                if ((LuaTable)meta["m_viPack"] != null)
                {
                    luaDictTable_m_viPack = ((LuaTable)meta["m_viPack"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viPack_de in luaDictTable_m_viPack)
                    {
                        // Key 1 lands in index 0, and a key above the Lua Length throws
                        // IndexOutOfRangeException, so each list must be a sequence keyed 1 to its
                        // length.
                        meta_info.m_viPack[Convert.ToInt32(meta_m_viPack_de.Key) - 1] = Convert.ToInt32(meta_m_viPack_de.Value);
                    }
                    luaDictTable_m_viPack.Dispose();
                }
                meta_info.m_viCoinOrRunedust =  (LuaTable)meta["m_viCoinOrRunedust"] == null ? null : new int[((LuaTable)meta["m_viCoinOrRunedust"]).Length];
                LuaDictTable luaDictTable_m_viCoinOrRunedust = null;
                if ((LuaTable)meta["m_viCoinOrRunedust"] != null)
                {
                    luaDictTable_m_viCoinOrRunedust = ((LuaTable)meta["m_viCoinOrRunedust"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viCoinOrRunedust_de in luaDictTable_m_viCoinOrRunedust)
                    {
                        meta_info.m_viCoinOrRunedust[Convert.ToInt32(meta_m_viCoinOrRunedust_de.Key) - 1] = Convert.ToInt32(meta_m_viCoinOrRunedust_de.Value);
                    }
                    luaDictTable_m_viCoinOrRunedust.Dispose();
                }
                meta_info.m_viCard =  (LuaTable)meta["m_viCard"] == null ? null : new int[((LuaTable)meta["m_viCard"]).Length];
                LuaDictTable luaDictTable_m_viCard = null;
                if ((LuaTable)meta["m_viCard"] != null)
                {
                    luaDictTable_m_viCard = ((LuaTable)meta["m_viCard"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viCard_de in luaDictTable_m_viCard)
                    {
                        meta_info.m_viCard[Convert.ToInt32(meta_m_viCard_de.Key) - 1] = Convert.ToInt32(meta_m_viCard_de.Value);
                    }
                    luaDictTable_m_viCard.Dispose();
                }
                // Later rows with the same converted key overwrite earlier ones, and a negative
                // key makes Convert.ToUInt32 throw OverflowException.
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
            ArenaReward info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null after logging when the id is absent, so callers that use the result without
        /// first calling IsHas need a null check.
        /// </summary>
        public static ArenaReward Get(uint _id)
        {
            ArenaReward info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表ArenaReward中没找到 id = " + _id);
            }
            return info;
        }
        public static Dictionary<uint, ArenaReward> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, ArenaReward> m_table = new Dictionary<uint, ArenaReward>();      
    }
