/*
 * Builds the static AIscript lookup from the Lua global table "AIscript": Init turns every Lua row
 * into an AIscript object and files it in m_table under its uint key. Each row has three parallel
 * groups, each made of a camp, a type and a range list, plus an m_viPlay list. Every list is
 * copied from a one-based Lua sequence into a zero-based C# array. The query methods only read
 * m_table, so they find nothing until Init has run against a Lua state that already defines the
 * table.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class AIscript
    {
        public int m_iGroup;
        public int m_iChapter;
        public int m_iCamp1;
        public int m_iType1;
        public int[] m_viRange1;
        public int m_iCamp2;
        public int m_iType2;
        public int[] m_viRange2;
        public int m_iCamp3;
        public int m_iType3;
        public int[] m_viRange3;
        public int[] m_viPlay;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("AIscript");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                AIscript meta_info = new AIscript();
                // Convert.ToInt32 turns a nil field into 0 and rounds a Lua number to the nearest
                // integer, with halves going to the even value, so 2.5 is stored as 2.
                meta_info.m_iGroup = Convert.ToInt32(meta["m_iGroup"]);
                meta_info.m_iChapter = Convert.ToInt32(meta["m_iChapter"]);
                meta_info.m_iCamp1 = Convert.ToInt32(meta["m_iCamp1"]);
                meta_info.m_iType1 = Convert.ToInt32(meta["m_iType1"]);
                // A nil m_viRange1 leaves the field null. Otherwise the array length comes from
                // the Lua table's Length, and the loop below needs every key to lie between 1 and
                // that length.
                meta_info.m_viRange1 =  (LuaTable)meta["m_viRange1"] == null ? null : new int[((LuaTable)meta["m_viRange1"]).Length];
                LuaDictTable luaDictTable_m_viRange1 = null;
                if ((LuaTable)meta["m_viRange1"] != null)
                {
                    luaDictTable_m_viRange1 = ((LuaTable)meta["m_viRange1"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viRange1_de in luaDictTable_m_viRange1)
                    {
                        // Subtracting one maps Lua's first index to C#'s first: key 3 with value
                        // 12 sets m_viRange1[2] = 12.
                        meta_info.m_viRange1[Convert.ToInt32(meta_m_viRange1_de.Key) - 1] = Convert.ToInt32(meta_m_viRange1_de.Value);
                    }
                    luaDictTable_m_viRange1.Dispose();
                }
                meta_info.m_iCamp2 = Convert.ToInt32(meta["m_iCamp2"]);
                meta_info.m_iType2 = Convert.ToInt32(meta["m_iType2"]);
                meta_info.m_viRange2 =  (LuaTable)meta["m_viRange2"] == null ? null : new int[((LuaTable)meta["m_viRange2"]).Length];
                LuaDictTable luaDictTable_m_viRange2 = null;
                if ((LuaTable)meta["m_viRange2"] != null)
                {
                    luaDictTable_m_viRange2 = ((LuaTable)meta["m_viRange2"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viRange2_de in luaDictTable_m_viRange2)
                    {
                        meta_info.m_viRange2[Convert.ToInt32(meta_m_viRange2_de.Key) - 1] = Convert.ToInt32(meta_m_viRange2_de.Value);
                    }
                    luaDictTable_m_viRange2.Dispose();
                }
                meta_info.m_iCamp3 = Convert.ToInt32(meta["m_iCamp3"]);
                meta_info.m_iType3 = Convert.ToInt32(meta["m_iType3"]);
                meta_info.m_viRange3 =  (LuaTable)meta["m_viRange3"] == null ? null : new int[((LuaTable)meta["m_viRange3"]).Length];
                LuaDictTable luaDictTable_m_viRange3 = null;
                if ((LuaTable)meta["m_viRange3"] != null)
                {
                    luaDictTable_m_viRange3 = ((LuaTable)meta["m_viRange3"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viRange3_de in luaDictTable_m_viRange3)
                    {
                        meta_info.m_viRange3[Convert.ToInt32(meta_m_viRange3_de.Key) - 1] = Convert.ToInt32(meta_m_viRange3_de.Value);
                    }
                    luaDictTable_m_viRange3.Dispose();
                }
                // m_viPlay is filled the same way as the three range lists. Because each slot is
                // chosen by key, entries that arrive out of order still land in their own slots.
                meta_info.m_viPlay =  (LuaTable)meta["m_viPlay"] == null ? null : new int[((LuaTable)meta["m_viPlay"]).Length];
                LuaDictTable luaDictTable_m_viPlay = null;
                if ((LuaTable)meta["m_viPlay"] != null)
                {
                    luaDictTable_m_viPlay = ((LuaTable)meta["m_viPlay"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viPlay_de in luaDictTable_m_viPlay)
                    {
                        meta_info.m_viPlay[Convert.ToInt32(meta_m_viPlay_de.Key) - 1] = Convert.ToInt32(meta_m_viPlay_de.Value);
                    }
                    luaDictTable_m_viPlay.Dispose();
                }
                // A repeated key replaces the earlier row without warning. Since m_table is never
                // cleared, calling Init again merges into the rows already loaded.
                m_table[Convert.ToUInt32(meta_de.Key)] = meta_info;
            }
            if (meta != null)
            {
                meta.Dispose();
            }
            luaTable.Dispose();
            luaDictTable.Dispose();
        }
 
        /// <summary>
        /// Reports presence only and does not log, so it suits probing ids that may not exist
        /// before calling Get.
        /// </summary>
        public static bool IsHas( uint _id)
        {
            AIscript info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// On a miss TryGetValue leaves info null, so the caller gets null after the error is
        /// logged and must check for it.
        /// </summary>
        public static AIscript Get(uint _id)
        {
            AIscript info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表AIscript中没找到 id = " + _id);
            }
            return info;
        }
        public static Dictionary<uint, AIscript> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, AIscript> m_table = new Dictionary<uint, AIscript>();      
    }
