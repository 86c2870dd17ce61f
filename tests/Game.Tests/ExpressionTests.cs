/*
 * Plays expressions through ExpCommand and ExpressionManager against the shipped expression table
 * and checks each result by the chat events that reach Lua. Boot runs before every test, and its
 * Lua script replaces ModuleContext.dispatchEvent so that each dispatched event appends its name
 * and chat id to the global `events`. A test starts a play or a queue, steps frames with
 * TestEnv.Frames, and then compares that string, its completion callbacks and the scene objects
 * with what it expects. Units builds a unit-attribute table in Lua so that commands get the same
 * LuaTable type Lua would pass them.
 */
using System;
using LuaInterface;
using UnityEngine;
using Xunit;

public class ExpressionTests
{
    // GameMain.InitManager's order and ProjectMain's expression load; Lua's ModuleContext writes
    // the chat events it gets into `events`.
    static LuaState Boot()
    {
        TestEnv.Boot();
        ConfigInit.Init();
        // The flag is set before onLoad, so the expression load that follows already sees it as
        // false.
        ExpressionManager.GetInstance().m_isEditor = false;
        ExpressionManager.GetInstance().onLoad();
        LuaState lua = LuaManager.GetInstance().GetLuaState();
        // Each event adds "name id;", so two events give a string such as "chat_set_player_content
        // 2;chat_set_enemy_content 3;" in the order they fired.
        lua.DoString(@"
            events = ''
            ModuleContext = {}
            function ModuleContext.dispatchEvent(self, e) events = events .. string.format('%s %d;', e.name, e.m_chatId) end");
        return lua;
    }

    // The unit attributes as Lua hands them to ExpCommand: gid -> { m_CheckPoint = ..., ... }.
    static LuaTable Units(LuaState lua, string units)
    {
        // DoString returns the chunk's results as an object array, and element 0 is the table
        // literal; a string that does not evaluate to a table fails this cast.
        return (LuaTable)lua.DoString("return " + units)[0];
    }

    [Fact]
    public void ShowSoundsMovesTheAttackerToItsCheckpointAndSays()
    {
        LuaState lua = Boot();
        GameObject hero = CharacterMgr.GetInstance().CreateHero(1, 1, (Action<int>)null);
        // Builds the path Point_1/2/_HeroPosition, which matches the checkpoint 2 in the unit
        // table below; the hero is expected to end at this mark's (6,0,0).
        GameObject mark = new GameObject("_HeroPosition");
        mark.transform.SetParent(new GameObject("2").transform);
        mark.transform.parent.SetParent(new GameObject("Point_1").transform);
        mark.transform.position = new Vector3(6, 0, 0);
        bool done = false;

        ExpCommand.GetInstance().PlaySingle("900001", 1, new uint[] { 2 }, Units(lua, "{ [1] = { m_CheckPoint = 2 } }"), () => done = true);
        // One frame in, the UI_Click sound object exists but no chat event has fired yet, so the
        // move comes before the line.
        TestEnv.Frames(1);
        Assert.NotNull(GameObject.Find("UI_Click"));
        Assert.Equal("", (string)lua["events"]);
        TestEnv.Frames(60);

        Assert.True(done);
        Assert.Equal(new Vector3(6, 0, 0), hero.transform.position);
        Assert.Equal("chat_set_player_content 1;", (string)lua["events"]);
    }

    [Fact]
    public void StayEffectsFromAUiSlotAreShownAndEndTheirLines()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        CharacterMgr.GetInstance().CreateHero(1, 1, (Action<int>)null);
        new GameObject("Slot");
        string lines = "";
        int id = 0;
        // Builds three BaseLine entries with IDs 1 to 3, one for each point type, all on the
        // player side from slot "2"; a comma is put only before the second and third entries.
        foreach (string type in new[] { "EffectPoint", "EffectDontDestoryPoint", "EffectDontDestoryPoint1" })
        {
            lines += (lines == "" ? "" : ",") + "{\"type\":\"BaseLine\",\"ID\":" + ++id + ",\"ListPoints\":[{\"type\":\"" + type +
                "\",\"Time\":0,\"IsPlayer\":true,\"From\":\"2\",\"Prefab\":\"Effect/prefab/Ui/FX_Ui_KaPai_DiGreenSmoken.prefab\"}]}";
        }
        // Points UI slot 2 at the "Slot" object and replaces expression 900010 with the built
        // JSON; UITable.Init and a second onLoad follow so that both edited rows are read again.
        lua.DoString("UITable[2] = { m_sPlayerUIPath = 'Slot', m_sEnemyUIPath = 'Slot' } ExpressionTable[900010] = { m_sItem = [[{\"AllLine\":[" + lines + "]}]] }");
        UITable.Init();
        ExpressionManager.GetInstance().onLoad();
        bool done = false;

        ExpCommand.GetInstance().PlaySingle("900010", 1, new uint[] { 2 }, null, () => done = true);
        TestEnv.Frames(10);

        // Only the effect that is not destroyed with its play stays on the view layer.
        Assert.True(done);
        Assert.Equal(1, UIRoot.GetViewLayer().childCount);
        // Counts exceptions raised during the frames, so a failing effect point cannot pass
        // unnoticed.
        Assert.Equal(0, PlayerLoop.ExceptionCount);
    }

