/*
 * Game state for picking a campaign. Entering and leaving call the matching Lua StateManager
 * hooks, and leaving then hides the campaign manager.
 */
using LuaInterface;

public class ProjectCampaignState : BasePlayState
{
    public ProjectCampaignState()
    {
        m_iKey = EGameState.ePickCampaign;
    }

    public override void In()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InPickCampaignState");
    }

    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutPickCampaignState");
        Singleton<CampaignManager>.GetInstance().Hide();
    }
}
