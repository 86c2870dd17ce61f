/*
 * True unless Unity reports that no network can be reached.
 */
using UnityEngine;
 
class NetCheck
{
    public static bool CheckNet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
