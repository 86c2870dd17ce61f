// Stand-in for the TalkingData game analytics SDK: keeps the account and logs each call (nothing is sent).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Both enums have no members in this stub, while the SDK's name account kinds and genders, so only
/// their default value can be passed here.
/// </summary>
public enum AccountType
{
}

public enum Gender
{
}

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingDataGA.OnEnd");
    }

    public static void OnKill()
    {
        Debug.Log("TalkingDataGA.OnKill");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string args = string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("TalkingDataGA.OnEvent " + actionId + " {" + args + "}");
    }
}

public class TDGAAccount
{
    private static TDGAAccount s_account;

    public string m_accountId;
    public string m_accountName;
    public AccountType m_type;
    public int m_level;
    public int m_age;
    public Gender m_gender;

    // The account of that id: the current one, or a new one that becomes current.
    public static TDGAAccount SetAccount(string accountId)
    {
        Log("SetAccount", accountId);
        if (s_account == null || s_account.m_accountId != accountId)
        {
            s_account = new TDGAAccount { m_accountId = accountId };
        }
        return s_account;
    }

    public void SetAccountName(string accountName)
    {
        Log("SetAccountName", m_accountName = accountName);
    }

    public void SetAccountType(AccountType type)
    {
        Log("SetAccountType", m_type = type);
    }

    public void SetLevel(int level)
    {
        Log("SetLevel", m_level = level);
    }

    public void SetAge(int age)
    {
        Log("SetAge", m_age = age);
    }

    public void SetGender(Gender type)
    {
        Log("SetGender", m_gender = type);
    }

    private static void Log(string call, object value)
    {
        Debug.Log("TDGAAccount." + call + " " + value);
    }
}
