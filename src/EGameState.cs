/// <summary>
/// The keys of the game states; StateManager holds one state per key.
/// </summary>
public enum EGameState
{
    eVersionState,
    eVersionLoginState,
    eLoginState,
    eLobbyState,
    ePlayState,
    eReConnectionState,
    ePickCampaign,
    eCreateRoleState,
    eSelectState,
    eMatchingState,
    e_Guide1State,
    e_Guide2State,
    e_Guide3State,
}
