/*
 * Loads the Lua global table "RatingLeisure" into a static dictionary keyed by unsigned id. Each
 * row holds hero, group and overall ratings plus AI-match and search-expansion settings. These
 * share field names with RatingLadder but live in a separate table and map. Init fills the map,
 * and IsHas, Get and GetAllTale read it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class RatingLeisure
    {
        public int m_iHeroRating;
public int m_iGroupRating;
public int m_iRating;
public int m_iAISec;
public int m_iAIRatio;
public int m_iAILevel;
public int m_iExpandSec;
public int m_iExpandValue;
public int m_iMatchRankUp;
public int m_iMatchRankDown;
public int m_iExpandSecPuLL;
public int m_iExpandLevel;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("RatingLeisure",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                RatingLeisure table = new RatingLeisure();
                // All twelve fields are integers read through Convert.ToInt32. A nil value becomes
                // 0, and a non-numeric string throws FormatException, which aborts the rest of
                // Init.
                table.m_iHeroRating = Convert.ToInt32(data["m_iHeroRating"]);
table.m_iGroupRating = Convert.ToInt32(data["m_iGroupRating"]);
table.m_iRating = Convert.ToInt32(data["m_iRating"]);
table.m_iAISec = Convert.ToInt32(data["m_iAISec"]);
table.m_iAIRatio = Convert.ToInt32(data["m_iAIRatio"]);
table.m_iAILevel = Convert.ToInt32(data["m_iAILevel"]);
table.m_iExpandSec = Convert.ToInt32(data["m_iExpandSec"]);
table.m_iExpandValue = Convert.ToInt32(data["m_iExpandValue"]);
table.m_iMatchRankUp = Convert.ToInt32(data["m_iMatchRankUp"]);
table.m_iMatchRankDown = Convert.ToInt32(data["m_iMatchRankDown"]);
table.m_iExpandSecPuLL = Convert.ToInt32(data["m_iExpandSecPuLL"]);
table.m_iExpandLevel = Convert.ToInt32(data["m_iExpandLevel"]);

                // Rows stored before such a failure stay in m_table, since nothing is rolled back.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            RatingLeisure o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static RatingLeisure Get(uint _id)
        {

            RatingLeisure o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表RatingLeisure中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , RatingLeisure> GetAllTale()
        {
            // Callers get the shared dictionary itself, and any change they make is visible to
            // every later Get.
            return m_table;
        }

        private static Dictionary<uint , RatingLeisure> m_table = new Dictionary<uint , RatingLeisure>();
    }
