/*
 * Reads the Lua global table "Shop" into a static dictionary keyed by unsigned id, one object per
 * shop entry. Each object holds integer codes for name, type, item, currency and amounts, plus an
 * item picture path and a description string. Init must run first; after that, IsHas, Get and
 * GetAllTale all read that one map.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class Shop
    {
        /// <summary>
        /// m_iName is an integer, not text, and is read with Convert.ToInt32 like the other numeric
        /// fields.
        /// </summary>
        public int m_iName;
public int m_iType;
public int m_iPoint;
public int m_iItem;
public string m_sItemPic;
public int m_iMoneyType;
public int m_iPay;
public int m_iGetPack;
public int m_iRecharge;
public int m_iGetDiamond;
public string m_sDec;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Shop",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                Shop table = new Shop();
                table.m_iName = Convert.ToInt32(data["m_iName"]);
table.m_iType = Convert.ToInt32(data["m_iType"]);
table.m_iPoint = Convert.ToInt32(data["m_iPoint"]);
table.m_iItem = Convert.ToInt32(data["m_iItem"]);
// The two string fields become empty strings when the Lua value is nil, and the integer fields
// become 0.
table.m_sItemPic = Convert.ToString(data["m_sItemPic"]);
table.m_iMoneyType = Convert.ToInt32(data["m_iMoneyType"]);
table.m_iPay = Convert.ToInt32(data["m_iPay"]);
table.m_iGetPack = Convert.ToInt32(data["m_iGetPack"]);
table.m_iRecharge = Convert.ToInt32(data["m_iRecharge"]);
table.m_iGetDiamond = Convert.ToInt32(data["m_iGetDiamond"]);
table.m_sDec = Convert.ToString(data["m_sDec"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            Shop o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static Shop Get(uint _id)
        {

            // A missing id returns null after logging, so callers should test IsHas first or check
            // for null.
            Shop o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表Shop中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , Shop> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , Shop> m_table = new Dictionary<uint , Shop>();
    }
