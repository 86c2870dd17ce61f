/*
 * Tests resource loading and caching, music and sound effects, tweens, Lua-driven UI and input,
 * page turning, guide prefabs, the start-button countdown and TalkingData logging against the
 * shipped bundles. Boot returns the Lua state with BGETable loaded; tests that read other tables
 * initialise those tables themselves. Logs collects the text of every Unity log message that
 * follows its call, so a test can assert that a message was reported. Most tests trigger work from
 * C# or through tolua.getmethod calls in Lua, step frames with TestEnv.Frames, and then inspect
 * the hierarchy, the manager dictionaries or Lua globals.
 */
using System.Collections.Generic;
using System.Reflection;
using Chronicle;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Resources, audio, tweens, Lua UIs, paging, the guide, the countdown and TalkingData on the shipped bundles.
/// </summary>
public class ResourceUiTests
{
    // GameMain.InitManager's order, with the tables these jobs read.
    static LuaState Boot()
    {
        LuaState lua = TestEnv.Boot();
        BGETable.Init();
        return lua;
    }

    static List<string> Logs()
    {
        List<string> logs = new List<string>();
        // The handler keeps only the message text, so assertions have to match the exact logged
        // string.
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);
        return logs;
    }

    [Fact]
    public void AssetLoadsAfterFramesThenFromCacheAndIsFreedOnUnload()
    {
        Boot();
        const string file = "UI/prefab/MainView.prefab";
        ResourceManager rm = ResourceManager.GetInstance();
        LoadComponent a = new GameObject("a").AddComponent<LoadComponent>();
        // Load is asynchronous: right after the call no "view" child exists, and four frames later
        // both queued loads have produced their children.
        a.Load(file, typeof(GameObject), "view");
        a.Load("Guide/Guide_1.prefab", typeof(GameObject), "guide");
        Assert.Null(a.transform.Find("view"));
        TestEnv.Frames(4);
        // The view carries UI images; the load after it arrives too.
        Assert.NotNull(a.transform.Find("view").GetComponent<Image>());
        Assert.NotNull(a.transform.Find("guide"));

        // The cache is keyed by UtilityFun.FilePathStand of the path, so lookups must use that
        // same standardised form.
        ObjectRef cached = rm.m_dicGameObjectRef[UtilityFun.FilePathStand(file)];
        Object prefab = cached.m_kObject;
        // The dependency bundle count is taken before the second load, so the test can show that a
        // cached LoadImm opens no new bundle.
        int bundles = rm.m_kLoad.m_dicDependencyRef.Count;
        LoadComponent b = new GameObject("b").AddComponent<LoadComponent>();
        b.LoadImm(file, typeof(GameObject), "view");
        Assert.NotNull(b.transform.Find("view"));
        // Each LoadComponent that holds the view counts one reference, so two holders give 2 on
        // the same prefab object.
        Assert.Equal(2, cached.m_iRef);
        Assert.Same(prefab, cached.m_kObject);
        Assert.Equal(bundles, rm.m_kLoad.m_dicDependencyRef.Count);

        a.Unload("view");
        b.Unload("view");
        // After both unloads drop the count, ClearUnuseCache removes the entry; `prefab == null`
        // uses UnityEngine.Object equality, which treats a destroyed object as null where
        // Assert.Null would not.
        rm.ClearUnuseCache();
        Assert.False(rm.m_dicGameObjectRef.ContainsKey(UtilityFun.FilePathStand(file)));
        Assert.True(prefab == null);
    }

    [Fact]
    public void LoadImmGivesTheAssetAtOnceAndAMissingFileIsReported()
    {
        Boot();
        List<string> logs = Logs();
        LoadComponent lc = new GameObject("loader").AddComponent<LoadComponent>();
        // LoadImm needs no frames: the child is there as soon as the call returns.
        lc.LoadImm("Guide/Guide_1.prefab", typeof(GameObject), "guide");
        Assert.NotNull(lc.transform.Find("guide"));

        lc.Load("UI/prefab/NoSuchView.prefab", typeof(GameObject), "missing");
        TestEnv.Frames(2);
        Assert.Null(lc.transform.Find("missing"));
        // The reported path is in lower case, as the exact string in the assertion shows.
        Assert.Contains("file not find : ui/prefab/nosuchview.prefab", logs);

        // A bundle that failed to load is not waited for again: a second file of the missing
        // atlas is reported too.
        lc.Load("UI/Atlas/NoSuchAtlas/a.png", typeof(Sprite), "a");
        TestEnv.Frames(2);
        lc.Load("UI/Atlas/NoSuchAtlas/b.png", typeof(Sprite), "b");
        TestEnv.Frames(2);
        Assert.Contains("file not find : ui/atlas/nosuchatlas/b.png", logs);
    }

    [Fact]
    public void BgmCrossFadesToTheNextTrack()
    {
        Boot();
        AudioManager am = AudioManager.GetInstance();
        // Both fade arguments are 0.5; thirty frames give the track time to reach its full 0.5
        // volume, which is compared to three decimals.
        Assert.True(am.PlayBGM("Audio/BGM/BGM_Lobby.prefab", "lobby", 0.5f, 0.5f));
        TestEnv.Frames(30);
        AudioSource lobby = am.GetBGM("lobby").GetComponentInChildren<AudioSource>();
        Assert.True(lobby.isPlaying);
        Assert.Equal(0.5f, lobby.volume, 3);

        // Six frames into the switch, the lobby track sits between silent and full; forty frames
        // later it has stopped at 0, and the battle track plays at 0.5.
        am.PlayBGM("Audio/BGM/BGM_Battle.prefab", "battle", 0.5f, 0.5f);
        TestEnv.Frames(6);
        Assert.InRange(lobby.volume, 0.01f, 0.49f);
        TestEnv.Frames(40);
        AudioSource battle = am.GetBGM("battle").GetComponentInChildren<AudioSource>();
        Assert.False(lobby.isPlaying);
        Assert.Equal(0f, lobby.volume);
        Assert.True(battle.isPlaying);
        Assert.Equal(0.5f, battle.volume, 3);

        // With the music setting at 0, PlayBGM refuses and returns false.
        PlayerPrefs.SetInt(am.g_isMusicOn, 0);
        Assert.False(am.PlayBGM("Audio/BGM/BGM_Lobby.prefab", "lobby", 0.5f, 0.5f));
    }

    [Fact]
    public void SoundEffectPlaysForItsClipThenItsFollowUpOnlyWithTheSoundSettingOn()
    {
        Boot();
        AudioManager am = AudioManager.GetInstance();
        // With the sound setting off, PlaySound returns null and creates no UI_Click object.
        PlayerPrefs.SetInt(am.g_isSoundOn, 0);
        Assert.Null(am.PlaySound(30010011u));
        Assert.Null(GameObject.Find("UI_Click"));

        PlayerPrefs.SetInt(am.g_isSoundOn, 1);
        PlayerPrefs.SetFloat(am.g_soundVolume, 0.8f);
        // The first id plays, then the second as its follow-up; the source takes the 0.8 volume
        // stored in the settings.
        AudioLoadComponent alc = am.PlaySound(30060026u, 30060027u, true);
        TestEnv.Frames(1);
        AudioSource source = alc.GetComponentInChildren<AudioSource>();
        Assert.Equal(0.8f, source.volume);
        // The shipped clip lasts 1 s; the follow-up starts when it ends.
        TestEnv.Frames(25);
        Assert.True(source.isPlaying);
        Assert.Null(GameObject.Find("Battle_Countdown_End"));
        TestEnv.Frames(10);
        Assert.True(alc == null);
        Assert.True(GameObject.Find("Battle_Countdown_End").GetComponentInChildren<AudioSource>().isPlaying);
        // Once the first clip is gone, StopBGE on its id returns false.
        Assert.False(am.StopBGE(30060026u));
    }

    [Fact]
    public void TweenLocalMovesToItsEndFromLua()
    {
        LuaState lua = Boot();
        GameObject card = new GameObject("card");
        lua["card"] = card.AddComponent<TweenLocal>();
        // Lua passes the vectors as plain {x, y, z} tables, with a 0.5 duration and a callback
        // that sets the global `moved`.
        lua.DoString("card:InterV3_Time({x = 0, y = 0, z = 0}, {x = 10, y = 4, z = 0}, 0.5, function() moved = true end)");
        TestEnv.Frames(5);
        Assert.InRange(card.transform.localPosition.x, 0.5f, 9.5f);
        TestEnv.Frames(20);
        Assert.Equal(new Vector3(10, 4, 0), card.transform.localPosition);
        Assert.Equal(true, lua["moved"]);

        // A speed move after it (as an expression's card move does) goes its own way.
        bool back = false;
        // The third argument here is a speed, not a duration; the move back has to finish at zero
        // and run its own callback.
        card.GetComponent<TweenLocal>().InterV3(card.transform.localPosition, Vector3.zero, 10f, () => back = true);
        TestEnv.Frames(5);
        Assert.InRange(card.transform.localPosition.x, 0.5f, 9.5f);
        Assert.False(back);
        TestEnv.Frames(60);
        Assert.Equal(Vector3.zero, card.transform.localPosition);
        Assert.True(back);
    }

    [Fact]
    public void TrailTweenBendsThroughItsTrailPointAndEndsAtTheTarget()
    {
        Boot();
        TweenLocal fx = new GameObject("fx").AddComponent<TweenLocal>();
        bool done = false;
        // The trail point (0,4,0) lies off the straight line from the origin to (10,0,0), so a
        // path that bends through it is near (5,4) partway through.
        fx.InterV3_Trail(Vector3.zero, new Vector3(10, 0, 0), 1f, new List<Vector3> { new Vector3(0, 4, 0) }, () => done = true);
        TestEnv.Frames(16);
        // Precision 0 rounds both values to whole numbers, so any x between 4.5 and 5.5 passes.
        Assert.Equal(5f, fx.transform.localPosition.x, 0);
        Assert.Equal(4f, fx.transform.localPosition.y, 0);
        TestEnv.Frames(20);
        Assert.True(done);
        Assert.Equal(new Vector3(10, 0, 0), fx.transform.localPosition);
    }

    [Fact]
    public void LuaOpensAUiSetsItsLayerAndSpriteAndClosesIt()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        Image icon = new GameObject("icon").AddComponent<Image>();
        lua["icon"] = icon;
        // Lua reaches FKLuaUIManager by reflection: onOpen loads the view and calls
        // MainView.onLoaded, onSetLayer moves it to the dialog layer, and onSetSprite loads the
        // gold icon into the Image.
        lua.DoString(@"
            local T = tolua.findtype('FKLuaUIManager')
            local mgr = tolua.getmethod(tolua.findtype('LuaHelper'), 'GetFxLuaUIManager'):Call()
            MainView = {}
            function MainView.onLoaded(self, go) self.go = go end
            tolua.getmethod(T, 'onOpen'):Call(mgr, 'MainView', 'MainView', MainView, MainView.onLoaded, nil)
            tolua.getmethod(T, 'onSetLayer'):Call(mgr, 'MainView', 'dialog')
            tolua.getmethod(T, 'onSetSprite'):Call(mgr, 'Common/icon_gold.png', 'MainView', icon)");
        GameObject root = UIRoot.GetDialogLayer().Find("MainView").gameObject;
        // The loaded prefab instance is a child named MainView under the root object of the same
        // name, and it is the object Lua's onLoaded stored.
        Assert.Same(root.transform.Find("MainView").gameObject, lua["MainView.go"]);
        Assert.Equal("icon_gold", icon.sprite.texture.name);

        // Closing takes one frame to destroy the root, and the prefab also leaves the resource
        // cache.
        lua.DoString("tolua.getmethod(tolua.findtype('FKLuaUIManager'), 'onCloseUI'):Call(tolua.getmethod(tolua.findtype('LuaHelper'), 'GetFxLuaUIManager'):Call(), 'MainView')");
        TestEnv.Frames(1);
        Assert.True(root == null);
        Assert.False(ResourceManager.GetInstance().m_dicGameObjectRef.ContainsKey("ui/prefab/mainview.prefab"));
    }

    [Fact]
    public void UiClickReachesItsLuaFunctionAndPlaysTheClickSound()
    {
        LuaState lua = Boot();
        GameObject button = new GameObject("button");
        // UIPlaySound is added before the trigger is registered, so the click both reaches Lua and
        // plays UI_Click.
        button.AddComponent<UIPlaySound>();
        lua["button"] = button;
        lua.DoString(@"
            View = {}
            function View.onClick(self, go) self.clicked = go end
            tolua.getmethod(tolua.findtype('TriggerListener'), 'onAddTrigger'):Call(button, View, 'onClick', View.onClick)");
        // OnPointerClick is called directly, so the click reaches Lua without any raycast.
        button.GetComponent<ClickTriggerListener>().OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.Same(button, lua["View.clicked"]);
        TestEnv.Frames(1);
        Assert.True(GameObject.Find("UI_Click").GetComponentInChildren<AudioSource>().isPlaying);
    }

    [Fact]
    public void LuaNoticeScrollsAcrossTheMainViewsNoticeBar()
    {
        LuaState lua = Boot();
        LoadComponent lc = new GameObject("loader").AddComponent<LoadComponent>();
        lc.LoadImm("UI/prefab/MainView.prefab", typeof(GameObject), "view");
        UINoticeController bar = lc.GetComponentInChildren<UINoticeController>();
        lua["bar"] = bar;
        // The notice is queued and the bar started from Lua; ten frames later its text has moved
        // partway across the bar and isPlay reports true.
        lua.DoString("bar:onAddNormalNotice('hello') bar:onBegin()");
        TestEnv.Frames(10);
        EmojiText text = bar.GetComponentInChildren<EmojiText>();
        Assert.Equal("hello", text.text);
        Assert.InRange(text.transform.localPosition.x, -149f, 49f);
        Assert.Equal(true, lua.DoString("return bar:isPlay()")[0]);
    }

    [Fact]
    public void LuaDragGetsThePointersDelta()
    {
        LuaState lua = Boot();
        // Creating the EventSystem makes it EventSystem.current, which the pointer event data
        // below is built from.
        EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
        Assert.Same(events, EventSystem.current);
        GameObject card = new GameObject("card");
        lua["card"] = card;
        lua.DoString(@"
            View = {}
            function View.onDrag(self, go, delta) self.dx = delta.x end
            tolua.getmethod(tolua.findtype('TriggerListener'), 'onAddTrigger'):Call(card, View, 'onDrag', View.onDrag)");
        card.GetComponent<DragTriggerListener>().OnDrag(new PointerEventData(EventSystem.current) { delta = new Vector2(3, 0) });
        // Lua numbers arrive in C# as doubles, so the delta is compared as 3.0.
        Assert.Equal(3.0, lua["View.dx"]);
    }

    [Fact]
    public void PageTurnCallsItsCallbackAndChangesThePages()
    {
        Boot();
        PageSetTable.Init();
        // The EventSystem child of UIRoot is switched off while the page turns and switched back
        // on by Finished.
        GameObject eventSystem = TestEnv.Child(new GameObject("UIRoot"), "EventSystem");
        GameObject[] pages = new GameObject[4];
        for (int id = 0; id < 4; id++)
        {
            pages[id] = new GameObject("page" + id);
            // The page stays inactive while its components are added, so Unity runs their Awake
            // and OnEnable only after m_id is set.
            pages[id].SetActive(false);
            if (id < 2)
            {
                pages[id].AddComponent<MeshRenderer>();
            }
            else
            {
                pages[id].AddComponent<SkinnedMeshRenderer>();
            }
            pages[id].AddComponent<PageComponent>().m_id = id;
            pages[id].SetActive(true);
        }
        GameObject book = new GameObject("book");
        book.AddComponent<Animator>();
        PageAnimationFunction events = book.AddComponent<PageAnimationFunction>();

        bool turned = false;
        // L2R reads row 1011 from PageSetTable; it disables input at once and starts the book's
        // LtoR state.
        PageManager.GetInstance().L2R(1011, new LCCB(() => turned = true));
        Assert.False(eventSystem.activeSelf);
        Assert.True(book.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LtoR"));
        TestEnv.Frames(1);
        // The animation events are called by hand, ChangeLeft first and then Finished, one frame
        // apart.
        events.ChangeLeft();
        TestEnv.Frames(1);
        events.Finished();

        Assert.True(turned);
        Assert.True(eventSystem.activeSelf);
        // Both renderer kinds, skinned and plain, end with the page_lobby_l material.
        Assert.Equal("page_lobby_l", pages[2].GetComponent<SkinnedMeshRenderer>().sharedMaterial.name);
        Assert.Equal("page_lobby_l", pages[0].GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void GuidePrefabLoadsWithItsCallbackInFront()
    {
        Boot();
        TestEnv.MakeUIRoot();
        FKGuideLoadComponent loader = new GameObject("GuideLoader").AddComponent<FKGuideLoadComponent>();
        GameObject loaded = null;
        // The object callback and the LCCB are registered under the guide id before LoadGuide;
        // neither runs until a frame has passed.
        loader.SetCallback("1", obj => loaded = (GameObject)obj);
        bool called = false;
        loader.SetLCCB("1", new LCCB(() => called = true));
        loader.LoadGuide("1");
        Assert.False(called);
        TestEnv.Frames(1);
        Assert.True(called);
        Assert.Same(loaded, loader.goMaps["1"]);
        Assert.Same(UIRoot.GetFrontViewLayer(), loaded.transform.parent);

        // Unloaded and loaded again after its Lua callback has run, the step shows its new object.
        loader.Unload("1");
        loader.LoadGuide("1");
        TestEnv.Frames(1);
        Assert.Same(loaded, loader.goMaps["1"]);
        Assert.Same(UIRoot.GetFrontViewLayer(), loaded.transform.parent);
    }

    [Fact]
    public void GuideComponentLoadsByItsBareNameAndCallsLuaAndItsLccb()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        // The info table marks the guide as UI, and its Target is set from C#; the Bubble type
        // loads the prefab named Component_Bubble and passes it to GuideManager.Init.
        LuaTable info = (LuaTable)lua.DoString(@"
            GuideManager = {}
            function GuideManager.Init(self, obj) self.obj = obj end
            return { IsUI = true }")[0];
        info["Target"] = new GameObject("target");
        bool called = false;
        GuideExpressionMgr.GetInstance().LoadComponent(GuideComponentType.Bubble, new LCCB(() => called = true), info);
        TestEnv.Frames(2);
        GameObject bubble = (GameObject)lua["GuideManager.obj"];
        Assert.Equal("Component_Bubble", bubble.name);
        Assert.True(called);
        Assert.Same(UIRoot.GetFrontViewLayer(), bubble.transform.parent);
    }

    [Fact]
    public void GuideArrowHeadSitsOnTheTargetAndItsDotsArcTowardIt()
    {
        Boot();
        GameObject to = new GameObject("to");
        // The target lies 40 units down z, so the head must sit on it and its first child must
        // point downward.
        to.transform.position = new Vector3(0, 0, 40);
        GuideExpressionMgr.GetInstance().CreateArrow(new GameObject("from"), to, Vector3.zero);
        TestEnv.Frames(15);
        Transform head = GameObject.Find("Arrow").transform;
        Assert.Equal(to.transform.position, head.position);
        Assert.True(head.GetChild(0).forward.y < 0);
        // The dot named "2" lies between the ends in z and above them in y, so the dots form an
        // arc.
        Transform dot = GameObject.Find("2").transform;
        Assert.InRange(dot.position.z, 1f, 39f);
        Assert.True(dot.position.y > 1f);
    }

    [Fact]
    public void CountdownEndsAndHidesTheButton()
    {
        Boot();
        HeroTable.Init();
        // The countdown reads player 1's hero, so HeroTable is loaded and a tid is set before
        // StartButton runs.
        Singleton<TcgMapManager>.GetInstance().m_player1Tid = 1;
        new GameObject("SceneInput").AddComponent<SceneInputMgr>();
        GameObject button = new GameObject("StartButton");
        GameObject anim = TestEnv.Child(button, "Button");
        anim.AddComponent<Animator>();
        TestEnv.Child(anim, "baoshi").AddComponent<Animator>();
        StartButton sb = button.AddComponent<StartButton>();
        sb.EnergySlot = TestEnv.Child(button, "EnergySlot");
        sb.EnergySlot.AddComponent<MeshRenderer>();
        TestEnv.Frames(1);

        TimeManager time = TimeManager.Instance;
        // The countdown end is 60 s past the current timestamp.
        sb.StartCountdown(60, 30, (int)time.GetTimeStamp() + 60);
        TestEnv.Frames(1);
        Assert.True(sb.IsCountdown);
        // Server time is moved 61 s ahead so the countdown ends within one frame; finally restores
        // it so later tests see an unshifted clock.
        time.SyncServerTime(time.GetLocalTimeStamp() + 61);
        try
        {
            TestEnv.Frames(1);
        }
        finally
        {
            time.SyncServerTime(time.GetLocalTimeStamp());
        }
        Assert.False(sb.IsCountdown);
        // At the end of the countdown the button is moved out of sight to (999,999,999), and its
        // animator enters DaoJishi.
        Assert.Equal(new Vector3(999, 999, 999), button.transform.position);
        Assert.True(anim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DaoJishi"));
    }

    [Fact]
    public void TalkingDataEventFromLuaIsLogged()
    {
        LuaState lua = Boot();
        List<string> logs = Logs();
        // The Lua stubs return fixed values, so the event line logged by CustomEvent is the same
        // on every run.
        lua.DoString(@"
            PlayerModel = { CSIsHasTutorialDetail = function() return true end, CSGetTutorialDetail = function() return 4 end }
            GameBattleMode = { CSGetChapter = function() return 2 end }
            TalkingDataManager.GetInstance():CustomEvent(3, { step = 'deal' })");
        Assert.Contains("TalkingDataGA.OnEvent 523 {step=deal}", logs);
    }
}
