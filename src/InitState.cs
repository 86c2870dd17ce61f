/*
 * Empty state with no entry or exit work, keyed eVersionState.
 */
using UnityEngine;
using LuaInterface;


public class InitState : BaseState 
{
	public InitState()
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
