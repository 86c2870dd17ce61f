/*
 * Reads the Lua global table "SoundConfig" into a static dictionary keyed by unsigned id, each row
 * holding three unsigned values for bubble click, appear and screen. Lookups work once Init has
 * run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class SoundConfig
    {
        public uint m_uiBubbleClick;
public uint m_uiBubbleAppear;
public uint m_uiBubbleScreen;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("SoundConfig",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                SoundConfig table = new SoundConfig();
                // All three fields use Convert.ToUInt32. A nil gives 0, while a negative number or
                // non-numeric string throws and stops Init at this row.
                table.m_uiBubbleClick = Convert.ToUInt32(data["m_uiBubbleClick"]);
table.m_uiBubbleAppear = Convert.ToUInt32(data["m_uiBubbleAppear"]);
table.m_uiBubbleScreen = Convert.ToUInt32(data["m_uiBubbleScreen"]);

                // Rows processed before a failing row stay in m_table.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            SoundConfig o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static SoundConfig Get(uint _id)
        {

            SoundConfig o = null;
            // On a miss, Get logs the id and returns null rather than throwing.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表SoundConfig中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , SoundConfig> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , SoundConfig> m_table = new Dictionary<uint , SoundConfig>();
    }
