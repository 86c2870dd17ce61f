/*
 * Reads the Lua global table "RatingDifference" into a static dictionary keyed by unsigned id.
 * Each row stores a lower and an upper rating difference along with a negative and a positive
 * value. Lookup here is by id only, so matching a difference against the Down/Up bounds is left to
 * the caller, for example by walking GetAllTale().
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class RatingDifference
    {
        public int m_iRatingDifferenceDown;
public int m_iRatingDifferenceUp;
public int m_iNegative;
public int m_iPositive;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("RatingDifference",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                RatingDifference table = new RatingDifference();
                // Numeric fields missing from a row read as 0, so a row lacking
                // m_iRatingDifferenceUp gets an upper bound of 0.
                table.m_iRatingDifferenceDown = Convert.ToInt32(data["m_iRatingDifferenceDown"]);
table.m_iRatingDifferenceUp = Convert.ToInt32(data["m_iRatingDifferenceUp"]);
table.m_iNegative = Convert.ToInt32(data["m_iNegative"]);
table.m_iPositive = Convert.ToInt32(data["m_iPositive"]);

                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            RatingDifference o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static RatingDifference Get(uint _id)
        {

            RatingDifference o = null;
            // An unknown id logs an error and yields null, including any id that Init did not
            // load.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表RatingDifference中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , RatingDifference> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , RatingDifference> m_table = new Dictionary<uint , RatingDifference>();
    }