    [Fact]
    public void ALineStartsWhenTheLineItFollowsEnds()
    {
        LuaState lua = Boot();
        bool done = false;

        ExpCommand.GetInstance().PlaySingle("900002", 1, new uint[] { 2 }, null, () => done = true);
        // After three frames nothing has fired; the final string shows event 2 before event 3, so
        // the second line waits for the first.
        TestEnv.Frames(3);
        Assert.Equal("", (string)lua["events"]);
        TestEnv.Frames(10);

        Assert.True(done);
        Assert.Equal("chat_set_player_content 2;chat_set_enemy_content 3;", (string)lua["events"]);
    }

    [Fact]
    public void ALineThatCannotPlayFiresNoPointButReleasesItsFollowers()
    {
        LuaState lua = Boot();
        int done = 0;

        // With a single target the first line cannot play: the callback still runs once, and only
        // the follower's event 5 arrives.
        ExpCommand.GetInstance().PlaySingle("900003", 1, new uint[] { 2 }, null, () => done++);
        TestEnv.Frames(10);
        Assert.Equal(1, done);
        Assert.Equal("chat_set_enemy_content 5;", (string)lua["events"]);

        // With a second target the card point is only skipped (no cards given) and the line plays.
        lua["events"] = "";
        ExpCommand.GetInstance().PlaySingle("900003", 1, new uint[] { 2, 3 }, null, () => done++);
        TestEnv.Frames(10);
        Assert.Equal(2, done);
        Assert.Equal("chat_set_player_content 4;chat_set_enemy_content 5;", (string)lua["events"]);
    }

    [Fact]
    public void QueuedCommandsPlayOneAfterTheOtherAndHoldWhilePaused()
    {
        LuaState lua = Boot();
        ExpCommand cmd = ExpCommand.GetInstance();
        int finished = 0;
        // "404" is queued first with no unit table, and it adds no event; the later commands still
        // run in queue order.
        cmd.AddCommand(1, new uint[] { 2 }, "404");
        cmd.AddCommand(1, new uint[] { 2 }, "900002", Units(lua, "{ [1] = { m_CurHP = 3 } }"));
        cmd.AddCommand(1, new uint[] { 2 }, "900003", Units(lua, "{ [2] = { m_CurHP = 1 } }"));

        cmd.Play(() => finished++);
        TestEnv.Frames(2);
        // Pausing two frames in and stepping ten more leaves `events` empty until ReStart is
        // called.
        cmd.Pause();
        TestEnv.Frames(10);
        Assert.Equal("", (string)lua["events"]);
        cmd.ReStart();
        TestEnv.Frames(30);

        Assert.Equal("chat_set_player_content 2;chat_set_enemy_content 3;chat_set_enemy_content 5;", (string)lua["events"]);
        // The callback given to Play runs once for the whole queue, not once per command.
        Assert.Equal(1, finished);
    }

    [Fact]
    public void StoppedPlayEndsWithItsCallbackAndFiresNoMorePoints()
    {
        LuaState lua = Boot();
        bool done = false;

        // This PlaySingle returns the id of the play, and Stop takes that id.
        int id = ExpressionManager.GetInstance().PlaySingle("900002", 1, new uint[] { 2 }, null, () => done = true);
        TestEnv.Frames(1);
        // Stopped one frame in, the play still calls its callback, but no chat point fires
        // afterwards.
        ExpressionManager.GetInstance().Stop(id);
        TestEnv.Frames(10);

        Assert.True(done);
        Assert.Equal("", (string)lua["events"]);
    }

    [Fact]
    public void TheBigHerosEmotionForTheEnemySidePlaysToItsEnd()
    {
        LuaState lua = Boot();
        new GameObject("OpponentModelPosition");

        // 900003's first line needs a second target: an emotion has none, so only its follower plays.
        lua.DoString(@"
            mgr = CharacterMgr.GetInstance()
            mgr.EnemyGid = 2
            mgr:CreateBigHero(1, nil)
            mgr:ShowBigHero()
            mgr:PlayEmotion('900003', 0)");
        TestEnv.Frames(10);

        // Only 900003's follower line reports, as in the single-target case above.
        Assert.Equal("chat_set_enemy_content 5;", (string)lua["events"]);
        Assert.Equal(0, PlayerLoop.ExceptionCount);
    }
}
