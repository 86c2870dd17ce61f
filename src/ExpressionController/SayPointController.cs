/*
 * Shows or hides a chat line for the player or enemy side by dispatching a Lua event through
 * ModuleContext.dispatchEvent, then stops immediately.
 */
using UnityEngine;
using LuaInterface;

namespace ExpressionController
{
	public class	SayPointController : BasePointController
	{
		private	SayPoint	m_point				= null;

		public	SayPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SayPoint;
		}	

        protected override void	Execute()
        {
            string dispatchEvent = string.Empty;
            LuaTable parameter = SingletonComponent<ExpressionManager>.GetInstance().LuaTable;
            if (this.m_point.IsShow)
            {
                // Show events also send ChatId as m_chatId; e.g. a player point sends
                // chat_set_player_content.
                dispatchEvent = this.m_point.IsPlayer ? "chat_set_player_content" : "chat_set_enemy_content";
                parameter["name"] = dispatchEvent;
                parameter["m_chatId"] = this.m_point.ChatId;
                LuaManager.GetInstance().CallFunction("ModuleContext.dispatchEvent", LuaManager.GetInstance().GetLuaTable("ModuleContext"), parameter);
            }
            else
            {
                // Hide events set only name, so this path writes no chat id.
                dispatchEvent = this.m_point.IsPlayer ? "chat_hide_player_content" : "chat_hide_enemy_content";
                parameter["name"] = dispatchEvent;
                LuaManager.GetInstance().CallFunction("ModuleContext.dispatchEvent", LuaManager.GetInstance().GetLuaTable("ModuleContext"), parameter);
            }
            this.Stop();
        }
    }
}
