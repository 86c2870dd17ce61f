/// <summary>
/// The data part of the channel SDK's tourist-register reply.
/// </summary>
[System.Serializable]
public class ChannelJsonGetData
{
    public string token;
}
