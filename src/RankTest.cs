/*
 * Loads the Lua global table "RankTest", whose rows carry a single rating, into a static
 * dictionary keyed by unsigned id, and answers presence checks and lookups from it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class RankTest
    {
        public int m_iRating;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("RankTest",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                RankTest table = new RankTest();
                // If the rating arrives as a double, Convert.ToInt32 rounds to the nearest integer
                // with halves going to even, so 1500.5 becomes 1500.
                table.m_iRating = Convert.ToInt32(data["m_iRating"]);

                // The row key is converted too, so keys must be non-negative numbers or numeric
                // strings within uint range; anything else throws.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            RankTest o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static RankTest Get(uint _id)
        {

            RankTest o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表RankTest中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , RankTest> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , RankTest> m_table = new Dictionary<uint , RankTest>();
    }
