/*
 * Fills a started LuaState with the exported C# types. LuaManager.Init calls Bind after Start and
 * before running "Main", so scripts find these types when they load.
 */
using LuaInterface;

/// <summary>
/// Registers every Wrap in its Lua module: globals, then "LuaInterface" and "Chronicle".
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        // BeginModule(null) opens the global table. Each Begin needs a matching End, and the final
        // EndModule closes this one only after the nested modules are closed.
        L.BeginModule(null);
        AudioLoadComponentWrap.Register(L);
        CardCollectMeshWrap.Register(L);
        CardDungeonsMeshWrap.Register(L);
        CardHandleWrap.Register(L);
        CharacterMgrWrap.Register(L);
        EBanPickStateWrap.Register(L);
        LogWrap.Register(L);
        LuaManagerWrap.Register(L);
        LuaNetWrap.Register(L);
        LuaStaticFunWrap.Register(L);
        ProjectMainWrap.Register(L);
        TalkingDataManagerWrap.Register(L);
        TcgMapManagerWrap.Register(L);
        TweenLocalWrap.Register(L);
        UIDungeonsAnchorWrap.Register(L);
        UILoginViewWrap.Register(L);
        UINoticeControllerWrap.Register(L);
        UIPlaySoundWrap.Register(L);
        // Each singleton base is registered as a type of its own, given its parent type and the
        // static GetInstance accessor. The component singleton gets MonoBehaviour as its parent
        // instead of object.
        SingletonWrap.Register(L, typeof(Singleton<CharacterMgr>), typeof(object), CharacterMgr.GetInstance);
        SingletonWrap.Register(L, typeof(Singleton<LuaManager>), typeof(object), LuaManager.GetInstance);
        SingletonWrap.Register(L, typeof(Singleton<LuaNet>), typeof(object), LuaNet.GetInstance);
        SingletonWrap.Register(L, typeof(Singleton<TcgMapManager>), typeof(object), TcgMapManager.GetInstance);
        SingletonWrap.Register(L, typeof(SingletonComponent<TalkingDataManager>), typeof(UnityEngine.MonoBehaviour), TalkingDataManager.GetInstance);
        L.BeginModule("LuaInterface");
        LuaInterface_EventObjectWrap.Register(L);
        LuaInterface_LuaConstructorWrap.Register(L);
        LuaInterface_LuaFieldWrap.Register(L);
        LuaInterface_LuaMethodWrap.Register(L);
        LuaInterface_LuaPropertyWrap.Register(L);
        L.EndModule();
        // The Chronicle_-prefixed Wraps are registered inside this module rather than among the
        // globals.
        L.BeginModule("Chronicle");
        Chronicle_CameraMgrWrap.Register(L);
        Chronicle_CardCellMoveWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
