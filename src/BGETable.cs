/*
 * Loads the Lua global table "BGETable" into a static dictionary of BGETable rows keyed by uint
 * id. Init reads the string fields and m_uiClassID, and copies m_vsPrefabName from a one-based Lua
 * list into a zero-based string array. The lookup methods then read from the same m_table.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using LuaInterface;

    public class BGETable
    {
        public string m_sRemarks;
        public uint m_uiClassID;
        public string m_sName;
        public string[] m_vsPrefabName;
        public string m_sTrueName;

        public static void Init()
        {
            LuaTable luaTable = LuaManager.GetInstance().GetLuaState().GetTable("BGETable");
            LuaDictTable luaDictTable = luaTable.ToDictTable();
            LuaTable meta = null;

            foreach (System.Collections.DictionaryEntry meta_de in luaDictTable)
            {
                meta = (LuaTable)meta_de.Value;
                BGETable meta_info = new BGETable();
                meta_info.m_sRemarks = Convert.ToString(meta["m_sRemarks"]);
                // m_uiClassID is unsigned, so a negative value in a row throws OverflowException
                // and aborts Init.
                meta_info.m_uiClassID = Convert.ToUInt32(meta["m_uiClassID"]);
                meta_info.m_sName = Convert.ToString(meta["m_sName"]);
                // A nil prefab list leaves the field null. Otherwise key k sets slot k-1, so {"a",
                // "b"} becomes an array holding "a" then "b".
                meta_info.m_vsPrefabName =  (LuaTable)meta["m_vsPrefabName"] == null ? null : new string[((LuaTable)meta["m_vsPrefabName"]).Length];
                LuaDictTable luaDictTable_m_vsPrefabName = null;
                if ((LuaTable)meta["m_vsPrefabName"] != null)
                {
                    luaDictTable_m_vsPrefabName = ((LuaTable)meta["m_vsPrefabName"]).ToDictTable();
                    foreach (System.Collections.DictionaryEntry meta_m_vsPrefabName_de in luaDictTable_m_vsPrefabName)
                    {
                        // Convert.ToString stores numbers as text, so a Lua entry 5 is kept as
                        // "5".
                        meta_info.m_vsPrefabName[Convert.ToInt32(meta_m_vsPrefabName_de.Key) - 1] = Convert.ToString(meta_m_vsPrefabName_de.Value);
                    }
                    luaDictTable_m_vsPrefabName.Dispose();
                }
                meta_info.m_sTrueName = Convert.ToString(meta["m_sTrueName"]);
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
            BGETable info = null;
            if (m_table.TryGetValue(_id, out info))
            {
                return true;
            }
            return false;
        }
        public static BGETable Get(uint _id)
        {
            BGETable info = null;
            if (!m_table.TryGetValue(_id, out info))
            {
                Debug.LogError("在表BGETable中没找到 id = " + _id);
            }
            return info;
        }
        /// <summary>
        /// Returns the shared dictionary itself, so edits made through it affect IsHas and Get.
        /// </summary>
        public static Dictionary<uint, BGETable> GetAllTale()
        {
            return m_table;
        }
        static Dictionary<uint, BGETable> m_table = new Dictionary<uint, BGETable>();      
    }
