/*
 * Loads the Lua global table "PrecalculateTable" into a static id-keyed dictionary of rows, each
 * holding a priority and three strings, and answers presence checks and lookups from it once Init
 * has run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class PrecalculateTable
    {
        public int m_iPriority;
public string m_sTip;
public string m_sResourcePath;
public string m_sNote;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("PrecalculateTable",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                PrecalculateTable table = new PrecalculateTable();
                // A missing numeric field reads as 0, because Convert.ToInt32 maps null to 0.
                table.m_iPriority = Convert.ToInt32(data["m_iPriority"]);
// Convert.ToString turns a nil field into an empty string rather than null.
table.m_sTip = Convert.ToString(data["m_sTip"]);
table.m_sResourcePath = Convert.ToString(data["m_sResourcePath"]);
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

            PrecalculateTable o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static PrecalculateTable Get(uint _id)
        {

            PrecalculateTable o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表PrecalculateTable中没找到 id = " + _id );
            }
            return o;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing entries through it
        /// changes what IsHas and Get see.
        /// </summary>
        public static Dictionary<uint , PrecalculateTable> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , PrecalculateTable> m_table = new Dictionary<uint , PrecalculateTable>();
    }
