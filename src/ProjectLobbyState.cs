/*
 * Lobby game state. Entry moves the camera to index 5 and calls the Lua lobby hook; exit removes
 * the book hero by its static id before calling the Lua exit hook.
 */
using UnityEngine;
using Chronicle;

public class ProjectLobbyState : LobbyState
{
    public ProjectLobbyState()
    {
        m_iKey = EGameState.eLobbyState;
    }

    public override void In()
    {
        Chronicle.CameraMgr.Instance.MoveCamera(5, null);
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InLobbyState");
    }

    public override void Out()
    {
        // Removes the book hero whether or not one was spawned here, since In does not create one
        // itself.
        RemoveBookHero();
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutLobbyState");
    }

    private void CreateBookHero()
    {
        Singleton<CharacterMgr>.GetInstance().CreateBookHero(1, (LCCB)null);
    }

    private void RemoveBookHero()
    {
        Singleton<CharacterMgr>.GetInstance().RemoveCharacter(BookHero.s_BookHeroId);
    }
}
