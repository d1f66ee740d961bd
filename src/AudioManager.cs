/*
 * Plays background music and sound effects through a lazily created singleton that owns three
 * kinds of AudioSource: the required one on its own object for one-shot sounds, a child named
 * BackgroundMusic for looping music, and per-type children under AudioParent for looping or
 * separately stopped sounds. Clips are fetched by enum name through ResourcesManager and cached in
 * one dictionary for music and one for sounds. Mute state and both volumes are written to a JSON
 * text file when the sound level or global mute changes, and are read back once in Init.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance = null;
    /// <summary>
    /// The first access creates the host GameObject. _instance is assigned before Init runs because
    /// Init reads the sound source through _instance. OnDestroy clears it, so the next access
    /// builds a new manager.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject();
                _instance = go.AddComponent<AudioManager>();
                go.name = _instance.GetType().ToString();
                _instance.Init();
            }
            return _instance;
        }
    }


    AudioSource _soundSource;
    AudioSource _musicSource;
    public AudioSource MusicSource
    {
        get
        {
            return _musicSource;
        }
    }
    Transform tempAudioParent;

    Dictionary<AudioSoundType, AudioClip> sound_clipDict = new Dictionary<AudioSoundType, AudioClip>();
    Dictionary<AudioSoundType, AudioClip> music_clipDict = new Dictionary<AudioSoundType, AudioClip>();

    /// <summary>
    /// Builds the JSON by hand with each value as a quoted string, e.g.
    /// {"mute":"False","muisc":"0.6","sound":"1"}. Only the music source's mute flag is written, so
    /// LoadSet applies that one flag to both sources.
    /// </summary>
    private void SaveSet()
    {
        var sb = new StringBuilder("{");
        sb.Append("\"mute\":\"" + _musicSource.mute.ToString());
        sb.Append("\",\"muisc\":\"" + _musicSource.volume);
        sb.Append("\",\"sound\":\"" + _soundSource.volume + "\"}");
        MiscUtils.CreateTextFile(UtilPath.audioConfigPath, sb.ToString());
    }

    /// <summary>
    /// Runs once from Init after both sources exist. Without a saved file, the defaults set in Init
    /// stay. The keys must match those SaveSet writes, because each value is parsed back from its
    /// string form.
    /// </summary>
    private void LoadSet()
    {
        if (File.Exists(UtilPath.audioConfigPath))
        {
            var text = File.ReadAllText(UtilPath.audioConfigPath);
            var json = JsonMapper.ToObject(text);
            if (json != null)
            {
                _soundSource.mute = bool.Parse(json.TryGetString("mute"));
                _musicSource.mute = bool.Parse(json.TryGetString("mute"));
                _musicSource.volume = float.Parse(json.TryGetString("muisc"));
                _soundSource.volume = float.Parse(json.TryGetString("sound"));
            }
        }
    }

    public float MusicValue
    {
        get { return _instance._musicSource.volume; }
        set
        {
            // Music is stored at 60 percent of the requested level: setting 1 stores 0.6, and
            // setting 0.5 stores 0.3.
            _instance._musicSource.volume = value * 0.6f;
        }
    }

    public float SoundValue
    {
        get { return _instance._soundSource.volume; }
        set
        {
            // Setting the sound level also sets music through MusicValue, so SoundValue = 1 leaves
            // music at 0.6 and sound at 1. Only this setter saves the result.
            MusicValue = value;
            _instance._soundSource.volume = value;
            SaveSet();
        }
    }

    public bool MusicMute
    {
        get { return _musicSource.mute; }
    }

    public void OnDestroy()
    {
        _instance = null;
    }

    void Init()
    {
        var music = new GameObject("BackgroundMusic");
        music.transform.SetParent(transform);
        tempAudioParent = new GameObject("AudioParent").transform;
        tempAudioParent.SetParent(transform);
        _musicSource = music.AddComponent<AudioSource>();
        _musicSource.playOnAwake = false;
        _musicSource.volume = 0.6f;

        // RequireComponent guarantees that this object has an AudioSource, and it becomes the
        // shared source for one-shot sounds.
        _soundSource = _instance.GetComponent<AudioSource>();
        _soundSource.playOnAwake = false;
        LoadSet();
    }

    AudioSource CreateSoundSource(AudioSoundType soundType)
    {
        // Each temporary source lives on a child named after its sound type, which is how
        // PlayTempSound and StopSound find it again.
        var temporary = new GameObject(soundType.ToString());
        temporary.transform.SetParent(tempAudioParent);
        var newAudioSource = temporary.AddComponent<AudioSource>();
        newAudioSource.playOnAwake = false;
        return newAudioSource;
    }

    public bool IsSoundPlaying { get { return _soundSource.isPlaying; } }

    public AudioSource PlayTempSound(AudioSoundType soundType, float volume = 0, bool isLoop = false, bool pause = false)
    {
        //先找是否已经存在组件
        AudioSource _tempSource;
        // An existing child is reused only when its clip is also cached. Otherwise a new child is
        // created, even if one with the same name exists.
        if (sound_clipDict.ContainsKey(soundType) && tempAudioParent.Find(soundType.ToString()) != null)
        {
            _tempSource = tempAudioParent.Find(soundType.ToString()).GetComponent<AudioSource>();
        }
        else
        {
            _tempSource = CreateSoundSource(soundType);
        }

        _tempSource.clip = GetAudioSoundByType(soundType);
        _tempSource.loop = isLoop;
        // A volume of 0 means the shared sound volume is used instead. The mute flag is copied
        // from the shared source.
        _tempSource.volume = volume == 0 ? _soundSource.volume : volume;
        _tempSource.mute = _soundSource.mute;

        // Looping sounds assign the clip and call Play, so StopSound can stop them later.
        // One-shots use PlayOneShot.
        if (isLoop)
        {
            _tempSource.Play();
        }
        else
        {
            _tempSource.PlayOneShot(GetAudioSoundByType(soundType));
        }

        return _tempSource;
    }

    public AudioSource PlaySound(AudioSoundType soundType, bool isLoop = false)
    {
        // Looping requests go to a dedicated child source, because the shared source is used for
        // overlapping one-shots.
        if (isLoop) return PlayTempSound(soundType, 0, true);
        _soundSource.PlayOneShot(GetAudioSoundByType(soundType));
        return _soundSource;
    }

    /// <summary>
    /// 不影响音乐
    /// </summary>
    public void MuteSource(bool isOn)
    {
        _soundSource.mute = isOn;
    }

    public void StopSound()
    {
        _soundSource.Stop();
    }

    public void StopSound(AudioSoundType soundType)
    {
        var sourceTran = tempAudioParent.Find(soundType.ToString());
        if (sourceTran)
        {
            sourceTran.GetComponent<AudioSource>().Stop();
        }
        else
        {
            Debug.Log("没有找到该音效");
        }
    }

    /// <summary>
    /// 如果想独立播放一个全局声音，记住不要放在这个 物体内
    /// </summary>
    public void PlayMusic(AudioSoundType musicType)
    {
        // Asking for the clip that is already loaded is ignored, so the track does not restart.
        // This depends on the loaded clip's name matching the enum name.
        if (_musicSource.clip != null && _musicSource.clip.name == musicType.ToString())
        {
            return;
        }
        _musicSource.clip = GetAudioByType(musicType);
        _musicSource.loop = true;
        _musicSource.Play();
    }

    public void StopMusic()
    {
        _musicSource.Stop();
    }

    public void PauseMusic()
    {
        _musicSource.Pause();
    }

    public void ResumeMusic()
    {
        _musicSource.UnPause();
    }

    public void PauseAllSound()
    {
        _musicSource.Pause();
        _soundSource.Pause();
    }

    public void ResumeAllSound()
    {
        _musicSource.UnPause();
        _soundSource.UnPause();
    }

    public void StopAllSound()
    {
        _musicSource.Stop();
        _soundSource.Stop();
    }

    public void MuteAllSound(bool isMute)
    {
        _musicSource.mute = isMute;
        _soundSource.mute = isMute;
        SaveSet();
    }

    public void ClearAllTempAudio()
    {
        // Keys are collected first and removed afterwards, because a Dictionary cannot be changed
        // while its keys are being enumerated. A removed sound is reloaded, and its child
        // recreated, the next time it is played.
        var removeKeys = new List<AudioSoundType>();
        foreach (var item in sound_clipDict.Keys)
        {
            foreach (Transform audioClip in tempAudioParent)
            {
                if (audioClip.name == item.ToString())
                {
                    removeKeys.Add(item);
                    Destroy(audioClip.gameObject);
                    break;
                }
            }
        }
        foreach (var item in removeKeys)
        {
            sound_clipDict.Remove(item);
        }
    }

    AudioClip GetAudioByType(AudioSoundType musicType)
    {
        AudioClip ac = null;
        // Whatever ResourcesManager returns is cached on the first request, so each music type is
        // loaded once per manager.
        if (music_clipDict.ContainsKey(musicType))
        {
            ac = music_clipDict[musicType];
        }
        else
        {
            ac = ResourcesManager.Instance.GetAudio(musicType.ToString());
            music_clipDict.Add(musicType, ac);
        }
        return ac;
    }

    AudioClip GetAudioSoundByType(AudioSoundType soundType)
    {
        AudioClip ac = null;
        if (sound_clipDict.ContainsKey(soundType))
        {
            ac = sound_clipDict[soundType];
        }
        else
        {
            ac = ResourcesManager.Instance.GetAudio(soundType.ToString());
            sound_clipDict.Add(soundType, ac);
        }
        return ac;
    }
}
