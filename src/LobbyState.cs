/*
 * Lobby state: entry calls PageManager.ChangeMaterial with 1011, then Lua OnInLobbyState; exit
 * calls OnOutLobbyState.
 */
using LuaInterface;


public class LobbyState : BaseState
{
	public LobbyState()
	{
		m_iKey = EGameState.eLobbyState;
	}
	
	public override void In()
	{
        PageManager.GetInstance().ChangeMaterial(1011u);

        LuaManager.GetInstance().CallFunction("OnInLobbyState");
    }
	
    public override void Out()
    {
        LuaManager.GetInstance().CallFunction("OnOutLobbyState");
    }
}
