/*
 * Bridges native platform code and Lua. Its instance methods take string messages and forward them
 * to Lua functions. Its static methods call named Java methods on the current Unity Android
 * activity. The iOS branches do nothing, so only Android has any effect.
 */
using UnityEngine;

public class NativeManager : MonoBehaviour
{
        /// <summary>
        /// ocParam must hold at least two '|'-separated parts, or indexing [1] throws. For example,
        /// "123|bob" gives accountId "123" and userName "bob", and any further parts are ignored.
        /// </summary>
        public void CallSetLoginName(string ocParam)
        {            
                Debug.LogError("call login :" + ocParam);
                LuaInterface.LuaTable ModuleContext = Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext", true);
                // Writes into the table held by ExpressionManager instead of a new one, so keys
                // set earlier by other code stay on it.
                LuaInterface.LuaTable eventInfoTable = SingletonComponent<ExpressionManager>.GetInstance().LuaTable;
                eventInfoTable["name"] = "login_sdk_login";
                eventInfoTable["accountId"] = ocParam.Split('|')[0];
                eventInfoTable["userName"] = ocParam.Split('|')[1];
                // ModuleContext is passed first so the Lua function receives it as its self
                // argument.
                Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", ModuleContext, eventInfoTable);
        }

        public void CallRestart()
        {
                Debug.LogError("call restart");
                Singleton<LuaManager>.GetInstance().CallFunction("StateManager.ReturnToLogin");
        }

        public static void SDKLogin()
        {
                Debug.LogError("SDKLogin...");

        // Only Android triggers a call. On other platforms just the log line runs.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
                {

                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                        Android_MFSdkLogin();
                }
        }

        public static void SDKNewUser()
        {
                Debug.LogError("SDK New User");

                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
     
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                        Android_MFSDKNewUserEvent();
                }
        }

        #region MFSDK
        public static void Android_MFSdkLogin()
        {
                Debug.LogError("Android_MFSdkLogin");
        // Gets UnityPlayer.currentActivity and calls a Java method on it by name. Unlike SDKLogin,
        // this method does not check the platform itself.
        UnityEngine.AndroidJavaClass currentPlayer = new UnityEngine.AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject currentActivity = currentPlayer.GetStatic<UnityEngine.AndroidJavaObject> ("currentActivity");
        currentActivity.Call("MFSdkLogin");
        }

        public static void Android_MFSdkLogout()
        {

        }

        public static void Android_MFSDKNewUserEvent()
        {
        UnityEngine.AndroidJavaClass currentPlayer = new UnityEngine.AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject currentActivity = currentPlayer.GetStatic<UnityEngine.AndroidJavaObject> ("currentActivity");
        currentActivity.Call("MFSdkNewUserEvent");
        }

        public static void Android_ShowFloat()
        {
                // The platform check lets these two methods be called safely from any platform.
                if (Application.platform == RuntimePlatform.Android) 
                {
            UnityEngine.AndroidJavaClass currentPlayer = new UnityEngine.AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            UnityEngine.AndroidJavaObject currentActivity = currentPlayer.GetStatic<UnityEngine.AndroidJavaObject> ("currentActivity");
            currentActivity.Call("MFSdkShowFloat");
			}
        }

        public static void Android_HideFloat()
        {
                if (Application.platform == RuntimePlatform.Android) 
                {
                      UnityEngine.AndroidJavaClass currentPlayer = new UnityEngine.AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                      UnityEngine.AndroidJavaObject currentActivity = currentPlayer.GetStatic<UnityEngine.AndroidJavaObject> ("currentActivity");
                      currentActivity.Call("MFSdkHideFloat");
                }
        }
        #endregion
}
