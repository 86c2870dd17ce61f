/*
 * Runs the start button's countdown against an end timestamp in seconds. StartCountdown sets the
 * end time and the energy-flow window. LateUpdate then reads TimeManager's millisecond clock each
 * frame. It scrolls the energy-slot material's texture offsets from -20 toward 0 across the
 * window, and plays cues in order, tracked by indexPlaySound. When time runs out, LateUpdate turns
 * off scene input and parks the button far away; Play puts it back at its start position. Start
 * must run before StartCountdown, because Start caches the material and animators.
 */
using System;
using System.Linq;
using UnityEngine;
using LuaInterface;

public class StartButton : MonoBehaviour
{
    public static StartButton Instance { get; private set; }

    // 闪电球位置偏移值
    public const float FlowStartOffsetX = -20f;
    /// <summary>
    /// The 20-unit gap between start and end offsets is the distance LateUpdate scrolls over the
    /// flow window.
    /// </summary>
    public const float FlowEndOffsetX = 0f;

    /// <summary>
    /// 倒计时总共需要的时间s
    /// </summary>
    private float m_CountdownTotalTime;

    /// <summary>
    /// 倒计时充能流动的时间s
    /// </summary>
    private float m_CountdownEnergyFlowTime;

    /// <summary>
    /// 倒计时结束时间戳 s
    /// </summary>
    private long m_CountdownEndTime;

    /// <summary>
    /// 倒计时结束时间戳 s
    /// </summary>
    public int CountdownEndTime
    {
        get { return (int)m_CountdownEndTime; }
    }

    /// <summary>
    /// 倒计时剩余时间 s
    /// </summary>
    public int CountdownLeftTime
    {
        get
        {
            long currentTime = Chronicle.TimeManager.Instance.GetTimeStamp(false);
            // The end time is stored in seconds, so it is scaled to milliseconds to match the
            // clock. End 100 at clock 95500 gives (100000-95500)/1000 = 4; integer division drops
            // the half second.
            long endTime = m_CountdownEndTime * 1000;
            // s
            return (int)((endTime - currentTime) / 1000);
        }
    }

    /// <summary>
    /// 是否正在倒计时
    /// </summary>
    public bool IsCountdown { set; get; }

    /// <summary>
    /// 闪电球对象
    /// </summary>
    public GameObject EnergySlot;

    /// <summary>
    /// 闪电球材质
    /// </summary>
    private Material m_EnergySlotMat;

    /// <summary>
    /// 按钮动画
    /// </summary>
    private Animator m_StartBtnAnimator;

    /// <summary>
    /// 宝石动画
    /// </summary>
    private Animator m_JewelAnimator;

    /// <summary>
    /// Tcg 地图管理器
    /// </summary>
    TcgMapManager tmm;

    /// <summary>
    /// 多人勇者的音效
    /// </summary>
    uint heroSoundId;

    /// <summary>
    /// 倒计时时使用, 控制音效按顺序播放
    /// </summary>
    int indexPlaySound;

    /// <summary>
    /// 动态加载声道对象, 用于跳出倒计时是销毁
    /// </summary>
    AudioLoadComponent loopSound;

    /// <summary>
    /// 初始位置, 倒计时结束的时候, 会隐藏起来
    /// </summary>
    Vector3 initPos;

    [LuaInterface.NoToLuaAttribute]
    public void Start()
    {
        Instance = this;
        initPos = transform.position;
        // Reading .material gives this renderer its own material instance, so offset changes
        // affect only this slot.
        m_EnergySlotMat = EnergySlot.GetComponent<MeshRenderer>().material;
        m_EnergySlotMat.SetTextureOffset("_2AddTex", new Vector2(FlowStartOffsetX, 0));
        m_EnergySlotMat.SetTextureOffset("_BlendTex", new Vector2(FlowStartOffsetX, 0));

        // Defaults that stay in force only until StartCountdown replaces them.
        m_CountdownTotalTime = 90f;
        m_CountdownEnergyFlowTime = 45f;
        m_CountdownEndTime = 0;
        IsCountdown = false;

        // Expects the first child to carry the button Animator and to have a child named "baoshi"
        // with the jewel Animator.
        m_StartBtnAnimator = transform.GetChild(0).GetComponent<Animator>();
        m_JewelAnimator = transform.GetChild(0).Find("baoshi").GetComponent<Animator>();

        //增加多人特技
        tmm = Singleton<TcgMapManager>.GetInstance();
        // Reads the hero entry for m_player1Tid, so TcgMapManager must have entered a scene before
        // this runs.
        heroSoundId = HeroTable.Get(tmm.m_player1Tid).m_uiHeroSoundID;
        indexPlaySound = 0;
    }

