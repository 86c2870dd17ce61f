/*
 * Sends a Lua UI event for one card of the chosen unit. IsValid requires the unit's parameter, a
 * CardIndex inside its card list and a scene object for that card id. Execute repeats those checks
 * and writes the command name and the card id into the ExpressionManager's LuaTable. It passes
 * that table to ModuleContext.dispatchEvent, with the ModuleContext table as the first argument,
 * then stops at once without waiting on the UI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExpressionController
{
	public class	OpenUIPointController : BasePointController
	{
		private	OpenUIPoint	m_point						= null;

		public	OpenUIPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as OpenUIPoint;
		}	

        public override bool IsValid()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            CommandAttribute parameter = this.m_expController.GetParameter(attacker);
            if (null == parameter)
            {
                return false;
            }
            List<uint> cards = parameter.Cards;
            // CardIndex is zero-based: with three cards, only 0, 1 and 2 pass.
            if (null == cards || this.m_point.CardIndex >= cards.Count)
            {
                return false;
            }
            GameObject card = this.m_expController.GetObjById(cards[this.m_point.CardIndex]);
            if (null == card)
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            CommandAttribute parameter = this.m_expController.GetParameter(attacker);
            if (null != parameter)
            {
                List<uint> cards = parameter.Cards;
                if (this.m_point.CardIndex < cards.Count)
                {
                    GameObject card = this.m_expController.GetObjById(cards[this.m_point.CardIndex]);
                    if (null != card)
                    {
                        // name carries the point's Cmd and gid carries the card id read from the
                        // list at CardIndex.
                        SingletonComponent<ExpressionManager>.GetInstance().LuaTable["name"] = this.m_point.Cmd;
                        SingletonComponent<ExpressionManager>.GetInstance().LuaTable["gid"] = cards[this.m_point.CardIndex];
                        LuaManager.GetInstance().CallFunction("ModuleContext.dispatchEvent", LuaManager.GetInstance().GetLuaTable("ModuleContext"), SingletonComponent<ExpressionManager>.GetInstance().LuaTable);
                    }
                }
            }
            // Reached on every path, so a failed check still ends the point.
            this.Stop();
        }
    }
}
