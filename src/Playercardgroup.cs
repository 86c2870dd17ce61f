/*
 * Loads the Lua global table "Playercardgroup" into a static dictionary of row objects keyed by
 * unsigned id, then answers lookups from it. Init must run before IsHas, Get or GetAllTale,
 * because m_table starts empty and only Init fills it. Each Lua row becomes one object, and its
 * nested m_viSequence list is copied into a zero-based int array.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LuaInterface;
public class Playercardgroup
    {
        public int m_iGroup;
public int m_iCard;
/// <summary>
/// Null when the row has no m_viSequence table. Otherwise the array is sized to that Lua table's
/// Length, and any index no key fills keeps the default 0.
/// </summary>
public int[] m_viSequence;
public int m_iDiscard;


        public static void Init()
        {
            LuaTable t = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Playercardgroup",true);
            LuaDictTable dictionary = t.ToDictTable();
            LuaTable data = null;
            foreach (DictionaryEntry value in dictionary)
            {
                data = value.Value as LuaTable;
                Playercardgroup table = new Playercardgroup();
                table.m_iGroup = Convert.ToInt32(data["m_iGroup"]);
table.m_iCard = Convert.ToInt32(data["m_iCard"]);
table.m_viSequence = (data["m_viSequence"] as LuaTable) == null?null : new int[(data["m_viSequence"] as LuaTable).Length];
LuaDictTable m_viSequenceArray = null;
if ((data["m_viSequence"] as LuaTable) != null)
 {
                m_viSequenceArray = (data["m_viSequence"] as LuaTable).ToDictTable();
                foreach(DictionaryEntry childValue in m_viSequenceArray)
                {
                    // Lua lists start at 1, so key 1 goes to index 0. For example, {10,20,30} has
                    // Length 3 and keys 1 to 3, which fill indexes 0 to 2 as [10,20,30].
                    table.m_viSequence[Convert.ToInt32(childValue.Key) - 1] = Convert.ToInt32(childValue.Value);
                }
                m_viSequenceArray.Dispose();
            }
table.m_iDiscard = Convert.ToInt32(data["m_iDiscard"]);

                // Assigning through the indexer means a later row whose key converts to the same
                // id replaces the earlier one instead of throwing.
                m_table[Convert.ToUInt32(value.Key)] = table;
            }
            if (data != null)
                data.Dispose();
            t.Dispose();
            dictionary.Dispose();
        }
        public static bool IsHas(uint _id)
        {

            Playercardgroup o = null;
            if (m_table.TryGetValue(_id, out o))
            {
                return true;
            }
            return false;
        }
        public static Playercardgroup Get(uint _id)
        {

            Playercardgroup o = null;
            if (!m_table.TryGetValue(_id,out o))
            {
                UnityEngine.Debug.LogError("在表Playercardgroup中没找到 id = " + _id );
            }
            return o;
        }

        public static Dictionary<uint , Playercardgroup> GetAllTale()
        {
            return m_table;
        }

        private static Dictionary<uint , Playercardgroup> m_table = new Dictionary<uint , Playercardgroup>();
    }