    [LuaInterface.NoToLuaAttribute]
    public void LateUpdate()
    {
        if (!IsCountdown)
            return;

        long currenttime = Chronicle.TimeManager.Instance.GetTimeStamp(false);
        // Seconds left, as a float: end 100 at clock 95500 gives 4.5.
        float leftTime = Convert.ToSingle((m_CountdownEndTime * 1000 - currenttime) / 1000.0);   // s

        // Seconds elapsed inside the flow window. With a flow of 45 and 60 seconds left, this is
        // -15, so the frame returns early. Nothing scrolls or sounds until the last 45 seconds.
        float energyFlowTime = m_CountdownEnergyFlowTime - leftTime;
        if (energyFlowTime <  0)
        {
            return;
        }
        // indexPlaySound tracks the cues: 0 starts the looping sound, 1 waits for the quarter-left
        // Lua cue, 2 waits for the final-five-seconds sound, and 3 means all have played.
        if (indexPlaySound == 0)
        {
            indexPlaySound ++;
            loopSound = SingletonComponent<AudioManager>.GetInstance().PlaySound(30060026);
        }
        // With a flow of 45 and 22.5 seconds left: -20 + (22.5/45)*20 = -10. Once time passes zero
        // the value would exceed 0, so Min holds it at 0.
        float flowOffsetX = Mathf.Min(FlowStartOffsetX + (energyFlowTime / m_CountdownEnergyFlowTime) * 20f, 0f);
        m_EnergySlotMat.SetTextureOffset("_1AddTex", new Vector2(flowOffsetX, 0));
        m_EnergySlotMat.SetTextureOffset("_2AddTex", new Vector2(flowOffsetX, 0));
        m_EnergySlotMat.SetTextureOffset("_BlendTex", new Vector2(flowOffsetX, 0));

        //倒计时剩余时间还剩下四分之一时间
        if ((leftTime / m_CountdownEnergyFlowTime <= 0.25f) && (indexPlaySound == 1))
        {
            indexPlaySound++;

            LuaTable gameShow = Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode", true);
            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.DaojishiAudio",gameShow  );
        }

        //倒计时剩余时间小于5
        if (leftTime <= 5f)
        {
            // 增加一个倒计时的动画
            m_StartBtnAnimator.Play("DaoJishi");
            // The stage check makes this sound play once, and only after the quarter cue.
            if (indexPlaySound == 2)
            {
                indexPlaySound++;
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30060027);
            }
        }
        // 倒计时时间到播放按钮消失动画
        if (leftTime < 0.0f)
        {
            // On expiry the looping sound stops and scene input is switched off. The cue stage
            // resets, and the button moves to (999,999,999) to hide it without deactivating; Play
            // moves it back.
            ClearLoopSound();
            Chronicle.SceneInputMgr.Instance.SwitchInputMode(Chronicle.ESceneInputMode.ENone);
            Chronicle.SceneInputMgr.Instance.Enable = false;

            IsCountdown = false;
            indexPlaySound = 0;

            transform.position = new Vector3(999, 999, 999);
        }
    }

    [LuaInterface.NoToLuaAttribute]
    public void OnDestroy()
    {
        ClearLoopSound();
        // Clears Instance only when it still points here, so a newer button's reference survives.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="totalTime">倒计时总时间 s</param>
    /// <param name="flowTime">倒计时充能流动时间(如果此时间小于总时间, 则与总时间一致) s </param>
    /// <param name="endTime">倒计时结束时间戳 s </param>
    public void StartCountdown(float totalTime, float flowTime, int endTime)
    {
        // The flow window is capped at the total time: total 30 with flow 45 gives 30. The end
        // time overwrites the previous one.
        IsCountdown = true;
        m_CountdownTotalTime = totalTime;
        m_CountdownEnergyFlowTime = Mathf.Min(totalTime, flowTime);
        m_CountdownEndTime = endTime;

        indexPlaySound = 0;

        // Min(-20, 0) is -20, so every new countdown restarts the flow from empty.
        float flowOffsetX = Mathf.Min(FlowStartOffsetX, FlowEndOffsetX);
        m_EnergySlotMat.SetTextureOffset("_1AddTex", new Vector2(flowOffsetX, 0));
        m_EnergySlotMat.SetTextureOffset("_2AddTex", new Vector2(flowOffsetX, 0));
        m_EnergySlotMat.SetTextureOffset("_BlendTex", new Vector2(flowOffsetX, 0));
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    public void StopCountdown()
    {
        IsCountdown = false;
        // Play("Over") also stops the looping sound and restores the button's position.
        Play("Over");
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName">动画名</param>
    public void Play(string animName)
    {
        ClearLoopSound();
        transform.position = initPos;
        if (m_StartBtnAnimator != null)
        {
            // Restarts the state from its first frame on layer 0. Update(0) applies that pose now
            // instead of on the next frame.
            m_StartBtnAnimator.Play(animName, 0, 0f); 
            m_StartBtnAnimator.Update(0);
        }
    }

    /// <summary>
    /// 播放宝石动画
    /// </summary>
    /// <param name="animName"></param>
    public void PlayJewel(string animName)
    {
        if (m_JewelAnimator != null)
        {
            m_JewelAnimator.Play(animName, 0, 0f);
            m_JewelAnimator.Update(0);
        }
    }

    // 清理动态加载声音并销毁
    void ClearLoopSound()
    {
        if (loopSound != null)
        {
            // Stops the sound and drops the reference, so repeated calls do nothing.
            loopSound.Stop();
            loopSound = null;
        }
    }
}
