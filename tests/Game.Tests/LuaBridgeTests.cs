/*
 * Exercises the Lua bridge in both directions after StartLua brings up the resource and Lua
 * managers. The tests cover Lua reading and writing properties of wrapped components, Lua reaching
 * an unwrapped class through reflection, C# calling Lua functions by dotted name, and Lua indexing
 * the object array that comes back. Errors collects the messages logged at Error level, so tests
 * can assert that a failure was reported. The last test loads the config tables through ConfigInit
 * and checks that each holds an entry with id 1.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaBridgeTests
{
    // A class with no Wrap of its own: Lua reaches it through its registered base, UIPlaySound.
    public class QuietSound : UIPlaySound
    {
    }

    // As GameMain.InitManager starts them.
    static LuaState StartLua()
    {
        TestEnv.Start();
        ResourceManager.GetInstance().Init();
        LuaManager.GetInstance().Init();
        return LuaManager.GetInstance().GetLuaState();
    }

    // The errors logged while action runs.
    static List<string> Errors(Action action)
    {
        List<string> errors = new List<string>();
        Application.LogCallback log = (msg, stack, type) =>
        {
            if (type == LogType.Error)
            {
                errors.Add(msg);
            }
        };
        Application.logMessageReceived += log;
        action();
        // Unsubscribing stops this list from collecting messages that later tests log through the
        // same static event.
        Application.logMessageReceived -= log;
        return errors;
    }

    [Fact]
    public void LuaCallsTheWrappedClasses()
    {
        LuaState lua = StartLua();
        UIPlaySound a = new GameObject("a").AddComponent<UIPlaySound>();
        // b is a QuietSound, which has no Wrap of its own, so Lua resolves its IsNormal through
        // the UIPlaySound wrapper.
        UIPlaySound b = new GameObject("b").AddComponent<QuietSound>();
        lua["a"] = a;
        lua["b"] = b;
        lua["mgr"] = LuaManager.GetInstance();
        // The script sets the global `answer`, which mgr:GetIntValue reads back as 42. It writes
        // IsNormal on a only, so b keeps its default. `a == b` compares two live components and
        // gives false.
        object[] r = lua.DoString(@"
            answer = 42
            a.IsNormal = false
            return a.IsNormal, b.IsNormal, a == b, mgr:GetIntValue('answer'), LuaStaticFun.GetPbPath()");
        // Lua numbers come back as double, so the expected value is 42.0 and not 42.
        Assert.Equal(new object[] { false, true, false, 42.0, "pb/" }, r);
        // This shows that the assignment made in Lua reached the C# component itself.
        Assert.False(a.IsNormal);

        // __eq is Unity's ==: two destroyed components are equal.
        UnityEngine.Object.DestroyImmediate(a);
        UnityEngine.Object.DestroyImmediate(b);
        Assert.Equal(true, lua.DoString("return a == b")[0]);
    }

    [Fact]
    public void LuaReachesAClassWithNoWrapThroughReflection()
    {
        LuaState lua = StartLua();
        // findtype and getmethod pick FilePathToBundlePath by its string parameter, and m:Destroy
        // releases the method object once it has been called. The expected result shows the path
        // lowercased and its .prefab replaced by .bundle.
        object[] r = lua.DoString(@"
            local t = tolua.findtype('UtilityFun')
            local m = tolua.getmethod(t, 'FilePathToBundlePath', typeof('System.String'))
            local path = m:Call('UI/Prefab/Login.prefab')
            m:Destroy()
            return path");
        Assert.Equal("ui/prefab/login.bundle", r[0]);
    }

    [Fact]
    public void CSharpCallsALuaFunctionByItsDottedName()
    {
        LuaState lua = StartLua();
        lua.DoString("Calc = {} function Calc.Sum(a, b) return a + b, a .. '+' .. b end");
        // The dotted name is resolved through the Calc table, and both return values come back: 2
        // + 3 as the double 5.0, and "2+3" from `..` turning the numbers into text.
        Assert.Equal(new object[] { 5.0, "2+3" }, LuaManager.GetInstance().CallFunction("Calc.Sum", 2, 3));
    }

    [Fact]
    public void LuaReadsAndWritesTheArrayThatCallFunctionGivesByItsIndex()
    {
        LuaState lua = StartLua();
        // r is the C# object[] as seen from Lua, with Length 2 and indexing from 0. Writing r[1]
        // replaces "2+3", and reading r[2] raises an error that pcall catches. Because pcall is
        // not last in the return list, only its false result is kept, so the array itself is the
        // fifth value.
        object[] r = lua.DoString(@"
            Calc = {} function Calc.Sum(a, b) return a + b, a .. '+' .. b end
            local r = LuaManager.GetInstance():CallFunction('Calc.Sum', 2, 3)
            local n, first = r.Length, r[0]
            r[1] = 'five'
            return n, first, r[1], pcall(function() return r[2] end), r");
        Assert.Equal(new object[] { 2.0, 5.0, "five", false }, r[..4]);
        Assert.Equal(new object[] { 5.0, "five" }, r[4]);
    }

    [Fact]
    public void AMissingLuaFunctionIsLoggedAndGivesNull()
    {
        StartLua();
        // r starts as a non-null array, so the Null assert proves that CallFunction returned null.
        object[] r = new object[0];
        List<string> errors = Errors(() => r = LuaManager.GetInstance().CallFunction("Calc.Missing", 1));
        Assert.Null(r);
        Assert.Contains(errors, e => e.Contains("Calc.Missing"));
    }

    [Fact]
    public void ConfigInitFillsEveryTableFromTheShippedData()
    {
        StartLua();
        ConfigInit.Init();
        Type[] tables =
        {
            typeof(AIattributevalue), typeof(AIcardgroup), typeof(AIcombocard), typeof(AIconfig), typeof(AIstatechange),
            typeof(AnouncementTable), typeof(ArenaReward), typeof(BGETable), typeof(Campaign), typeof(Campaignchapter),
            typeof(CardTable), typeof(ChatTable), typeof(ClassTrain), typeof(ConfigTable), typeof(Defaultcardgroup),
            typeof(DemoCardGroup), typeof(Dialog), typeof(emoji), typeof(Environment), typeof(HeroSoundTable),
            typeof(HeroTable), typeof(Item), typeof(LevelTable), typeof(MapTable), typeof(MaskWord), typeof(NamePrefix),
            typeof(NameSuffix), typeof(NoticeOnStart), typeof(OpenSystem), typeof(PageSetTable), typeof(Playercardgroup),
            typeof(Playerconfig), typeof(PrecalculateTable), typeof(TipsTable), typeof(UITable),
        };
        foreach (Type t in tables)
        {
            // Each table's static IsHas is found by name and invoked without an instance, with the
            // type name as the assert message so that a failure names the table.
            Assert.True((bool)t.GetMethod("IsHas").Invoke(null, new object[] { 1u }), t.Name);
        }
        // These two tables are looked up by a pair of string keys instead of a numeric id, so they
        // are checked through GetValue.
        Assert.Equal("1", HitSETable.GetValue("Sword", "Parry"));
        Assert.Equal("1", EffectConversionTable.GetValue("1", "1"));

        Assert.Equal("Footman", CardTable.Get(1).m_sName);
        // The row's range field comes back parsed into an int array, here {1, 3}.
        Assert.Equal(new[] { 1, 3 }, AIstatechange.Get(1).m_viRange);
        CardTable missing = new CardTable();
        // missing starts non-null, so the Null assert shows that Get(999) returned null, and the
        // logged error has to mention the id.
        List<string> errors = Errors(() => missing = CardTable.Get(999));
        Assert.Null(missing);
        Assert.Contains(errors, e => e.Contains("999"));
    }
}
