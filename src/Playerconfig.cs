/*
 * Copies each row of the Lua global table "Playerconfig" into a static dictionary of hero and
 * card-group pairs keyed by unsigned id, and answers lookups from it; until Init runs, every
 * lookup misses.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class Playerconfig
    {
        public int m_iHero;
public int m_iCardGroup;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Playerconfig",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                Playerconfig table = new Playerconfig();
                table.m_iHero = Convert.ToInt32(data["m_iHero"]);
table.m_iCardGroup = Convert.ToInt32(data["m_iCardGroup"]);

                // A negative key makes Convert.ToUInt32 throw OverflowException, and the remaining
                // rows are not loaded.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            Playerconfig o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static Playerconfig Get(uint _id)
        {

            Playerconfig o = null;
            // On a miss, Get logs the id and returns null, so callers must check the result; IsHas
            // tests presence without logging.
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表Playerconfig中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , Playerconfig> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , Playerconfig> m_table = new Dictionary<uint , Playerconfig>();
    }
