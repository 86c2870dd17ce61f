// Stand-in for the TalkingData game analytics SDK: keeps the account and logs each call (nothing is sent).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum AccountType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    WEIXIN = 6,
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13
}

public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2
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
        string args = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("TalkingDataGA.OnEvent " + actionId + " {" + args + "}");
    }
}

public class TDGAAccount
{
    private static TDGAAccount s_account;
    private readonly string m_accountId;
    private string m_accountName;
    private AccountType m_accountType;
    private int m_level;
    private int m_age;
    private Gender m_gender;

    private TDGAAccount(string accountId)
    {
        m_accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        if (s_account == null || s_account.m_accountId != accountId)
        {
            s_account = new TDGAAccount(accountId);
        }
        Log("SetAccount", accountId);
        return s_account;
    }

    public void SetAccountName(string accountName)
    {
        m_accountName = accountName;
        Log("SetAccountName", accountName);
    }

    public void SetAccountType(AccountType type)
    {
        m_accountType = type;
        Log("SetAccountType", type);
    }

    public void SetLevel(int level)
    {
        m_level = level;
        Log("SetLevel", level);
    }

    public void SetAge(int age)
    {
        m_age = age;
        Log("SetAge", age);
    }

    public void SetGender(Gender type)
    {
        m_gender = type;
        Log("SetGender", type);
    }

    private static void Log(string call, object value)
    {
        Debug.Log("TDGAAccount." + call + " " + value);
    }
}
