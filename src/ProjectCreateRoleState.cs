/*
 * Game state for creating a role. It spawns the book hero on entry and removes it on exit, calling
 * the Lua StateManager hook after each step.
 */
using UnityEngine;
using Chronicle;

public class ProjectCreateRoleState : BaseState
{
    public ProjectCreateRoleState()
    {
        m_iKey = EGameState.eCreateRoleState;
    }

    public override void In()
    {
        CreateBookHero();
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InCreateState");
    }

    public override void Out()
    {
        RemoveBookHero();
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutCreateState");
    }

    private void CreateBookHero()
    {
        // Passes 1 and a null callback. Out removes the hero by BookHero.s_BookHeroId, not by this
        // argument.
        Singleton<CharacterMgr>.GetInstance().CreateBookHero(1, (LCCB)null);
    }

    private void RemoveBookHero()
    {
        Singleton<CharacterMgr>.GetInstance().RemoveCharacter(BookHero.s_BookHeroId);
    }
}
