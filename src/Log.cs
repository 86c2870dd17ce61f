/*
 * Developer-tagged debug logging. Each named helper forwards to Export, which prefixes the enum
 * name, so LogXy("hi") prints "[Xy] hi" through Debug.Log.
 */
using UnityEngine;

/// <summary>
/// The developers' named debug logs.
/// </summary>
public enum LogName
{
    Xy,
    Zhb,
    Mitanex,
}

public class Log
{
    public static void Export(string _msg, LogName _name)
    {
        Debug.Log("[" + _name + "] " + _msg);
    }

    public static void LogXy(string _msg)
    {
        Export(_msg, LogName.Xy);
    }

    public static void LogZhb(string _msg)
    {
        Export(_msg, LogName.Zhb);
    }

    public static void LogMitanex(string _msg)
    {
        Export(_msg, LogName.Mitanex);
    }
}
