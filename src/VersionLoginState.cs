/*
 * State keyed eVersionLoginState whose entry and exit hooks are empty.
 */
using UnityEngine;

using LuaInterface;


public class VersionLoginState : BaseState 
{
	public VersionLoginState()
	{
		m_iKey = EGameState.eVersionLoginState;
	}
	
	public override void In()
	{
	}
	
	public override void Out()
	{
		
	}
}
