/*
 * State keyed eVersionState whose entry and exit hooks are empty.
 */
using UnityEngine;

using LuaInterface;


public class VersionState : BaseState 
{
	public VersionState()
	{
		m_iKey = EGameState.eVersionState;
	}
	
	public override void In()
	{
	}
	
	public override void Out()
	{
		
	}
}
