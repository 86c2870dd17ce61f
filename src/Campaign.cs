/*
 * Builds the static Campaign lookup from the Lua global table "Campaign", storing one Campaign
 * object per Lua row under the row's uint key. Init copies the scalar fields with Convert.ToInt32
 * or Convert.ToString. It turns each of the seven list fields, four of ints and three of strings,
 * from one-based Lua sequences into zero-based arrays. m_iLevelID and m_iNextLevelID are plain
 * ints read from the row; nothing in this code links rows to each other. IsHas, Get and GetAllTale
 * read the same m_table, which is empty until Init has run.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class Campaign
    {
        public int m_iPlayer;
        public int m_iWinMode;
        public int[] m_viPlayerExCard;
        public int m_iAi;
        public int[] m_viAiExCard;
        public int m_iFirst;
        public int m_iskip;
        public string m_sIntroPic;
        public int[] m_viOpenCard;
        public int[] m_viDialogue;
        public int m_iLevelID;
        public string[] m_vsStar1;
        public string[] m_vsStar2;
        public string[] m_vsStar3;
        public int m_iNextLevelID;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("Campaign");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                Campaign meta_info = new Campaign();
                // Missing scalar fields read as 0 because Convert.ToInt32 maps null to zero, and a
                // Lua number such as 3.0 converts to 3.
                meta_info.m_iPlayer = Convert.ToInt32(meta["m_iPlayer"]);
                meta_info.m_iWinMode = Convert.ToInt32(meta["m_iWinMode"]);
                // A nil m_viPlayerExCard stays null. Otherwise the array takes the Lua table's
                // Length, and each key k fills slot k-1.
                meta_info.m_viPlayerExCard =  (LuaTable)meta["m_viPlayerExCard"] == null ? null : new int[((LuaTable)meta["m_viPlayerExCard"]).Length];
                LuaDictTable luaDictTable_m_viPlayerExCard = null;
                if ((LuaTable)meta["m_viPlayerExCard"] != null)
                {
                    luaDictTable_m_viPlayerExCard = ((LuaTable)meta["m_viPlayerExCard"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viPlayerExCard_de in luaDictTable_m_viPlayerExCard)
                    {
                        // For a list {2001, 2002}, keys 1 and 2 fill indices 0 and 1, while a key
                        // past the Lua Length throws IndexOutOfRangeException.
                        meta_info.m_viPlayerExCard[Convert.ToInt32(meta_m_viPlayerExCard_de.Key) - 1] = Convert.ToInt32(meta_m_viPlayerExCard_de.Value);
                    }
                    luaDictTable_m_viPlayerExCard.Dispose();
                }
                meta_info.m_iAi = Convert.ToInt32(meta["m_iAi"]);
                // m_viAiExCard is filled by the same pattern, with its length taken from its own
                // Lua table.
                meta_info.m_viAiExCard =  (LuaTable)meta["m_viAiExCard"] == null ? null : new int[((LuaTable)meta["m_viAiExCard"]).Length];
                LuaDictTable luaDictTable_m_viAiExCard = null;
                if ((LuaTable)meta["m_viAiExCard"] != null)
                {
                    luaDictTable_m_viAiExCard = ((LuaTable)meta["m_viAiExCard"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viAiExCard_de in luaDictTable_m_viAiExCard)
                    {
                        meta_info.m_viAiExCard[Convert.ToInt32(meta_m_viAiExCard_de.Key) - 1] = Convert.ToInt32(meta_m_viAiExCard_de.Value);
                    }
                    luaDictTable_m_viAiExCard.Dispose();
                }
                meta_info.m_iFirst = Convert.ToInt32(meta["m_iFirst"]);
                meta_info.m_iskip = Convert.ToInt32(meta["m_iskip"]);
                // Convert.ToString returns an empty string for a nil m_sIntroPic, so the field is
                // not null after loading.
                meta_info.m_sIntroPic = Convert.ToString(meta["m_sIntroPic"]);
                // m_viOpenCard and m_viDialogue below use the same one-based to zero-based copy.
                // Their values go through Convert.ToInt32, so non-numeric text throws
                // FormatException.
                meta_info.m_viOpenCard =  (LuaTable)meta["m_viOpenCard"] == null ? null : new int[((LuaTable)meta["m_viOpenCard"]).Length];
                LuaDictTable luaDictTable_m_viOpenCard = null;
                if ((LuaTable)meta["m_viOpenCard"] != null)
                {
                    luaDictTable_m_viOpenCard = ((LuaTable)meta["m_viOpenCard"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viOpenCard_de in luaDictTable_m_viOpenCard)
                    {
                        meta_info.m_viOpenCard[Convert.ToInt32(meta_m_viOpenCard_de.Key) - 1] = Convert.ToInt32(meta_m_viOpenCard_de.Value);
                    }
                    luaDictTable_m_viOpenCard.Dispose();
                }
                meta_info.m_viDialogue =  (LuaTable)meta["m_viDialogue"] == null ? null : new int[((LuaTable)meta["m_viDialogue"]).Length];
                LuaDictTable luaDictTable_m_viDialogue = null;
                if ((LuaTable)meta["m_viDialogue"] != null)
                {
                    luaDictTable_m_viDialogue = ((LuaTable)meta["m_viDialogue"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_viDialogue_de in luaDictTable_m_viDialogue)
                    {
                        meta_info.m_viDialogue[Convert.ToInt32(meta_m_viDialogue_de.Key) - 1] = Convert.ToInt32(meta_m_viDialogue_de.Value);
                    }
                    luaDictTable_m_viDialogue.Dispose();
                }
                meta_info.m_iLevelID = Convert.ToInt32(meta["m_iLevelID"]);
                // The three star lists are string arrays, and each Lua entry passes through
                // Convert.ToString, so a number 10 is stored as "10".
                meta_info.m_vsStar1 =  (LuaTable)meta["m_vsStar1"] == null ? null : new string[((LuaTable)meta["m_vsStar1"]).Length];
                LuaDictTable luaDictTable_m_vsStar1 = null;
                if ((LuaTable)meta["m_vsStar1"] != null)
                {
                    luaDictTable_m_vsStar1 = ((LuaTable)meta["m_vsStar1"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_vsStar1_de in luaDictTable_m_vsStar1)
                    {
                        meta_info.m_vsStar1[Convert.ToInt32(meta_m_vsStar1_de.Key) - 1] = Convert.ToString(meta_m_vsStar1_de.Value);
                    }
                    luaDictTable_m_vsStar1.Dispose();
                }
                meta_info.m_vsStar2 =  (LuaTable)meta["m_vsStar2"] == null ? null : new string[((LuaTable)meta["m_vsStar2"]).Length];
                LuaDictTable luaDictTable_m_vsStar2 = null;
                if ((LuaTable)meta["m_vsStar2"] != null)
                {
                    luaDictTable_m_vsStar2 = ((LuaTable)meta["m_vsStar2"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_vsStar2_de in luaDictTable_m_vsStar2)
                    {
                        meta_info.m_vsStar2[Convert.ToInt32(meta_m_vsStar2_de.Key) - 1] = Convert.ToString(meta_m_vsStar2_de.Value);
                    }
                    luaDictTable_m_vsStar2.Dispose();
                }
                // m_vsStar3 is filled like m_vsStar1 and m_vsStar2. A nil list stays null, unlike
                // the scalar strings, which become empty.
                meta_info.m_vsStar3 =  (LuaTable)meta["m_vsStar3"] == null ? null : new string[((LuaTable)meta["m_vsStar3"]).Length];
                LuaDictTable luaDictTable_m_vsStar3 = null;
                if ((LuaTable)meta["m_vsStar3"] != null)
                {
                    luaDictTable_m_vsStar3 = ((LuaTable)meta["m_vsStar3"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_vsStar3_de in luaDictTable_m_vsStar3)
                    {
                        meta_info.m_vsStar3[Convert.ToInt32(meta_m_vsStar3_de.Key) - 1] = Convert.ToString(meta_m_vsStar3_de.Value);
                    }
                    luaDictTable_m_vsStar3.Dispose();
                }
                meta_info.m_iNextLevelID = Convert.ToInt32(meta["m_iNextLevelID"]);
                // A duplicate converted key keeps only the last row read. Because m_table is never
                // cleared, a second Init merges with the first load.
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
        /// Checks presence without logging, unlike Get.
        /// </summary>
        public static bool IsHas( uint _id)
        {
            Campaign info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// On a miss TryGetValue sets info to null, so the error is logged and null returned, and
        /// callers must check before reading fields.
        /// </summary>
        public static Campaign Get(uint _id)
        {
            Campaign info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表Campaign中没找到 id = " + _id);
            }
            return info;
        }
        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made through it reach every later
        /// lookup.
        /// </summary>
        public static Dictionary<uint, Campaign> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, Campaign> m_table = new Dictionary<uint, Campaign>();      
    }
