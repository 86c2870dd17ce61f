/*
 * Play state that notifies Lua through OnInPlayState and OnOutPlayState on entry and exit.
 */
using LuaInterface;


public class BasePlayState : BaseState
{
	public BasePlayState()
	{
		m_iKey = EGameState.ePlayState;
	}

	public override void In()
	{
        LuaManager.GetInstance().CallFunction("OnInPlayState");
	}
	
	public override void Out()
	{
        LuaManager.GetInstance().CallFunction("OnOutPlayState");
	}
}
