using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LuaInterface;

public class TalkingDataManager : SingletonComponent<TalkingDataManager>
{

    private const string TK_AppId = "YOUR_TALKINGDATA_APP_ID";

    private TDGAAccount m_accountInfo;

    public string ChannelName
    {
        get { return m_channelName; }
        set { m_channelName = value; }
    }
    public TDGAAccount AccountInfo
    {
        get { return m_accountInfo; }
        set { m_accountInfo = value; }
    }

    private string m_channelName = "Channel_Zaldebex";

    public void OnStart()
    {
#if UNITY_ANDROID
        Debug.Log("Unity SDK  init begin ");
        TalkingDataGA.OnStart(TK_AppId, ChannelName);

#endif
    }

    public void OnEnd()
    {
        TalkingDataGA.OnEnd();
    }

    public void OnKill()
    {
        TalkingDataGA.OnKill();
    }

    public void SetAccount(string _accountID, string _accountName, AccountType _accountType, int _level, int _age, Gender _gender)
    {
        TDGAAccount _account = TDGAAccount.SetAccount(_accountID);
        _account.SetAccountName(_accountName);
        _account.SetLevel(_level);
        _account.SetAccountType(_accountType);
        _account.SetAge(_age);
        _account.SetGender(_gender);
        AccountInfo = _account;
    }

    public void LevelUp(int _level)
    {
        AccountInfo.SetLevel(_level);
    }

    public void CustomEvent(ETalkingDataEvent eventType, LuaTable _lt)
    {
        bool result = (bool)Singleton<LuaManager>.GetInstance().CallFunction("PlayerModel.CSIsHasTutorialDetail")[0];
        if (result)
        {
            int _tutorialID = Convert.ToInt32(Singleton<LuaManager>.GetInstance().CallFunction("PlayerModel.CSGetTutorialDetail")[0])+1;
            StringBuilder _builder=new StringBuilder();
            _builder.Append( _tutorialID);
            int _transmitChapter = Convert.ToInt32(Singleton<LuaManager>.GetInstance().CallFunction("GameBattleMode.CSGetChapter")[0]);
            _builder.Append(_transmitChapter);
            _builder.Append( Convert.ToInt32(eventType));
            Dictionary<string, object> _counting = new Dictionary<string, object>();
            if (_lt!=null)
            {
				 LuaDictTable _tab=_lt.ToDictTable();
				foreach (DictionaryEntry _dictionary in _tab)
				{
					_counting.Add( Convert.ToString( _dictionary.Key),_dictionary.Value);
				}
            }
			TalkingDataGA.OnEvent(_builder.ToString(), _counting);
        }
    }
}
