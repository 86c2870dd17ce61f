/*
 * Plays background music on three independent channels and one-shot sound effects, each loaded
 * through an AudioLoadComponent placed on a new GameObject. Each music channel keeps a name-keyed
 * cache of loaded tracks plus the track now current. Switching tracks fades the current one to 0
 * and stops it, then either fades a cached track back in or creates and loads a new one. Sound
 * effects are looked up in BGETable by id and tracked per class id, separately for the player side
 * and the enemy side, so a new sound stops the previous sound of the same class. Settings live in
 * PlayerPrefs, and Init should run first so the on/off flags and the volumes have defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LuaInterface;

public class AudioManager : SingletonComponent<AudioManager> {

    /// <summary>
    /// Tracks loaded on the first music channel, keyed by the name passed to PlayBGM; only ClearBGM
    /// and Init empty it.
    /// </summary>
    private Dictionary<string, AudioLoadComponent> m_dicBGM = new Dictionary<string, AudioLoadComponent>();
    /// <summary>
    /// The first channel's current track. While a switch is fading out it still points at the old
    /// track, because it is reassigned inside the fade-out callback.
    /// </summary>
    private AudioLoadComponent m_curPlayBGM;
    
    /// <summary>
    /// The second and third channels mirror the first, each with its own cache and current track,
    /// so tracks on different channels can play at the same time.
    /// </summary>
    private Dictionary<string, AudioLoadComponent> m_dicBGM2 = new Dictionary<string, AudioLoadComponent>();
    private AudioLoadComponent m_curPlayBGM2;

    private Dictionary<string, AudioLoadComponent> m_dicBGM3 = new Dictionary<string, AudioLoadComponent>();
    private AudioLoadComponent m_curPlayBGM3;

    /// <summary>
    /// The latest player-side sound (isMy true) per BGETable class id; onSoundPlayFinished drops
    /// entries whose sound has ended.
    /// </summary>
    private Dictionary<uint, AudioLoadComponent> m_dicOnly = new Dictionary<uint, AudioLoadComponent>();
    /// <summary>
    /// The latest enemy-side sound per class id, kept apart so player and enemy sounds of one class
    /// do not cut each other off.
    /// </summary>
    private Dictionary<uint, AudioLoadComponent> m_dicEnemyOnly = new Dictionary<uint, AudioLoadComponent>();
    /// <summary>
    /// The latest sound per BGETable row id, used by StopBGE. Replaying an id overwrites its entry,
    /// and only StopBGE removes one.
    /// </summary>
    private Dictionary<uint, AudioLoadComponent> m_dicBGE = new Dictionary<uint, AudioLoadComponent>();

    private float m_musicVolume = 1.0f;
    private float m_soundVolume = 1.0f;
    /// <summary>
    /// The fade-in time from the most recent PlayBGM, PlayBGM2 or PlayBGM3 call, shared by all
    /// three channels; _onLoadedFinished reads whatever value is set when a load completes.
    /// </summary>
    private float m_fadeIn;

    /// <summary>
    /// PlayerPrefs keys. The two flags count as on only when they hold 1.
    /// </summary>
    public readonly string g_isMusicOn = "isMusicOn";
    public readonly string g_isSoundOn = "isSoundOn";
    public readonly string g_musicVolume = "MusicVolume";
    public readonly string g_soundVolume = "SoundVolume";
    /// <summary>
    /// The last pitch passed to any of the three SetBGM*Pitch methods.
    /// </summary>
    public float m_pitch = 1.0f;

    public float MusicVolume
    {
        get
        {
            // The getter re-reads PlayerPrefs each time, so the field only mirrors the stored
            // value; until Init writes a default, GetFloat returns 0.
            m_musicVolume = PlayerPrefs.GetFloat(g_musicVolume);
            return m_musicVolume;
        }
        set
        {
            m_musicVolume = value;
            PlayerPrefs.SetFloat(g_musicVolume, m_musicVolume);

            // Every cached track on all three channels gets the new volume at once, whether it is
            // playing or stopped.
            foreach (var t in m_dicBGM)
            {
                AudioSource audioSource = t.Value.GetComponentInChildren<AudioSource>();
                audioSource.volume = m_musicVolume;
            }

            foreach (var t in m_dicBGM2)
            {
                AudioSource audioSource = t.Value.GetComponentInChildren<AudioSource>();
                audioSource.volume = m_musicVolume;
            }

            foreach (var t in m_dicBGM3)
            {
                AudioSource audioSource = t.Value.GetComponentInChildren<AudioSource>();
                audioSource.volume = m_musicVolume;
            }
        }
    }

    public float SoundVolume
    { 
        get
        {
            m_soundVolume = PlayerPrefs.GetFloat(g_soundVolume);
            return m_soundVolume;
        }
        set
        {
            // Only stored here; sounds already playing keep their volume, because
            // _onLoadedFinished reads SoundVolume only when a sound starts.
            m_soundVolume = value;
            PlayerPrefs.SetFloat(g_soundVolume, m_soundVolume);
        }
    }

	/// <summary>
	/// Writes defaults only for missing keys (both flags on as 1, both volumes 0.5), so saved
	/// choices survive. It then clears the first channel's cache and the first two current-track
	/// references; the third channel is left as it is.
	/// </summary>
	public void Init(){

        if (!PlayerPrefs.HasKey(g_isMusicOn))
        {
            PlayerPrefs.SetInt(g_isMusicOn, 1);
        }

        if (!PlayerPrefs.HasKey(g_isSoundOn))
        {
            PlayerPrefs.SetInt(g_isSoundOn, 1);
        }

        if (!PlayerPrefs.HasKey(g_musicVolume))
        {
            PlayerPrefs.SetFloat(g_musicVolume, 0.5f);
        }

        if (!PlayerPrefs.HasKey(g_soundVolume))
        {
            PlayerPrefs.SetFloat(g_soundVolume, 0.5f);
        }

        m_dicBGM.Clear();
        m_curPlayBGM = null;
        m_curPlayBGM2 = null;
    }
	
    /// <summary>
    /// Returns false only when music is off; otherwise true, even while the switch still waits on a
    /// fade-out or a load. _file is used only when the name is not cached. Example: with A current,
    /// PlayBGM(f, "B", 1, 2) tweens A toward 0 with 2 as the fade-out argument, then stops A and
    /// loads B, which ramps up to MusicVolume using 1 once loaded.
    /// </summary>
    public bool PlayBGM(string _file, string _name, float _fadeIn, float _fadeOut)
    {
        if (!IsMusicOn())
        {
            return false;
        }
        m_fadeIn = _fadeIn;
        
        // Null when this name has not been played on this channel since the cache was last
        // cleared.
        AudioLoadComponent alc = GetBGM(_name);
        if(m_curPlayBGM != null)
        {
            //  背景音乐要播放的和正在播放的是同一个的话直接返回了
            if(m_curPlayBGM == alc)
            {
                return true;
            }

            // An existing TweenAudioVolume on the source is reused, so repeated switches do not
            // stack components.
            AudioSource audio = m_curPlayBGM.GetComponentInChildren<AudioSource>();

            TweenAudioVolume tw = audio.GetComponent<TweenAudioVolume>();

            if(null == tw)
            {
                tw = audio.gameObject.AddComponent<TweenAudioVolume>();
            }

            // Everything after the fade-out happens in this callback, including the reassignment
            // of m_curPlayBGM, so a second call before it fires still sees the old track as
            // current.
            tw.Init(audio, 0, _fadeOut, delegate()
            {
                audio.Stop();
                if (null == alc)
                {
                    // The new GameObject is named after the track and hosts the loader;
                    // _onLoadedFinished starts playback and the fade-in once the prefab arrives.
                    GameObject go = new GameObject();
                    go.name = _name;
                    alc = go.AddComponent<AudioLoadComponent>();
                    alc.onLoad(_file, _name, _onLoadedFinished);
                    // Dictionary.Add throws on a duplicate key, so a duplicate is only logged, and
                    // the new loader still becomes current.
                    if (!m_dicBGM.ContainsKey(_name))
                    {
                        m_dicBGM.Add(_name, alc);
                    }
                    else
                    {
                        Log.LogXy("contains key = " + _name);
                    }
                }
                else
                {
                    // A cached track restarts from volume 0 and ramps up to the present
                    // MusicVolume using the fade-in time.
                    AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                    audio2.volume = 0;
                    audio2.Play();

                    TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                    if (null == tw2)
                    {
                        tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                    }
                    tw2.Init(audio2, MusicVolume, _fadeIn, null);
                }

                m_curPlayBGM = alc;
            });
        }
        else
        {
            // With nothing current, the requested track starts at once, with no fade-out step.
            if (null == alc)
            {
                GameObject go = new GameObject();
                go.name = _name;
                alc = go.AddComponent<AudioLoadComponent>();
                alc.onLoad(_file, _name, _onLoadedFinished);
                if (!m_dicBGM.ContainsKey(_name))
                {
                    m_dicBGM.Add(_name, alc);
                }
                else
                {
                    Log.LogXy("contains key = " + _name);
                }
            }
            else
            {
                AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                audio2.volume = 0;
                audio2.Play();
                TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                if (null == tw2)
                {
                    tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                }
                tw2.Init(audio2, MusicVolume, _fadeIn, null);
            }
            
            m_curPlayBGM = alc;
        }
        
        return true;
    }

    /// <summary>
    /// Same procedure as PlayBGM, using the second channel's cache and current track.
    /// </summary>
    public bool PlayBGM2(string _file, string _name, float _fadeIn, float _fadeOut)
    {
        if (!IsMusicOn())
        {
            return false;
        }
        m_fadeIn = _fadeIn;
        
        AudioLoadComponent alc = GetBGM2(_name);
        if (m_curPlayBGM2 != null)
        {
            //  背景音乐要播放的和正在播放的是同一个的话直接返回了
            if (m_curPlayBGM2 == alc)
            {
                return true;
            }

            AudioSource audio = m_curPlayBGM2.GetComponentInChildren<AudioSource>();

            TweenAudioVolume tw = audio.GetComponent<TweenAudioVolume>();

            if (null == tw)
            {
                tw = audio.gameObject.AddComponent<TweenAudioVolume>();
            }

            tw.Init(audio, 0, _fadeOut, delegate()
            {
                audio.Stop();
                if (null == alc)
                {
                    GameObject go = new GameObject();
                    go.name = _name;
                    alc = go.AddComponent<AudioLoadComponent>();
                    alc.onLoad(_file, _name, _onLoadedFinished);
                    if (!m_dicBGM2.ContainsKey(_name))
                    {
                        m_dicBGM2.Add(_name, alc);
                    }
                    else
                    {
                        Log.LogXy("contains key = " + _name);
                    }
                }
                else
                {
                    AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                    audio2.volume = 0;
                    audio2.Play();

                    TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                    if (null == tw2)
                    {
                        tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                    }
                    tw2.Init(audio2, MusicVolume, _fadeIn, null);
                }

                m_curPlayBGM2 = alc;
            });
        }
        else
        {
            if (null == alc)
            {
                GameObject go = new GameObject();
                go.name = _name;
                alc = go.AddComponent<AudioLoadComponent>();
                alc.onLoad(_file, _name, _onLoadedFinished);
                if (!m_dicBGM2.ContainsKey(_name))
                {
                    m_dicBGM2.Add(_name, alc);
                }
                else
                {
                    Log.LogXy("contains key = " + _name);
                }
            }
            else
            {
                AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                audio2.volume = 0;
                audio2.Play();
                TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                if (null == tw2)
                {
                    tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                }
                tw2.Init(audio2, MusicVolume, _fadeIn, null);
            }

            m_curPlayBGM2 = alc;
        }

        return true;
    }

    /// <summary>
    /// Same procedure as PlayBGM, using the third channel's cache and current track.
    /// </summary>
    public bool PlayBGM3(string _file, string _name, float _fadeIn, float _fadeOut)
    {
        if (!IsMusicOn())
        {
            return false;
        }
        m_fadeIn = _fadeIn;

        AudioLoadComponent alc = GetBGM3(_name);
        if (m_curPlayBGM3 != null)
        {
            //  背景音乐要播放的和正在播放的是同一个的话直接返回了
            if (m_curPlayBGM3 == alc)
            {
                return true;
            }

            AudioSource audio = m_curPlayBGM3.GetComponentInChildren<AudioSource>();

            TweenAudioVolume tw = audio.GetComponent<TweenAudioVolume>();

            if (null == tw)
            {
                tw = audio.gameObject.AddComponent<TweenAudioVolume>();
            }

            tw.Init(audio, 0, _fadeOut, delegate()
            {
                audio.Stop();
                if (null == alc)
                {
                    GameObject go = new GameObject();
                    go.name = _name;
                    alc = go.AddComponent<AudioLoadComponent>();
                    alc.onLoad(_file, _name, _onLoadedFinished);
                    if (!m_dicBGM3.ContainsKey(_name))
                    {
                        m_dicBGM3.Add(_name, alc);
                    }
                    else
                    {
                        Log.LogXy("contains key = " + _name);
                    }
                }
                else
                {
                    AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                    audio2.volume = 0;
                    audio2.Play();

                    TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                    if (null == tw2)
                    {
                        tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                    }
                    tw2.Init(audio2, MusicVolume, _fadeIn, null);
                }

                m_curPlayBGM3 = alc;
            });
        }
        else
        {
            if (null == alc)
            {
                GameObject go = new GameObject();
                go.name = _name;
                alc = go.AddComponent<AudioLoadComponent>();
                alc.onLoad(_file, _name, _onLoadedFinished);
                if (!m_dicBGM3.ContainsKey(_name))
                {
                    m_dicBGM3.Add(_name, alc);
                }
                else
                {
                    Log.LogXy("contains key = " + _name);
                }
            }
            else
            {
                AudioSource audio2 = alc.GetComponentInChildren<AudioSource>();
                audio2.volume = 0;
                audio2.Play();
                TweenAudioVolume tw2 = audio2.GetComponent<TweenAudioVolume>();
                if (null == tw2)
                {
                    tw2 = audio2.gameObject.AddComponent<TweenAudioVolume>();
                }
                tw2.Init(audio2, MusicVolume, _fadeIn, null);
            }

            m_curPlayBGM3 = alc;
        }

        return true;
    }

	/// <summary>
	/// Stops a cached first-channel track by name but leaves m_curPlayBGM as it is. A later PlayBGM
	/// with the same name then returns at the equality check without restarting the track.
	/// </summary>
	public bool StopBGM(string _name)
    {
        AudioLoadComponent alc = GetBGM(_name);
        if(null == alc)
        {
            return false;
        }
        
        AudioSource audio = alc.GetComponentInChildren<AudioSource>();
        audio.Stop();
        
        return true;
    }
    
    /// <summary>
    /// Stops the current track without clearing the reference; returns false only when no track has
    /// become current.
    /// </summary>
    public bool StopCurrentBGM()
    {
        if(m_curPlayBGM != null)
        {
            AudioSource audio = m_curPlayBGM.GetComponentInChildren<AudioSource>();
            audio.Stop();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Second-channel counterparts of StopBGM and StopCurrentBGM, with the same rules.
    /// </summary>
    public bool StopBGM2(string _name)
    {
        AudioLoadComponent alc = GetBGM2(_name);
        if (null == alc)
        {
            return false;
        }

        AudioSource audio = alc.GetComponentInChildren<AudioSource>();
        audio.Stop();

        return true;
    }

    public bool StopCurrentBGM2()
    {
        if (m_curPlayBGM2 != null)
        {
            AudioSource audio = m_curPlayBGM2.GetComponentInChildren<AudioSource>();
            audio.Stop();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Third-channel counterparts of StopBGM and StopCurrentBGM, with the same rules.
    /// </summary>
    public bool StopBGM3(string _name)
    {
        AudioLoadComponent alc = GetBGM3(_name);
        if (null == alc)
        {
            return false;
        }

        AudioSource audio = alc.GetComponentInChildren<AudioSource>();
        audio.Stop();

        return true;
    }

    public bool StopCurrentBGM3()
    {
        if (m_curPlayBGM3 != null)
        {
            AudioSource audio = m_curPlayBGM3.GetComponentInChildren<AudioSource>();
            audio.Stop();
            return true;
        }
        return false;
    }

    /// <summary>
    /// TryGetValue leaves null for an unknown name instead of throwing, and the PlayBGM methods use
    /// that null to decide whether to load.
    /// </summary>
    public AudioLoadComponent GetBGM(string _name)
    {
        AudioLoadComponent alc = null;
        m_dicBGM.TryGetValue(_name, out alc);

        return alc;
    }

    public AudioLoadComponent GetBGM2(string _name)
    {
        AudioLoadComponent alc = null;
        m_dicBGM2.TryGetValue(_name, out alc);

        return alc;
    }

    public AudioLoadComponent GetBGM3(string _name)
    {
        AudioLoadComponent alc = null;
        m_dicBGM3.TryGetValue(_name, out alc);

        return alc;
    }

    /// <summary>
    /// Plays the entry's first prefab as a player-side sound.
    /// </summary>
    public AudioLoadComponent PlaySound(uint _bgeId)
    {
        return PlaySound(_bgeId, true);

    }
    //声音只播放一次，播放新的时中断前一个
    public AudioLoadComponent PlaySound(uint _bgeId, bool isMy)
    {
        AudioLoadComponent alc = null;
        // An unknown id returns null and changes no state.
        BGETable t = BGETable.Get(_bgeId);
        if (t != null)
        {
            if (isMy)
            {
                // Stopping the previous sound of the same class before starting the new one makes
                // sounds of that class interrupt each other.
                if (m_dicOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }
            else
            {
                if(m_dicEnemyOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }

            Log.LogXy("play sound " + _bgeId);

            string[] soundNames = t.m_vsPrefabName;
            // Always the first prefab name, so the table entry must hold at least one.
            string soundName = soundNames[0];
            // The path is built as Audio/BGEPrefab/<name>.prefab. When sound is off this returns
            // null, and that null is still stored below.
            alc = PlaySound("Audio/BGEPrefab/"+soundName + ".prefab", soundName);

            if (isMy)
            {
                // Replaces any earlier sound of this class id, so only the newest can be stopped
                // by the next call.
                if (m_dicOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicOnly.Add(t.m_uiClassID, alc);
                }
            }
            else
            {
                if (m_dicEnemyOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicEnemyOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicEnemyOnly.Add(t.m_uiClassID, alc);
                }
            }

            // Indexer assignment adds or replaces, so the row id always maps to its newest sound
            // for StopBGE.
            m_dicBGE[_bgeId] = alc;
        }
        return alc;
    }

    /// <summary>
    /// Works like the two-argument overload, except that _isRandom picks among the prefab names,
    /// and it writes no log line.
    /// </summary>
    public AudioLoadComponent PlaySound(uint _id, bool _isRandom, bool isMy)
    {
        AudioLoadComponent alc = null;

        BGETable t = BGETable.Get(_id);

        if (t != null)
        {
            if (isMy)
            {
                if (m_dicOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }
            else
            {
                if (m_dicEnemyOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }

            string[] soundNames = t.m_vsPrefabName;
            string soundName;

            if (_isRandom)
            {
                // The int overload of Random.Range excludes its upper bound; three names give
                // index 0, 1 or 2.
                int randomIndex = UnityEngine.Random.Range(0, soundNames.Length);
                soundName = soundNames[randomIndex];
            }
            else
            {
                soundName = soundNames[0];
            }

            alc = PlaySound("Audio/BGEPrefab/"+soundName + ".prefab", soundName);
            if (isMy)
            {
                if (m_dicOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicOnly.Add(t.m_uiClassID, alc);
                }
            }
            else
            {
                if (m_dicEnemyOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicEnemyOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicEnemyOnly.Add(t.m_uiClassID, alc);
                }
            }
            m_dicBGE[_id] = alc;
        }
        return alc;
    }
    
    /// <summary>
    /// A pending chain request. The three-argument PlaySound sets it to the next id's digits, and
    /// the next _onLoadedFinished appends the clip length, starts _waitSeconds and empties it.
    /// </summary>
    string soundCallBackLength = string.Empty;
    /// <summary>
    /// Plays audioId like the two-argument overload, then arranges for lastAudioId to play as a
    /// player-side sound once this clip's length has passed after loading.
    /// </summary>
    public AudioLoadComponent PlaySound(uint audioId, uint lastAudioId, bool isMy)
    {
        AudioLoadComponent alc = null;

        BGETable t = BGETable.Get(audioId);

        if (t != null)
        {
            if (isMy)
            {
                if (m_dicOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }
            else
            {
                if (m_dicEnemyOnly.TryGetValue(t.m_uiClassID, out alc) && alc != null)
                {
                    alc.Stop();
                }
            }

            Log.LogXy("play sound " + audioId);

            string[] soundNames = t.m_vsPrefabName;
            string soundName = soundNames[0];
            alc = PlaySound("Audio/BGEPrefab/" + soundName + ".prefab", soundName);

            if (isMy)
            {
                if (m_dicOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicOnly.Add(t.m_uiClassID, alc);
                }
            }
            else
            {
                if (m_dicEnemyOnly.ContainsKey(t.m_uiClassID))
                {
                    m_dicEnemyOnly[t.m_uiClassID] = alc;
                }
                else
                {
                    m_dicEnemyOnly.Add(t.m_uiClassID, alc);
                }
            }
            soundCallBackLength = lastAudioId.ToString();
            m_dicBGE[audioId] = alc;
        }
        return alc;
    }

    //只播放一次
    public AudioLoadComponent PlaySound(string _file, string _name)
    {
        // Returns null when sound is off, and callers store that null as it is.
        if (!IsSoundOn())
        {
            return null;
        }
        // Each call creates a new GameObject and loader; nothing here reuses earlier ones.
        GameObject go = new GameObject();
        go.name = _name;
        AudioLoadComponent alc = go.AddComponent<AudioLoadComponent>();
        alc.onLoad(_file, _name, _onLoadedFinished);
        return alc;
    }

    /// <summary>
    /// Load callback shared by music and sounds. An object carrying AudioSourceInfo gets
    /// SoundVolume at once; any other is treated as music and ramps from 0 to MusicVolume using
    /// m_fadeIn.
    /// </summary>
    private void _onLoadedFinished(GameObject _go)
    {
        AudioSource audio = _go.GetComponent<AudioSource>();
        audio.Play();

        if(null != _go.GetComponent<AudioSourceInfo>())
        {
            audio.volume = SoundVolume;
        }
        else
        {
            audio.volume = 0;
            TweenAudioVolume tw = _go.GetComponent<TweenAudioVolume>();
            if (null == tw)
            {
                tw = _go.AddComponent<TweenAudioVolume>();
            }
            tw.Init(audio, MusicVolume, m_fadeIn, null);
        }
        // A single-digit id (0 to 9) fails this length test and is never chained. Example: "1204"
        // and a 2.5 s clip give "1204,2.5", so sound 1204 plays 2.5 seconds later. Emptying the
        // string afterwards keeps the next loaded sound from chaining again.
        if (soundCallBackLength.Length > 1)
        {
            soundCallBackLength = soundCallBackLength + "," + audio.clip.length;
            // Starting the coroutine by name needs the string to match the method name
            // _waitSeconds exactly.
            StartCoroutine("_waitSeconds", soundCallBackLength);
            soundCallBackLength = string.Empty;
        }
    }

    /// <summary>
    /// Splits "id,seconds", waits that long, then plays the id through the one-argument PlaySound,
    /// which uses the first prefab on the player side.
    /// </summary>
    IEnumerator _waitSeconds(string item)
    {
        string[] lengthId = item.Split(new char[] { ',' });
        float _seconds = Convert.ToSingle(lengthId[1]);
        uint audioId = Convert.ToUInt32(lengthId[0]);
        yield return new WaitForSeconds(_seconds);
        
        PlaySound(audioId);
    }

    /// <summary>
    /// Takes a finished sound and removes the first entry holding it from each side's table, so a
    /// later sound of that class has nothing to stop. [NoToLua] keeps it out of the generated Lua
    /// bindings.
    /// </summary>
    [NoToLua]
    public void onSoundPlayFinished(AudioLoadComponent _audio)
    {
        //这里只能判断存在的
        uint removeKey = uint.MaxValue;
        // The key is removed after the loop because changing a Dictionary during foreach throws.
        // uint.MaxValue means not found, so an entry keyed by that value is never removed.
        foreach (KeyValuePair<uint, AudioLoadComponent> kv in m_dicOnly)
        {
            if (kv.Value == _audio)
            {
                removeKey = kv.Key;
                break;
            }
        }
        if (removeKey != uint.MaxValue)
        {
            m_dicOnly.Remove(removeKey);
        }


        removeKey = uint.MaxValue;
        foreach (KeyValuePair<uint, AudioLoadComponent> kv in m_dicEnemyOnly)
        {
            if (kv.Value == _audio)
            {
                removeKey = kv.Key;
                break;
            }
        }
        if (removeKey != uint.MaxValue)
        {
            m_dicEnemyOnly.Remove(removeKey);
        }
    }
        
    /// <summary>
    /// Any stored value other than 1, including the 0 returned for a missing key, reads as off.
    /// </summary>
    public bool IsMusicOn()
    {
        return PlayerPrefs.GetInt(g_isMusicOn) == 1;
    }

    public bool IsSoundOn()
    {
        return PlayerPrefs.GetInt(g_isSoundOn) == 1;
    }

    /// <summary>
    /// Stops every cached track on all three channels, then forgets the caches and current tracks;
    /// their GameObjects are not destroyed here, and the next play of any name loads it again.
    /// </summary>
    public void ClearBGM()
    {
        foreach(KeyValuePair<string, AudioLoadComponent> kv in m_dicBGM)
        {
            kv.Value.Stop();
        }
        foreach (KeyValuePair<string, AudioLoadComponent> kv in m_dicBGM2)
        {
            kv.Value.Stop();
        }
        foreach (KeyValuePair<string, AudioLoadComponent> kv in m_dicBGM3)
        {
            kv.Value.Stop();
        }

        m_dicBGM.Clear();
        m_curPlayBGM = null;
        m_dicBGM2.Clear();
        m_curPlayBGM2 = null;
        m_dicBGM3.Clear();
        m_curPlayBGM3 = null;
    }

    /// <summary>
    /// Applies only to tracks already cached on the first channel. All three pitch methods share
    /// m_pitch, and _onLoadedFinished does not apply pitch to tracks loaded later.
    /// </summary>
    public void SetBGMPitch(float _pitch)
    {
        m_pitch = _pitch;

        foreach (var t in m_dicBGM)
        {
            AudioSource audioSource = t.Value.gameObject.GetComponentInChildren<AudioSource>();
            audioSource.pitch = _pitch;
        }
    }

    public void SetBGM2Pitch(float _pitch)
    {
        m_pitch = _pitch;

        foreach (var t in m_dicBGM2)
        {
            AudioSource audioSource = t.Value.gameObject.GetComponentInChildren<AudioSource>();
            audioSource.pitch = _pitch;
        }
    }

    public void SetBGM3Pitch(float _pitch)
    {
        m_pitch = _pitch;

        foreach (var t in m_dicBGM3)
        {
            AudioSource audioSource = t.Value.gameObject.GetComponentInChildren<AudioSource>();
            audioSource.pitch = _pitch;
        }
    }

    /// <summary>
    /// The implicit bool test on a UnityEngine.Object also treats a destroyed object as missing;
    /// returns true only when a sound was found and stopped.
    /// </summary>
    public bool StopBGE(uint _bgeID)
    {
        AudioLoadComponent alc = null;
        m_dicBGE.TryGetValue(_bgeID, out alc);
        if (alc)
        {
            alc.Stop();
            m_dicBGE.Remove(_bgeID);
        }
        return alc != null;
    }
}
