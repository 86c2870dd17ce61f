/*
 * Loads the Lua global table "Sign" into a static dictionary keyed by unsigned id. Each row keeps
 * the start and end date and time as raw strings, along with a next-day value and an item id with
 * its quantity. Nothing here parses the date or time strings, so their format is whatever the Lua
 * data holds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class Sign
    {
        public string m_sStartDate;
public string m_sStartTime;
public string m_sEndDate;
public string m_sEndTime;
public int m_iTheNextDay;
public uint m_uiItemId;
public int m_iItemNum;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Sign",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                Sign table = new Sign();
                // Missing date or time fields become empty strings, which callers must handle
                // before parsing.
                table.m_sStartDate = Convert.ToString(data["m_sStartDate"]);
table.m_sStartTime = Convert.ToString(data["m_sStartTime"]);
table.m_sEndDate = Convert.ToString(data["m_sEndDate"]);
table.m_sEndTime = Convert.ToString(data["m_sEndTime"]);
table.m_iTheNextDay = Convert.ToInt32(data["m_iTheNextDay"]);
// m_uiItemId is unsigned, so a negative id in the data makes Convert.ToUInt32 throw
// OverflowException, while m_iItemNum accepts negatives.
table.m_uiItemId = Convert.ToUInt32(data["m_uiItemId"]);
table.m_iItemNum = Convert.ToInt32(data["m_iItemNum"]);

                // Keys that convert to the same uint overwrite earlier rows.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            Sign o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static Sign Get(uint _id)
        {

            Sign o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表Sign中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , Sign> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , Sign> m_table = new Dictionary<uint , Sign>();
    }
