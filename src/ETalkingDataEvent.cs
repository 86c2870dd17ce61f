/// <summary>
/// Custom analytics events Lua reports through TalkingDataManager.CustomEvent; the number is the
/// last part of the event id.
/// </summary>
public enum ETalkingDataEvent
{
}
