/*
 * Loads the Lua global table "RatingK" into a static dictionary keyed by unsigned id, each row
 * pairing an upper and a lower rating with a K value. Lookups by id work once Init has run.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class RatingK
    {
        public int m_iRatingUp;
public int m_iRatingDown;
public int m_iKValue;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("RatingK",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                RatingK table = new RatingK();
                // m_iRatingUp is read before m_iRatingDown, the reverse of the Down/Up order in
                // RatingDifference. Both go through Convert.ToInt32, so nil reads as 0.
                table.m_iRatingUp = Convert.ToInt32(data["m_iRatingUp"]);
table.m_iRatingDown = Convert.ToInt32(data["m_iRatingDown"]);
table.m_iKValue = Convert.ToInt32(data["m_iKValue"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            // IsHas is a silent check: use it before Get when a missing id is expected, since Get
            // logs an error on every miss.
            RatingK o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static RatingK Get(uint _id)
        {

            RatingK o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表RatingK中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , RatingK> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , RatingK> m_table = new Dictionary<uint , RatingK>();
    }
