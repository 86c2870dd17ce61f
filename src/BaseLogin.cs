/*
 * Empty MonoBehaviour base whose virtual Awake subclasses can override.
 */
using UnityEngine;
using LuaInterface;
using System.Net.Security;


public class BaseLogin : MonoBehaviour
{
	public BaseLogin()
	{
		
	}
	
	public virtual void Awake()
	{
		
	}
	
}
