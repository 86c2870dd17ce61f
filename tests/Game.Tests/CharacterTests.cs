/*
 * Drives the game's character, card and camera code end to end through Lua. Boot starts the
 * environment and defines the Lua tables the game calls back; each of them appends a "name args;"
 * entry to the Lua string calls. Helpers then build the scene objects a test needs (cameras, board
 * slots, ban/pick roots) and feed one finger through Input.touches, so a ray from that screen
 * point can reach colliders such as the slot boxes. Each test runs frames after every input so the
 * game can react, then asserts on the calls log, transforms, layers and components. Boot must come
 * first in every test, because the later helpers and Lua snippets use what it sets up.
 */
using System;
using System.Reflection;
using Chronicle;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CharacterTests
{
    // As GameMain.InitManager starts them; `mgr` is Lua's CharacterMgr, `calls` collects what the game
    // tells Lua.
    static LuaState Boot()
    {
        LuaState lua = TestEnv.Boot();
        // Setting null leaves Input with an empty touch array, so no finger is down when the first
        // frame runs.
        Input.touches = null;
        ConfigInit.Init();
        // The log helper makes the order of game calls checkable: a ban followed by a pick gives
        // "ban 31 true;pick 32;". GetCardInitAtk answers 4 for every gid, which is the attack the
        // first test reads back, and GetCardWeight simply returns the gid.
        lua.DoString(@"
            mgr = CharacterMgr.GetInstance()
            calls = ''
            local function log(s) calls = calls .. s .. ';' end
            ClientBattleCard = { GetCardWeight = function(gid, tid) return gid end }
            GameBattleMode = { GetCardInitAtk = function(gid) return 4 end }
            GamePrecalculateMode = { GetPrecalState = function(gid) return 0 end }
            ClientBattleCardPack = {
                onInCheckPoint = function(gid, slot) log('in ' .. gid .. ' ' .. slot) end,
                onOutCheckPoint = function(slot) log('out ' .. slot) end,
                onExchangeCheckPoint = function(from, to) log('swap ' .. from .. ' ' .. to) end,
            }
            BanPickStage = { OnBanCard = function(gid, selected) log('ban ' .. gid .. ' ' .. tostring(selected)) end }
            ShowCardStage = { OnPickCard = function(gid, handle) log('pick ' .. gid) end }
            CardsCollectionData = {}
            function CardsCollectionData.GetMainState(self) return 1 end
            function CardsCollectionData.GetMoveCardSum(self, tid) return 1 end
            function CardsCollectionData.GetCardCanDrag(self, tid) return true end
            SelectState = { SelectCard = function(tid) log('select ' .. tid) end }");
        return lua;
    }

    /// <summary>
    /// Returns the named direct child, or creates it under parent with its local position kept. Two
    /// calls with one name therefore yield the same object, so Board's five slot effects all land
    /// under a single _SlotEffect rather than five.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        Transform found = parent.transform.Find(name);
        if (found != null)
        {
            return found.gameObject;
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // The scene camera (with its SceneMask) and the front camera, as UIRoot hands them to CameraMgr.
    static Camera SceneCameras()
    {
        // The Mask child gets a MeshCollider but no MeshFilter, so rays miss it until a test gives
        // it a mesh, as the front-mask test does.
        GameObject go = new GameObject("3dCamera");
        Camera camera = go.AddComponent<Camera>();
        Child(go, "SceneMask").AddComponent<Animator>();
        Camera front = Child(go, "Front3DCamera").AddComponent<Camera>();
        Child(front.gameObject, "Mask").AddComponent<MeshCollider>();
        CameraMgr.Instance.OriginalSceneCamera = camera;
        CameraMgr.Instance.FrontSceneCamera = front;
        return camera;
    }

    /// <summary>
    /// Projects through the camera CameraMgr reports as the scene camera, so a test sets up cameras
    /// first; in these tests that is SceneCameras or TestEnv.MakeUIRoot.
    /// </summary>
    static Vector3 Screen(Vector3 world)
    {
        return CameraMgr.Instance.SceneCamera.WorldToScreenPoint(world);
    }

    // A point on the card, off the middle: the card's pivot is its bottom edge, and the shipped collider
    // covers the card.
    static Vector3 OnCard(GameObject card)
    {
        return Screen(card.transform.position + new Vector3(1.2f, 3.6f, 0));
    }

    static void Touch(Vector3 screen)
    {
        // Each finger position is a single touch in phase Moved; a press and a lift show up only
        // as a touch appearing in one frame and the touch list being empty in a later one.
        Input.touches = new[] { new Touch { position = new Vector2(screen.x, screen.y), phase = TouchPhase.Moved } };
    }

    /// <summary>
    /// One frame with the finger down on the point, then one with no touch, so the game sees a
    /// press and a release at the same spot.
    /// </summary>
    static void Tap(Vector3 screen)
    {
        Touch(screen);
        TestEnv.Frames(1);
        Input.touches = null;
        TestEnv.Frames(1);
    }

    /// <summary>
    /// Attack 4 comes from Boot's GetCardInitAtk; HP starts at 2, and after it is set to 1 the
    /// number material's _Color2 is expected to be green.
    /// </summary>
    [Fact]
    public void LuaCreatesFindsAndRemovesACardAndAHero()
    {
        LuaState lua = Boot();
        lua.DoString(@"
            card = mgr:CreateNormalCard(11, 1, true, function(gid) calls = calls .. 'card ' .. gid .. ';' end)
            hero = mgr:CreateHero(21, 1, function(gid) calls = calls .. 'hero ' .. gid .. ';' end)");
        TestEnv.Frames(60);

        Assert.Contains("card 11;", (string)lua["calls"]);
        Assert.Contains("hero 21;", (string)lua["calls"]);
        GameObject card = (GameObject)lua.DoString("return mgr:GetCharacterGameObject(11)")[0];
        Assert.Same(lua["card"], card);
        CardMesh mesh = card.GetComponent<CardMesh>();
        Assert.Equal(11, mesh.Gid);
        Assert.Equal(1u, mesh.Tid);
        Assert.Same(mesh.CardObj.transform.parent, card.transform);
        Assert.Equal("CBMesh", mesh.CardObj.name);
        Assert.Equal(4, mesh.GetCardValue(ECardValueType.EAttack));
        Assert.Equal(2, mesh.GetCardValue(ECardValueType.EHp));
        mesh.SetCardValue(ECardValueType.EHp, 1);
        Assert.Equal(1, mesh.GetCardValue(ECardValueType.EHp));
        Assert.Equal(Color.green, mesh.CardNums.NumMaterial.GetColor("_Color2"));

        GameObject hero = (GameObject)lua.DoString("return mgr:GetCharacterGameObject(21)")[0];
        Assert.Equal(1u, hero.GetComponent<Hero>().Tid);
        Assert.Equal("Char/prefab/Hero_Warrior", hero.transform.GetChild(0).name);

        lua.DoString("mgr:RemoveCharacter(11) mgr:RemoveCharacter(21)");
        TestEnv.Frames(1);
        // A destroyed Unity object compares equal to null while the C# reference remains, which is
        // why these checks use == null rather than Assert.Null.
        Assert.True(card == null);
        Assert.True(hero == null);
        Assert.Null(lua.DoString("return mgr:GetCharacterGameObject(11)")[0]);
    }

    /// <summary>
    /// Gids are 10 + tid, so tids 2, 3 and 4 give cards 12, 13 and 14, and the load callbacks must
    /// fire in that order; the quality-2 monster, tid 4, is expected to carry HP 4.
    /// </summary>
    [Fact]
    public void LuaCreatesACardOfEachTypeAndOfAHigherQualityWithItsNumbers()
    {
        LuaState lua = Boot();
        // CardTable: 2 a support card, 3 a skill card, 4 a monster of quality 2.
        lua.DoString(@"
            for tid = 2, 4 do
                mgr:CreateNormalCard(10 + tid, tid, true, function(gid) calls = calls .. 'card ' .. gid .. ';' end)
            end");
        TestEnv.Frames(60);

        Assert.Equal("card 12;card 13;card 14;", lua["calls"]);
        foreach (int gid in new[] { 12, 13, 14 })
        {
            CardMesh mesh = CharacterMgr.GetInstance().GetCharacterGameObject((uint)gid).GetComponent<CardMesh>();
            Assert.NotNull(mesh.CardObj.transform.Find("Number").GetComponent<MeshFilter>().mesh);
        }
        Assert.Equal(4, CharacterMgr.GetInstance().GetCharacterGameObject(14).GetComponent<CardMesh>().GetCardValue(ECardValueType.EHp));
    }

    [Fact]
    public void TheCreateRoleStateShowsTheBookHeroOnItsStandAndTakesItAway()
    {
        Boot();
        GameObject stand = new GameObject("SelectedModelPosition");
        ProjectCreateRoleState state = new ProjectCreateRoleState();

        // The bare object named SelectedModelPosition is the only stand made; 30 frames after In
        // its first child must be the show prefab, and one frame after Out it must be empty and
        // the book hero gone from CharacterMgr.
        state.In();
        TestEnv.Frames(30);
        Assert.Equal("Char/prefab/Hero_Warrior_Show", stand.transform.GetChild(0).name);
        Assert.NotNull(CharacterMgr.GetInstance().GetCharacterGameObject((uint)BookHero.s_BookHeroId));

        state.Out();
        TestEnv.Frames(1);
        Assert.Equal(0, stand.transform.childCount);
        Assert.Null(CharacterMgr.GetInstance().GetCharacterGameObject((uint)BookHero.s_BookHeroId));
    }

    [Fact]
    public void TappingADungeonCardCallsItsLuaFunctionUntilItIsRemoved()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        GameObject card = (GameObject)lua.DoString(@"
            local function tap(parm, defend) calls = calls .. 'tap ' .. parm.stage .. ' ' .. defend.hp .. ';' end
            return mgr:CreateDungeonsCard(41, 1, nil, { stage = 3 }, tap, { hp = 7 })")[0];
        card.transform.position = new Vector3(0, 0, 20);
        TestEnv.Frames(30);
        Vector3 at = OnCard(card);

        // The first tap must log the card's two tables once (stage 3, hp 7); the tap after
        // RemoveDungeonsCard must log nothing, so calls holds exactly one entry.
        Tap(at);
        lua.DoString("mgr:RemoveDungeonsCard(41)");
        Tap(at);

        Assert.Equal("tap 3 7;", lua["calls"]);
        Assert.True(card == null);
        Assert.Null(lua.DoString("return mgr:GetDungeonsCard(41)")[0]);
    }

    // Point_1 and Point_2 with their slots "1".."4" (anchor, slot effects, a collider on layer 12),
    // the idle place and the hand slots.
    static void Board()
    {
        GameObject mine = new GameObject("Point_1");
        mine.transform.position = new Vector3(0, -4, 20);
        GameObject enemy = new GameObject("Point_2");
        for (int i = 1; i <= 4; i++)
        {
            GameObject slot = Child(mine, i.ToString());
            // Slot i sits at local x = i * 4 - 10, so slots 1 to 4 lie at -6, -2, 2 and 6 along
            // Point_1 at (0, -4, 20); slot 1's box is thus centred at (-6, -4, 20).
            slot.transform.localPosition = new Vector3(i * 4 - 10, 0, 0);
            Child(slot, "_Anchor");
            GameObject box = Child(slot, "Box");
            // Layer 12 is CheckPoint in LayerMask's name table; the thin 3 by 3 box is what a ray
            // from the finger has to hit to land on a slot.
            box.layer = 12;
            box.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.1f);
            foreach (string fx in new[] { "Blur", "TuoDong", "XuanTin", "Green", "TouXiang" })
            {
                Child(Child(slot, "_SlotEffect"), "FX_ChangJing_JieDian" + fx).AddComponent<Animator>();
            }
            GameObject other = Child(enemy, i.ToString());
            Child(other, "_Anchor");
            Child(Child(other, "_SlotEffect"), "FX_ChangJing_EnemyJieDian").AddComponent<Animator>();
        }
        Child(mine, "CardIdlePosition");
        Child(Child(Child(new GameObject("PlayerCardRoot"), "PlayerCard"), "CardSet1"), "Card1");
        CardBrowseMgr browse = new GameObject("CardBrowse").AddComponent<CardBrowseMgr>();
        browse.NormalBrowseCard = browse.SupportBrowseCard = browse.SkillBrowseCard = new GameObject[0];
        new GameObject("SceneInput").AddComponent<SceneInputMgr>();
    }

    // Lua hands a card to the drag; the finger moves onto the slot and lets go.
    static void DragOnto(GameObject card, Vector3 slot)
    {
        // The first touch is at a screen corner, away from cards and slots, and the card is handed
        // to the drag directly instead of being picked by a ray. Two frames to take it, three over
        // the slot, one after lifting.
        Touch(new Vector3(10, 10, 0));
        ((SceneInputShowCardImpl)SceneInputMgr.Instance.CurrentInputImpl).SetDragPointerHandler(card);
        TestEnv.Frames(2);
        Touch(Screen(slot));
        TestEnv.Frames(3);
        Input.touches = null;
        TestEnv.Frames(1);
    }

    [Fact]
    public void AHandCardDraggedOntoAFreeSlotAndAnotherOntoThatTakenSlotTellLua()
    {
        LuaState lua = Boot();
        SceneCameras();
        Board();
        // a goes onto free slot 1 and logs "in 11 1"; b dragged onto the same slot must first send
        // a out ("out 1") and then enter, leaving a back under the hand's Card1 with
        // CheckPointIndex -1.
        TcgMapManager.GetInstance().m_player1Tid = 1;
        lua.DoString("a = mgr:CreateNormalCard(11, 1, true, nil) b = mgr:CreateNormalCard(12, 1, true, nil)");
        TestEnv.Frames(60);
        HandMgr.Instance.Destroy();
        CheckPoint.Instance.Initialize();
        SceneInputMgr.Instance.SwitchInputMode(ESceneInputMode.EShowCard);
        GameObject a = (GameObject)lua["a"];
        GameObject b = (GameObject)lua["b"];
        // Moves b far away so the rays aimed at a and at slot 1 cannot hit it.
        b.transform.position = new Vector3(0, 100, 100);
        Vector3 slot1 = GameObject.Find("Point_1/1/Box").transform.position;

        // The finger takes a from the hand: on the card, up past its top, onto the slot.
        a.transform.SetParent(GameObject.Find("Card1").transform);
        a.transform.position = new Vector3(8, -10, 20);
        Touch(OnCard(a));
        TestEnv.Frames(1);
        Touch(Screen(a.transform.position + new Vector3(1.2f, 4.7f, 0)));
        TestEnv.Frames(1);
        Touch(Screen(slot1));
        TestEnv.Frames(3);
        Input.touches = null;
        TestEnv.Frames(1);
        Assert.Equal("in 11 1;", lua["calls"]);
        Assert.Equal(1, a.GetComponent<CardMesh>().CheckPointIndex);

        DragOnto(b, slot1);
        Assert.Equal("in 11 1;out 1;in 12 1;", lua["calls"]);
        Assert.Same(GameObject.Find("Point_1/1/_Anchor").transform, b.transform.parent);
        Assert.Equal(-1, a.GetComponent<CardMesh>().CheckPointIndex);
        Assert.Equal("Card1", a.transform.parent.name);
    }

    [Fact]
    public void TheSceneNodeShowEventStartsMyEmptySlotsAndLoopsTheEnemySlots()
    {
        Boot();
        SceneCameras();
        Board();

        // The scene clip's animation event.
        new GameObject("Scene").AddComponent<AnimationFunction>().onSceneNodeShow();

        Animator mine = GameObject.Find("Point_1/1/_SlotEffect/FX_ChangJing_JieDianBlur").GetComponent<Animator>();
        Animator enemy = GameObject.Find("Point_2/1/_SlotEffect/FX_ChangJing_EnemyJieDian").GetComponent<Animator>();
        // Slot 1's Blur effect of my side must be in the FX_JieDianKongXian_Star state and the
        // enemy's slot effect in its loop state right after the event.
        Assert.True(mine.GetCurrentAnimatorStateInfo(0).IsName("FX_JieDianKongXian_Star"));
        Assert.True(enemy.GetCurrentAnimatorStateInfo(0).IsName("FX_ChangJing_EnemyJieDian_Loop"));
    }

    [Fact]
    public void TappingBanPickCardsBansOneAndPicksTheOther()
    {
        LuaState lua = Boot();
        SceneCameras();
        Board();
        // The second card is created from the number 1 through IntToEnum and is later expected to
        // be picked; the two trailing comparisons show EBanPickState.Ban equals EBanState and not
        // EPickState.
        object[] cards = lua.DoString(@"
            local ban = mgr:CreateBanPickCard(31, 1, EBanPickState.Ban, function(id) end)
            local pick = mgr:CreateBanPickCard(32, 1, EBanPickState.IntToEnum(1), function(id) end)
            return ban, pick, EBanPickState.Ban == EBanPickState.EBanState, EBanPickState.Ban == EBanPickState.EPickState");
        GameObject ban = (GameObject)cards[0], pick = (GameObject)cards[1];
        // cards[2..] slices off the two comparison results, the third and fourth values Lua
        // returned.
        Assert.Equal(new object[] { true, false }, cards[2..]);
        TestEnv.Frames(60);
        SceneInputMgr.Instance.SwitchInputMode(ESceneInputMode.EBanPick);
        ban.transform.position = new Vector3(-3, 0, 20);
        pick.transform.position = new Vector3(3, 0, 20);
        // On the ban/pick stage the cards stand in front, on Front3dLayer.
        ban.layer = pick.layer = LayerMask.NameToLayer("Front3dLayer");

        Tap(OnCard(ban));
        Tap(OnCard(pick));

        Assert.Equal("ban 31 true;pick 32;", lua["calls"]);
        // Only the banned card ends up selected, with its ban flag under CBMesh switched on.
        Assert.True(ban.GetComponent<CardBpHandle>().Selected);
        Assert.True(ban.transform.Find("CBMesh/CardBanPickFlag").gameObject.activeSelf);
        Assert.False(pick.GetComponent<CardBpHandle>().Selected);
    }

    [Fact]
    public void LuaDropsTheBanPickCardsFromTheCellOntoTheirSlots()
    {
        LuaState lua = Boot();
        // The scene's ban/pick card root, its eight slots and the cell the cards drop from.
        GameObject root = new GameObject("BanPickCard02");
        // The root stays inactive while the private cards and cell fields are filled by
        // reflection, so BanPickConfig's activation callbacks run only once both are set.
        root.SetActive(false);
        BanPickConfig config = root.AddComponent<BanPickConfig>();
        Transform[] slots = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            slots[i] = Child(root, "Card" + (i + 1)).transform;
            // i % 4 * 4 - 6 gives x of -6, -2, 2 and 6 in each row of four; y is 3 for Card1 to
            // Card4 and -3 for Card5 to Card8.
            slots[i].localPosition = new Vector3(i % 4 * 4 - 6, i < 4 ? 3 : -3, 0);
        }
        Transform cell = Child(root, "Cell").transform;
        cell.localPosition = new Vector3(0, 10, 0);
        typeof(BanPickConfig).GetField("cards", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, slots);
        typeof(BanPickConfig).GetField("cell", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, cell);
        root.SetActive(true);
        // Faces of each type and of quality 2 (CardTable 1 to 4).
        lua.DoString(@"
            drops = {}
            for pos = 1, 6 do
                local card = mgr:CreateBanPickCard(30 + pos, (pos - 1) % 4 + 1, pos % 2 == 1 and EBanPickState.EBanState or EBanPickState.EPickState, function(id) end)
                drops[pos] = { m_Gid = 30 + pos, m_posIndex = pos, go = card }
            end");
        // In the Lua loop, (pos - 1) % 4 + 1 gives tids 1, 2, 3, 4, 1, 2, and odd positions are
        // ban cards, even ones pick cards; each drop record keeps the gid, its slot position and
        // the card object.
        TestEnv.Frames(60);

        // BanPickMgr is reached through tolua by type name; each card is placed with
        // InitCardPosition first, then the six records are saved and dropped.
        lua.DoString(@"
            local T = tolua.findtype('Chronicle.BanPickMgr')
            local bp = tolua.getproperty(T, 'Instance'):Get(nil)
            for _, d in ipairs(drops) do tolua.getmethod(T, 'InitCardPosition'):Call(bp, d.go) end
            tolua.getmethod(T, 'SaveDropCards'):Call(bp, drops)
            tolua.getmethod(T, 'DropCards'):Call(bp)");
        // Right after DropCards card 31 sits at the cell's local position (0, 10, 0); after 150
        // more frames every card must be under the root at its own slot's local position.
        Assert.Equal(cell.localPosition, CharacterMgr.GetInstance().GetCharacterGameObject(31).transform.localPosition);
        TestEnv.Frames(150);

        for (int pos = 1; pos <= 6; pos++)
        {
            Transform card = CharacterMgr.GetInstance().GetCharacterGameObject((uint)(30 + pos)).transform;
            Assert.Same(root.transform, card.parent);
            Assert.Equal(slots[pos - 1].localPosition, card.localPosition);
        }

        // Each RemoveCards of the round tells Lua when its cards are gone.
        lua.DoString(@"
            GameShowMode = { DestroyCardGo = function(self, gid) end }
            removed = 0
            local T = tolua.findtype('Chronicle.BanPickMgr')
            bp = tolua.getproperty(T, 'Instance'):Get(nil)
            remove = tolua.getmethod(T, 'RemoveCards')
            remove:Call(bp, { 31 }, function() removed = removed + 1 end)");
        TestEnv.Frames(60);
        lua.DoString("remove:Call(bp, { 32 }, function() removed = removed + 1 end)");
        TestEnv.Frames(60);
        // Lua numbers come back as double, hence 2.0: one callback per RemoveCards call, each
        // given 60 frames.
        Assert.Equal(2.0, lua["removed"]);
    }

    [Fact]
    public void TappingTheFrontMaskCallsItsLuaFunctionWithItsTableAndArgument()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        GameObject mask = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>().gameObject;
        // Two vertices give the MeshCollider a box from (-1, -1, 0) to (1, 1, 0); without the
        // MeshFilter it has no box and no ray would hit it.
        mask.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, 1, 0) } };
        mask.layer = LayerMask.NameToLayer("Front3dLayer");
        mask.transform.position = new Vector3(0, 0, 10);
        lua["card"] = new GameObject("card");
        lua.DoString(@"
            View = {}
            function View.onMask(self, arg) masked = tostring(self == View) .. ' ' .. tostring(arg and arg.id) end
            local G, B, T, F = typeof('UnityEngine.GameObject'), typeof('System.Boolean'), typeof('LuaInterface.LuaTable'), typeof('LuaInterface.LuaFunction')
            tolua.getmethod(tolua.findtype('UIRoot'), 'EnterFront', G, G, B, T, F, T):Call(card, nil, false, View, View.onMask, { id = 7 })");
        // Tapping the mask's centre at (0, 0, 10) must call View.onMask as a method, with self as
        // View and arg as { id = 7 }, so masked reads "true 7".
        Tap(Screen(mask.transform.position));
        Assert.Equal("true 7", lua["masked"]);
    }

    [Fact]
    public void ACollectionCardDraggedOntoTheDeckPageIsSelectedInLua()
    {
        LuaState lua = Boot();
        TestEnv.MakeUIRoot();
        new GameObject("Stage_Book").transform.position = new Vector3(0, 0, 20);
        new GameObject("SceneInput").AddComponent<SceneInputMgr>();
        // Once loaded, Lua previews the card in front, as the collection cell does with its big card.
        GameObject card = (GameObject)lua.DoString(@"
            local G, B = typeof('UnityEngine.GameObject'), typeof('System.Boolean')
            local enterFront = tolua.getmethod(tolua.findtype('UIRoot'), 'EnterFront', G, G, B)
            card = mgr:CreateCollectCard(1, nil, function(gid) calls = calls .. 'loaded;' enterFront:Call(card, nil, false) end, true)
            return card")[0];
        // Still empty straight after creation: the load callback only runs once frames run.
        Assert.Equal("", lua["calls"]);
        card.transform.position = new Vector3(-3, 0, 20);
        TestEnv.Frames(60);
        int front = LayerMask.NameToLayer("Front3dLayer");
        Assert.Equal("loaded;", lua["calls"]);
        // The front preview must have moved both CBMesh and InfoName onto Front3dLayer.
        Assert.Equal(front, card.transform.Find("CBMesh").gameObject.layer);
        Assert.Equal(front, card.transform.Find("InfoName").gameObject.layer);
        // The preview closes and the collection screen lets the card be dragged.
        UIRoot.ExitFront(card);
        SceneInputMgr.Instance.SwitchInputMode(ESceneInputMode.ECollection);

        // The drag starts on the card and moves to x 1100 of the 1280-pixel screen at the same
        // height; during it a copy exists on the front layer, and the release must select tid 1 in
        // Lua and destroy the copy.
        Vector3 from = OnCard(card);
        Touch(from);
        TestEnv.Frames(1);
        Touch(new Vector3(1100, from.y, 0));
        TestEnv.Frames(5);
        GameObject copy = CardCollectHandle.s_copyCard;
        Assert.Equal(front, copy.layer);
        Input.touches = null;
        TestEnv.Frames(1);

        Assert.Equal("loaded;select 1;", lua["calls"]);
        Assert.Null(CardCollectHandle.s_copyCard);
        Assert.True(copy == null);
    }

    [Fact]
    public void TheCampaignCarouselStepsTheBoardsOneSlot()
    {
        Boot();
        Camera camera = SceneCameras();
        GameObject points = Child(camera.gameObject, "LevelSelectPoints");
        for (int i = 0; i < 5; i++)
        {
            GameObject point = Child(points, "P" + i);
            // P0 to P4 sit at local x -10, -5, 0, 5 and 10, 20 ahead on z; only P2 has grayscale
            // 0.
            point.transform.localPosition = new Vector3(i * 5 - 10, 0, 20);
            point.AddComponent<CampaignGrayScale>().m_grayScale = i == 2 ? 0 : 1;
        }
        CampaignManager campaign = CampaignManager.GetInstance();
        campaign.Init();
        TestEnv.Frames(60);
        campaign.initPosition();
        Assert.Equal(1, campaign.GetCampaignID());

        campaign.onLast();
        TestEnv.Frames(60);

        Assert.Equal(2, campaign.GetCampaignID());
        // The loaders follow the five slots, LevelBoard_01 first.
        Transform second = points.transform.GetChild(6);
        // Children 0 to 4 are P0 to P4, so child 6 is the second board the campaign added after
        // them; after onLast it must stand on P2 with _Lerp 0 on its picture material.
        Assert.Equal(points.transform.GetChild(2).position, second.position);
        Assert.Equal(0f, second.Find("default/Pic").GetComponent<MeshRenderer>().material.GetFloat("_Lerp"));
    }

    [Fact]
    public void LuaShakesThePathCameraAndMovesTheSceneCamera()
    {
        LuaState lua = Boot();
        Camera scene = SceneCameras();
        GameObject path = new GameObject("CameraPath");
        path.AddComponent<Animator>();
        path.AddComponent<CameraPath>();
        Camera pathCamera = Child(path, "Camera").AddComponent<Camera>();
        // The path camera's rest position, which the shake must leave and come back to.
        pathCamera.transform.localPosition = new Vector3(0, 1, 0);
        GameObject positions = new GameObject("CameraPositions");
        foreach (string p in new[] { "MainP", "LookFoeP", "EditorP", "GuideUIP", "CampaignP" })
        {
            Child(positions, p);
        }
        Transform lookFoe = positions.transform.Find("LookFoeP");
        lookFoe.position = new Vector3(0, 10, -5);
        positions.AddComponent<CameraMoveComponent>();
        // One frame lets the new path and camera-move components start before Lua uses them.
        TestEnv.Frames(1);

        lua.DoString(@"
            local cam = Chronicle.CameraMgr.Instance
            cam:InitCameraPath()
            cam:ShowShaker(1, 0.5, 10)
            cam:MoveCamera(1, function() calls = calls .. 'jumped;' end)
            cam:MoveCamera(2, function() calls = calls .. 'moved;' end)");
        // One frame in, the shake has moved the path camera off (0, 1, 0); after 60 more it must
        // be back, both MoveCamera callbacks must have run in order, and the scene camera must
        // stand at LookFoeP, (0, 10, -5).
        TestEnv.Frames(1);
        Assert.NotEqual(new Vector3(0, 1, 0), pathCamera.transform.localPosition);
        TestEnv.Frames(60);

        Assert.Equal(new Vector3(0, 1, 0), pathCamera.transform.localPosition);
        Assert.Equal("jumped;moved;", lua["calls"]);
        Assert.Equal(lookFoe.position, scene.transform.position);
    }
}
