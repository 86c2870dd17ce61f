/*
 * Builds a static dictionary of ladder rows from the Lua global table "RatingLadder", keyed by
 * unsigned id. Each row mixes display strings (name, picture, effects) with integer settings for
 * rank and level, drops, AI matching, search expansion, rewards, rating bounds and protection.
 * Init reads every field by name from each row and must finish before IsHas, Get or GetAllTale
 * return anything. All three read the same static map.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class RatingLadder
    {
        public string m_sName;
public string m_sPicture;
public string m_sEffects;
public int m_iRank;
public int m_iLevel;
public int m_iDropRank;
public int m_iDropLevel;
public int m_iAISec;
public int m_iAIRatio;
public int m_iAILevel;
public int m_iAICounter;
public int m_iExpandSec;
public int m_iExpandValue;
public int m_iMatchRankUp;
public int m_iMatchRankDown;
public int m_iExpandSecPuLL;
public int m_iExpandLevel;
public int m_iLoseRewardTimes;
public int m_iRewardAILevel;
public int m_iRewardTimes;
public int m_iRatingMax;
public int m_iRatingMin;
public int m_iRankProtect;
public int m_iSeasonRewards;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("RatingLadder",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                RatingLadder table = new RatingLadder();
                // The three strings go through Convert.ToString, so a nil entry is stored as an
                // empty string. All other fields use Convert.ToInt32, and a nil entry becomes 0.
                table.m_sName = Convert.ToString(data["m_sName"]);
table.m_sPicture = Convert.ToString(data["m_sPicture"]);
table.m_sEffects = Convert.ToString(data["m_sEffects"]);
// Each field name here must match the Lua key exactly, including case. m_iExpandSecPuLL is looked
// up with that exact spelling, and a mismatch yields 0 rather than an error.
table.m_iRank = Convert.ToInt32(data["m_iRank"]);
table.m_iLevel = Convert.ToInt32(data["m_iLevel"]);
table.m_iDropRank = Convert.ToInt32(data["m_iDropRank"]);
table.m_iDropLevel = Convert.ToInt32(data["m_iDropLevel"]);
table.m_iAISec = Convert.ToInt32(data["m_iAISec"]);
table.m_iAIRatio = Convert.ToInt32(data["m_iAIRatio"]);
table.m_iAILevel = Convert.ToInt32(data["m_iAILevel"]);
table.m_iAICounter = Convert.ToInt32(data["m_iAICounter"]);
table.m_iExpandSec = Convert.ToInt32(data["m_iExpandSec"]);
table.m_iExpandValue = Convert.ToInt32(data["m_iExpandValue"]);
table.m_iMatchRankUp = Convert.ToInt32(data["m_iMatchRankUp"]);
table.m_iMatchRankDown = Convert.ToInt32(data["m_iMatchRankDown"]);
table.m_iExpandSecPuLL = Convert.ToInt32(data["m_iExpandSecPuLL"]);
table.m_iExpandLevel = Convert.ToInt32(data["m_iExpandLevel"]);
table.m_iLoseRewardTimes = Convert.ToInt32(data["m_iLoseRewardTimes"]);
table.m_iRewardAILevel = Convert.ToInt32(data["m_iRewardAILevel"]);
table.m_iRewardTimes = Convert.ToInt32(data["m_iRewardTimes"]);
table.m_iRatingMax = Convert.ToInt32(data["m_iRatingMax"]);
table.m_iRatingMin = Convert.ToInt32(data["m_iRatingMin"]);
table.m_iRankProtect = Convert.ToInt32(data["m_iRankProtect"]);
table.m_iSeasonRewards = Convert.ToInt32(data["m_iSeasonRewards"]);

                // Convert.ToUInt32 throws for a negative or non-numeric key. That ends Init
                // partway, with earlier rows already stored.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            RatingLadder o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static RatingLadder Get(uint _id)
        {

            RatingLadder o = null;
            // A miss logs the id, so a null return here always comes with a console error.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表RatingLadder中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , RatingLadder> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , RatingLadder> m_table = new Dictionary<uint , RatingLadder>();
    }
