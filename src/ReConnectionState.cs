/*
 * Reconnection state keyed eReConnectionState; entering and leaving do nothing.
 */
using UnityEngine;

using LuaInterface;


public class ReConnectionState : BaseState 
{
	public ReConnectionState()
	{
		m_iKey = EGameState.eReConnectionState;
	}
	
	public override void In()
	{

	}
	
	public override void Out()
	{
	
	}
}
