/*
 * Gathers callbacks fired during scene, chapter, deal and card-pack animations and forwards each
 * to another system: Lua functions reached through LuaManager, expressions through ExpCommand or
 * ExpressionManager, AudioManager, the CameraMgr scene mask, CheckPoint, HandMgr and PageManager.
 * Handlers read their data from singletons at call time, such as the player gids and current map
 * row on TcgMapManager. The only instance state is two one-shot Action fields, set elsewhere and
 * consumed by onClipPlayFinished and onPlayCardDestory. Show handlers activate the shared scene
 * mask and hide handlers expect it still active. ReconnectClear is static and needs no instance.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DataModel;
using Chronicle;
using LuaInterface;
using Network;
using System;
using Cross;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using DG.Tweening.Plugins.Options;


public class AnimationFunction : MonoBehaviour
{
	/// <summary>
	/// One-shot callback assigned by other code; onClipPlayFinished takes it and nulls it, so each
	/// assignment fires at most once.
	/// </summary>
	public Action m_finishedFunc = null;
	/// <summary>
	/// One-shot callback consumed by onPlayCardDestory; unlike m_finishedFunc it is invoked first
	/// and nulled afterwards.
	/// </summary>
	public Action m_cardPlayDestoryFunc = null;
	private float time;

	/// <summary>
	/// Passes the GameShowMode table as the first argument, the way a Lua method receives its own
	/// table, followed by both player gids and player 1's tid.
	/// </summary>
	public void onSceneOverChapters()
	{
		Log.LogXy(" <color=yellow> onSceneOverChapters  事件回调!!!!!!!</color>");
		TcgMapManager tcgmapManager = Singleton<TcgMapManager>.GetInstance();

		// 播放表情
		Singleton<LuaManager>.GetInstance().CallFunction(
		    "GameShowMode.ShowCheckPointEndExpression"
		    , Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode")
		    , tcgmapManager.m_player1Gid
		    , tcgmapManager.m_player2Gid
		    , tcgmapManager.m_player1Tid);

	}

	/// <summary>
	/// Queues an ExpCommand from player 1 aimed at player 2 with the expression id left empty; if
	/// the map manager singleton is null nothing is queued and the chapter UI is not shown.
	/// </summary>
	public void onSceneChaptersUIShow()
	{
		string expressionId = string.Empty;

		TcgMapManager tcgmapManager = Singleton<TcgMapManager>.GetInstance();
		ExpCommand expCmd = SingletonComponent<ExpCommand>.GetInstance();

		if (tcgmapManager != null)
		{

			// 先播放表情
			expCmd.AddCommand(tcgmapManager.m_player1Gid, new uint[] { tcgmapManager.m_player2Gid }, expressionId);
			// SwitchChapter(true) runs only from the Play completion callback, so the chapter UI
			// appears after the queued command finishes rather than alongside it.
			expCmd.Play(() =>
			{
				Log.LogXy(" <color=yellow> onSceneChaptersUIShow  事件回调!!!!!!!</color> ");
				// 然后显示关卡信息UI
				Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SwitchChapter", Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode"), true);
			});
		}
	}

	/// <summary>
	/// The object is looked up by name on each call; a missing object or a missing Animator makes
	/// the call a silent no-op.
	/// </summary>
	public void onSceneDisappear(string _goName)
	{
        Log.LogXy("onSceneDisappear  事件回调!!!!!!!");
        GameObject goName = GameObject.Find(_goName);
        if (null != goName)
        {
            Animator anim = goName.GetComponent<Animator>();
            if (null != anim)
            {
                anim.Play("disappear");
            }
        }
	}

    public void onGameSceneAppearSound()
    {
        // The current map's row is looked up on each call; the rise sound plays, then the
        // environmental start expression with caster 0 and no targets. The DisAppear handler below
        // mirrors this with the fall and end fields.
        SingletonComponent<AudioManager>.GetInstance().PlaySound((uint)MapTable.Get(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapId).m_iBGESceneRise);
        SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(MapTable.Get(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapId).m_iEnvironmentalStart.ToString(), 0, new uint[0]);
    }

    public void onGameSceneDisAppearSound()
    {
        SingletonComponent<AudioManager>.GetInstance().PlaySound((uint)MapTable.Get(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapId).m_iBGESceneFall);
        SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(MapTable.Get(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapId).m_iEnvironmentalEnd.ToString(), 0, new uint[0]);
    }
    
	/// <summary>
	/// Same sequence as onSceneChaptersUIShow, but with the caller's expression id and
	/// SwitchChapter(false), so the UI disappear starts only once the expression completes.
	/// </summary>
	public void onSceneChaptersUIDisappear(string _expressionId)
	{
		TcgMapManager tcgmapManager = Singleton<TcgMapManager>.GetInstance();
		ExpCommand expCmd = SingletonComponent<ExpCommand>.GetInstance();

		if (tcgmapManager != null)
		{
			// 先播放表情
			expCmd.AddCommand(tcgmapManager.m_player1Gid, new uint[] { tcgmapManager.m_player2Gid }, _expressionId);
			expCmd.Play(() =>
			{
				Log.LogXy(" <color=yellow> onSceneChaptersUIDisappear  事件回调!!!!!!!</color>");
				// 然后播放UI消失动画
				Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SwitchChapter", Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode"), false);
			});
		}
	}

	public void onSceneBookTurning(string _goName)
	{
        // The expression id comes from ConfigTable row 1; the completion delegate only logs.
        SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(ConfigTable.Get(1).m_uiBookTurning.ToString(), 0, new uint[0], null, delegate()
		{
			Log.LogXy("onSceneBookTurning  事件回调!!!!!!!");
		});
	}

    /// <summary>
    /// Unlike onSceneDisappear, the target object is always the one named "Scene" and the state
    /// name comes from the argument.
    /// </summary>
    public void onSceneAppear(string animName)
    {
        Log.LogXy("onSceneAppear  事件回调!!!!!!!");
        GameObject goName = GameObject.Find("Scene");
        if (null != goName)
        {
            Animator anim = goName.GetComponent<Animator>();
            if (null != anim)
            {
                anim.Play(animName);
            }
        }
    }

    public void onSceneNodeShow()
    {
        Log.LogXy(" <color=yellow> onSceneNodeShow  事件回调!!!!!!!</color>");
        // CheckPoint is initialised on every call before effects are played: empty points and the
        // head point get star effects with true, then empty points also get the enemy loop effect
        // with false.
        CheckPoint.Instance.Initialize();
        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.EEmpty,"FX_JieDianKongXian_Star",true);
        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.EHead,"FX_ChangJing_JieDianTouXian_Star", true);
        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.EEmpty, "FX_ChangJing_EnemyJieDian_Loop", false);
        
    }

    public void onSceneNodeHide()
    {
        Log.LogXy(" <color=yellow> onSceneNodeHide  事件回调!!!!!!!</color>");
        CheckPoint.Instance.HideAllPointEffects(true);
    }
	
	public void onSceneOnStage(string _expressionId)
	{
		TcgMapManager tcgmapManager = Singleton<TcgMapManager>.GetInstance();

		// 先播放表情
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(HeroTable.Get(tcgmapManager.m_player1Tid).m_sStartCheckPointP,
			tcgmapManager.m_player1Gid, new uint[] { tcgmapManager.m_player2Gid }, null, delegate() {
				Log.LogXy(" <color=yellow> onSceneOnStage  事件回调!!!!!!!</color>");
		}, false);
	}

	public void onSceneHandAppear(string _goName)
	{
        Log.LogXy("onSceneHandAppear 事件回调!!!!!!!");
        GameObject goName = GameObject.Find(_goName);
        if (null != goName)
        {
            Animator anim = goName.GetComponent<Animator>();
            if (null != anim)
            {
                // Layer 0 and normalized time 0 make the "appear" state restart from its first
                // frame even if it is already playing.
                anim.Play("appear", 0, 0);
            }
        }
	}

    public void onSceneHandAppearFinished()
    {
        Log.LogXy("onSceneHandAppearFinished  事件回调!!!!!!!");
    }

    public void onSceneLoadAnimPlayEnd()
    {
        Log.LogXy("onSceneLoadAnimPlayEnd  事件回调!!!!!!!");
        // Reports the end of the show animation for the current map name, then drops unused cached
        // resources.
        Singleton<TcgMapManager>.GetInstance().onShowAnimEnd(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapName);
        Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
    }

    public void onSceneUnLoadAnimPlayEnd()
    {
        Log.LogXy("onSceneUnLoadAnimPlayEnd  事件回调!!!!!!!");
        // Counterpart of onSceneLoadAnimPlayEnd; no cache clearing is done on this path.
        Singleton<TcgMapManager>.GetInstance().onHideAnimEnd(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapName);
    }
	
	public void onSceneBGBlurEnabled()
	{
        Log.LogXy("onSceneBGBlurEnabled  事件回调!!!!!!!");
		UIRoot.BlurEnabled();
	}

	public void onSceneBGBlurDisabled()
	{
        Log.LogXy("onSceneBGBlurDisabled  事件回调!!!!!!!");
		UIRoot.BlurDisabled();
	}

    public void onSceneStartButtonPutDownSound()
    {
        Log.LogXy("onSceneStartButtonPutDownSound  事件回调!!!!!!!");
        SingletonComponent<AudioManager>.GetInstance().PlaySound(30060020);
    }

	#region 动画调用

    public void PlaySound(string _bgeId)
    {
        Log.LogXy("PlaySound  事件回调!!!!!!!");
        // Convert.ToUInt32 returns 0 for a null string and throws for text that is not a number or
        // is outside the uint range, such as "-1".
        SingletonComponent<AudioManager>.GetInstance().PlaySound(Convert.ToUInt32(_bgeId));
    }

	public void PlayExpression(string _expId)
	{
		// Plays with caster 0, no targets and no attributes; only the completion is logged.
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(_expId, 0, null, null, delegate()
		{
			Log.LogXy("PlayExpression id : " + _expId + " finished");
		});
	}

	/// <summary>
	/// 功能传入一个Object的名字，然后播放这个Object上根目录的Animator动画。
	/// 主要是为了做地图上的交互
	/// </summary>
	public void PlaySceneAnim(string _objName)
	{
		// Enables the Animator on every object TcgMapManager returns for the name rather than
		// playing a named state; objects without an Animator are skipped.
		List<GameObject> gameObjects = Singleton<TcgMapManager>.GetInstance().GetObjects(_objName);
		for (int i = 0; i < gameObjects.Count; ++i)
		{
			Animator animator = gameObjects[i].GetComponent<Animator>();
			if (null != animator)
			{
				animator.enabled = true;
			}
		}
	}

	public void onPlaySceneBGM()
	{
        Log.LogXy("onPlaySceneBGM  事件回调!!!!!!!");
        // Uses the current map row's m_sBGMP1 expression with caster 0 and no targets;
        // onPlaySceneDefaultBGM plays a caller-supplied id the same way.
        SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(MapTable.Get(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapId).m_sBGMP1, 0, new uint[0]);
	}

	public void onPlaySceneDefaultBGM(string _expId)
	{
        Log.LogXy("onPlaySceneDefaultBGM  事件回调!!!!!!!");
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(_expId, 0, new uint[0]);
	}

    //播放大英雄动作
    public void onScenePlayBigHeroAnim()
    {
        Log.LogXy("onScenePlayBigHeroAnim 事件回调!!!!!!!");

		// The emotion id comes from ConfigTable row 1's m_uiEnemyWait; Convert.ToUInt32(0) is
		// simply 0.
		Singleton<CharacterMgr>.GetInstance ().PlayEmotion (ConfigTable.Get (1).m_uiEnemyWait.ToString (), Convert.ToUInt32 (0));
    }

	public void onScenePlayBigHeroAnimByID(string _expId)
	{
		Log.LogXy("onScenePlayBigHeroAnim 事件回调!!!!!!!");
		
		// Same call as onScenePlayBigHeroAnim but with the caller's emotion id.
		Singleton<CharacterMgr>.GetInstance ().PlayEmotion (_expId, Convert.ToUInt32 (0));
	}

    public void onEnemyAppearAnim()
    {
        // The big hero is shown before its row is read, so if HeroTable.Get returns null the hero
        // still appears but no walk-in expression plays.
        Singleton<CharacterMgr>.GetInstance().ShowBigHero();
        uint baseTid = BigHero.GetBigHeroID();
        HeroTable heroTable = HeroTable.Get(baseTid);
        if (null != heroTable)
        {
		    // Caster is MyGid; targets are EnemyGid followed by the static big hero id.
		    SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(heroTable.m_sHalfModelWalkInP, (uint)Singleton<CharacterMgr>.GetInstance().MyGid, new uint[] { (uint)Singleton<CharacterMgr>.GetInstance().EnemyGid, (uint)BigHero.s_BigHeroID }, null, delegate()
			{
				Log.LogXy("onEnemyAppearAnim finish 事件回调!!!!!!!");
			});
        }
    }

    /// <summary>
    /// 显示结束回调，点击形象界面方块的回调
    /// </summary>
    public void onEndShowAnim()
    {
        // The mask is activated first because an Animator on an inactive GameObject cannot play a
        // state.
        Chronicle.CameraMgr.Instance.SceneMask.SetActive(true);
        Animator animator = Chronicle.CameraMgr.Instance.SceneMask.GetComponent<Animator>();
        animator.Play("Appear_FullBlack");
    }

    /// <summary>
    ///  结束回调
    /// </summary>
    public void onEnd_BigHeroDisappear()
    {
        // Nothing plays when no big hero exists.
        BigHero bigHero = Singleton<CharacterMgr>.GetInstance().GetBigHero();
        if (null != bigHero)
        {
            // Uses the existing big hero's own Tid; concatenating "" turns the field into a string
            // and a null into an empty string.
            string disappearExpression = HeroTable.Get(bigHero.Tid).m_sHalfModelLeaveP+"";
			// EnemyGid is both the caster and the first target.
			SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(disappearExpression, (uint)Singleton<CharacterMgr>.GetInstance().EnemyGid, new uint[] { (uint)Singleton<CharacterMgr>.GetInstance().EnemyGid, (uint)BigHero.s_BigHeroID }, null, delegate()
			{
			}, false);
        }
    }

    /// <summary>
    ///  结束回调
    /// </summary>
    public void onEnd_CharacterDisappear()
    {
        TcgMapManager tcgmapManager = Singleton<TcgMapManager>.GetInstance();
		// Fixed expression id played from player 1 toward player 2; the completion delegate is
		// empty.
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle("2009",
			tcgmapManager.m_player1Gid, new uint[] { tcgmapManager.m_player2Gid }, null, delegate() {
		}, false);
    }

    /// <summary>
    /// 结束回调
    /// </summary>
    public void onEnd_CameraRecovery(int lookEnum)
    {
        // The argument goes to MoveCamera unchanged; onCameraFocusToEnemyPlayer makes the same
        // call with 2.
        CameraMgr.Instance.MoveCamera(lookEnum);
    }

    /// <summary>
    /// 结束回调
    /// </summary>
    public void onEnd_CardsDisappear()
    {
        LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode");
        Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.DestroyAllCardGos", tTable);

    }

    /// <summary>
    /// Order matters: the camera path goes and the mask is hidden before ProjectPlayState.ClearAll
    /// and then RealClear.
    /// </summary>
    public void onEndClear()
    {
        // 结束回调
        Chronicle.CameraMgr.Instance.DestroyCameraPath();
        Chronicle.CameraMgr.Instance.SceneMask.SetActive(false);
        ProjectPlayState.ClearAll();
        ProjectPlayState.RealClear();
    }

    /// <summary>
    /// 显示结束回调，点击形象界面方块的回调
    /// </summary>
    public void onEndHideAnim()
    {
        // Expects the mask to be active, as onEndShowAnim leaves it; it stays active here and
        // onEndClear deactivates it.
        Animator animator = CameraMgr.Instance.SceneMask.GetComponent<Animator>();
        animator.Play("Disappear_FullBlack");
    }

    /// <summary>
    /// 重连怪可能会删除一些资源，这时候要将所有动画先进行清理。
    /// </summary>
    public static void ReconnectClear()
    {
        // 停止动画特效
        SingletonComponent<ExpCommand>.GetInstance().Pause();
        // The expression queue is paused and emptied whatever the game state.
        SingletonComponent<ExpCommand>.GetInstance().RemoveAll();
        // The remaining teardown runs only in ePlayState: Lua card and player objects, camera
        // path, scenes, characters, the battle mode, the ban-pick, hand and checkpoint managers,
        // and finally the default sky.
        if (Singleton<StateManager>.GetInstance().GetCurState().m_iKey == EGameState.ePlayState)
        {
            LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode");
            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.DestroyAllCardGos", tTable);
            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.DestroyAllPlayerGos", tTable);

            Chronicle.CameraMgr.Instance.DestroyCameraPath();
            Singleton<TcgMapManager>.GetInstance().ClearAllScenes();
            Singleton<CharacterMgr>.GetInstance().ClearAll();
            LuaInterface.LuaTable tLuaTable = Singleton<LuaManager>.GetInstance().GetLuaTable("GameBattleMode");
            // GameBattleMode.Destroy is fetched as a LuaFunction and run through
            // ProjectPlayState.DoLua instead of through CallFunction.
            LuaInterface.LuaFunction tLuaFunction = tLuaTable.GetLuaFunction("Destroy");
            ProjectPlayState.DoLua(tLuaTable, tLuaFunction);
            Chronicle.BanPickMgr.Instance.Destroy();
            Chronicle.HandMgr.Instance.Destroy();
            Chronicle.CheckPoint.Instance.Destroy();
            SingletonComponent<SkyBoxManager>.GetInstance().ShowSky1();
        }
    }

    public void onClipPlayFinished()
    {
        // The field is cleared before the call, so a value the callback itself assigns here is
        // kept for the next clip.
        if (m_finishedFunc != null)
        {
            Action func = m_finishedFunc;
            m_finishedFunc = null;
            func.Invoke();
        }
    }

    public void onPlayCardDestory()
    {
        if (m_cardPlayDestoryFunc != null)
        {
            // Because the field is nulled after the call, any new value the callback assigns here
            // is discarded.
            m_cardPlayDestoryFunc.Invoke();
            m_cardPlayDestoryFunc = null;
        }
    }

    public void onShowEnemyCard1(float time)
    {
        Log.LogXy("onShowEnemyCard1 事件回调!!!!!!!");
        LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("DealStage");
        // The float argument is forwarded unchanged; step 2 below does the same, while step 3
        // passes nothing.
        Singleton<LuaManager>.GetInstance().CallFunction("DealStage.Run1StepOfShowEnemyCards",tTable,time);
    }

    public void onShowEnemyCard2(float time)
    {
        Log.LogXy("onShowEnemyCard2 事件回调!!!!!!!");
        LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("DealStage");
        Singleton<LuaManager>.GetInstance().CallFunction("DealStage.Run2StepOfShowEnemyCards", tTable,time);
    }

    public void onShowEnemyCard3()
    {
        Log.LogXy("onShowEnemyCard3 事件回调!!!!!!!");
        LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("DealStage");
        Singleton<LuaManager>.GetInstance().CallFunction("DealStage.Run3StepOfShowEnemyCards", tTable);
    }

    /// <summary>
    /// 进入摸牌阶段把其他界面都隐藏。。。
    /// </summary>
    /// <param name="_expId"></param>
    public void onShowBlur(string _expId)
    {
		// The expression plays asynchronously; the mask is activated and starts "Appear" at once
		// without waiting for it, then the seen-card text event is dispatched.
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(_expId, 0, new uint[0], null, delegate()
		{
			Log.LogXy("onShowBlur finished");
		});
        CameraMgr.Instance.SceneMask.SetActive(true);
        CameraMgr.Instance.SceneMask.GetComponent<Animator>().Play("Appear");
        Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "show_seen_card_txt");
    }


    /// <summary>
    /// 退出摸牌阶段恢复到未进入的状态。
    /// </summary>
    public void onHideBlur(string _expId)
    {
		SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(_expId, 0, new uint[0], null, delegate()
		{
			Log.LogXy("onHideBlur finished");
		});
        // The mask is not reactivated here, so this relies on onShowBlur having left it active,
        // and it stays active after "Disappear".
        CameraMgr.Instance.SceneMask.GetComponent<Animator>().Play("Disappear");
		Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "hide_seen_card_txt");
    }

    public void onShowChapterHint()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "ChapterHint_show");

        //PC提示
        if (SingletonComponent<ExpressionManager>.GetInstance().m_isEditor)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "ChapterHint_hide");
            Singleton<TcgMapManager>.GetInstance().onShowAnimEnd(Singleton<TcgMapManager>.GetInstance().CurrentSceneMapName);
        }
    }

	/// <summary>
	/// 显示新手引导
	/// </summary>
	public void onShowGuide(int _guideId)
	{
		// The guide id reaches GuideManager.Call unchanged after the GuideManager table.
		Singleton<LuaManager>.GetInstance().CallFunction("GuideManager.Call", Singleton<LuaManager>.GetInstance().GetLuaTable("GuideManager"), _guideId);
	}

    public void onHideChapterHint()
    {
    }

    /// <summary>
    /// 镜头做到移动到播放镜头的路径。
    /// </summary>
    public void onCameraMoveToCameraPath()
    {
        Chronicle.CameraMgr.Instance.PlayCameraAnimation_MoveToCameraPath();
    }

    /// <summary>
    /// 抬头看天空
    /// </summary>
    public void onCameraRaiseUp()
    {
        Chronicle.CameraMgr.Instance.PlayCameraAnimation_RaiseUp();
    }

    public void onCameraFocusToEnemyPlayer()
    {
        // Same MoveCamera call that onEnd_CameraRecovery makes, with the fixed value 2.
        Chronicle.CameraMgr.Instance.MoveCamera(2);
    }

    public void onShowThrowTheModel()
    {
        // Same pattern as onEnemyAppearAnim, but plays the hero row's m_sHalfModelDeployMiniatureP
        // expression.
        Singleton<CharacterMgr>.GetInstance().ShowBigHero();
        uint baseTid = BigHero.GetBigHeroID();
        HeroTable heroTable = HeroTable.Get(baseTid);
        if (null != heroTable)
        {
		    SingletonComponent<ExpressionManager>.GetInstance().PlaySingle(heroTable.m_sHalfModelDeployMiniatureP, (uint)Singleton<CharacterMgr>.GetInstance().MyGid, new uint[] { (uint)Singleton<CharacterMgr>.GetInstance().EnemyGid, (uint)BigHero.s_BigHeroID }, null, delegate()
			{
				Log.LogXy("onShowThrowTheModel finish 事件回调!!!!!!!");
			});
        }
    }


	/// <summary>
	/// 进入战斗界面时候做的翻页。
	/// </summary>
	/// <param name="flag">Flag.</param>
    public void onPagingInBattle(int flag)
    {
        LuaInterface.LuaTable tTable = Singleton<LuaManager>.GetInstance().GetLuaTable("GameBattleMode");
        object[] objs = Singleton<LuaManager>.GetInstance().CallFunction("GameBattleMode.GetChapter", tTable);
        uint chapter = Convert.ToUInt32(objs[0]);
        // Flag 2 reads the next chapter; for example GetChapter returning 2 with flag 2 gives
        // chapter 3.
        if (flag == 2)
        {
            ++chapter;
        }
        object[] objsTwo = Singleton<LuaManager>.GetInstance().CallFunction("GameBattleMode.GetLevelID", tTable);
        uint levelTid = Convert.ToUInt32(objsTwo[0]);
        // Chapter is 1-based into m_viMapID, so chapter 3 reads element 2 as the map id.
        uint mapTid = Convert.ToUInt32(LevelTable.Get(levelTid).m_viMapID[chapter-1]);
		// The page id handed to PageManager.R2L comes from this map row's m_iPageid.
		MapTable map = MapTable.Get(mapTid);
        // 注意这个界面的ID是PageTable中的ID啊！！
        Singleton<PageManager>.GetInstance().R2L(Convert.ToUInt32(map.m_iPageid), null);
    }

    /// <summary>
    /// Dispatches the first-turn show event, then blurs the background; onFirstTurnHide reverses
    /// both.
    /// </summary>
    public void onFirstTurnShow()
    {
        // 显示时间戳
        Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "First_Turn_Show");
        // 背景图虚化处理
        UIRoot.BlurEnabled();
    }

    public void onFirstTurnHide()
    {
        // 隐藏时间戳
        Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "First_Turn_Hide");
        // 背景图去除虚化处理
        UIRoot.BlurDisabled();
    }

    /// <summary>
    /// 开始发牌,在状态机中设置的回调。
    /// </summary>
    /// <param name="index">开始的第几张牌，应该大于0</param>
    public void ShowDealCardEffect(int index)
    {
        // The index is 1-based: with five positions, index 3 uses DealCardPosition[2] and an index
        // above 5 does nothing.
        if (index <= Chronicle.HandMgr.Instance.DealCardPosition.Length)
        {
            Transform tCardsRoot = GameObject.Find("UIInBattle/UIInBattle").transform.Find("UIImageCardQueue/playerRoot");
            Dictionary<uint,CommandAttribute> attribute = new Dictionary<uint, CommandAttribute>();
            // The single attribute is keyed 0 and moves the effect from the player card root's
            // position to the deal slot, parented under that root.
            attribute[0] = new CommandAttribute() { MoveTo = Chronicle.HandMgr.Instance.DealCardPosition[index-1],
                                                    MoveFrom = tCardsRoot.position,
                                                    TsParent = tCardsRoot
            };
            SingletonComponent<ExpressionManager>.GetInstance().PlaySingle("10920", 0, new uint[0], attribute);
        }
    }

    public void ShowDealCard(int index)
    {
        // Also 1-based into DealCards; the card is activated before its CardMesh tid is read.
        if (index <= Chronicle.HandMgr.Instance.DealCards.Length)
        {
            Chronicle.HandMgr.Instance.DealCards[index-1].SetActive(true);
            uint tTid = Chronicle.HandMgr.Instance.DealCards[index-1].GetComponent<CardMesh>().Tid;
            int cardType = CardTable.Get(tTid).m_iType;
            int cardQuality = CardTable.Get(tTid).m_iQuality;
            string banpickCard;
            // Type 1 selects the Card01 effects and any other type Card02; quality 1 gives the
            // plain name, 5 the C suffix and any other quality B, so type 2 quality 3 gives
            // FX_BanPickCardAppear_Card02B.
            if (cardType == 1)
            {
                if(cardQuality == 1)
                {
                    banpickCard = "FX_BanPickCardAppear_Card01";
                }
                else if(cardQuality == 5)
                {
                    banpickCard = "FX_BanPickCardAppear_Card01C";
                }
                else
                {
                    banpickCard = "FX_BanPickCardAppear_Card01B";
                }
            }
            else
            {
                if(cardQuality == 1)
                {
                    banpickCard = "FX_BanPickCardAppear_Card02";
                }
                else if(cardQuality == 5)
                {
                    banpickCard = "FX_BanPickCardAppear_Card02C";
                }
                else
                {
                    banpickCard = "FX_BanPickCardAppear_Card02B";
                }
            }
            // A template child of BanPickCard02 is cloned, parented to the card and reset to local
            // origin, identity rotation and unit scale so it sits exactly on the card.
            GameObject banpickAppear = GameObject.Instantiate(GameObject.Find("BanPickCard02").transform.Find(banpickCard).gameObject) as GameObject;
            banpickAppear.transform.SetParent(Chronicle.HandMgr.Instance.DealCards[index - 1].transform);
            banpickAppear.transform.localPosition = Vector3.zero;
            banpickAppear.transform.localRotation = Quaternion.identity;
            banpickAppear.transform.localScale = new Vector3(1, 1, 1);
            banpickAppear.SetActive(true);
            banpickAppear.name = "AppearEffect";
            // The first Animator in the card or its children restarts "Card_BanPick_Appear" from
            // time 0.
            Animator anim = Chronicle.HandMgr.Instance.DealCards[index - 1].GetComponentInChildren<Animator>();
            anim.Play("Card_BanPick_Appear", 0, 0);
        }
    }

    public void ShowDealCardEnd()
    {
        // The deal finishes in HandMgr before the player card root's Animator plays "State".
        Chronicle.HandMgr.Instance.DealAction();
        Transform deckRoot = UIRoot.GetPlayerCardRoot();
        var anim = deckRoot.GetComponent<Animator>();
        anim.Play("State");
    }

	/// <summary>
	/// 切换至牌包更替结束
	/// </summary>
	public void onChangeCardPackEnd(){
		// These card-pack handlers call global Lua functions by name without passing a table.
		Singleton<LuaManager>.GetInstance().CallFunction("OpenCardPackView_SetChangeCardPackEnd");
	}

	/// <summary>
	/// 启动牌包动画开盒结束。
	/// </summary>
	public void onCardPackOpeningEnd(){
		Singleton<LuaManager>.GetInstance().CallFunction("OpenCardPackView_OpeningEnd");
	}

	public void onCardPackCardAppear(){
		Singleton<LuaManager>.GetInstance().CallFunction("OpenCardPackView_CardAppear");
	}

	public void onCardPackCardAppearEnd(){
		Singleton<LuaManager>.GetInstance().CallFunction("OpenCardPackView_CardAppearEnd");
	}

	public void onMatchingDisappear(){
		// Dispatches the matching-found disappear event through ModuleContext.
		Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "matching_find_disappear");
	}

	public void onBattleViewAppear(){
	}

	public void onBanpickCoinAppear(){
		// Goes through ExpCommand.PlaySingle with caster 0 rather than ExpressionManager.
		SingletonComponent<ExpCommand>.GetInstance().PlaySingle("220031", 0);
	}

	public void onFirstTurnAni(){
	}



	#endregion

}
