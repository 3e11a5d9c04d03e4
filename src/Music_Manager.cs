/*
 * Plays background music and one-shot sound effects, loading each clip by name through
 * UpdateSystem from the Music/ folder. A music_name value is cast to an index into musicname, so
 * the enum order must match that array. Music plays on one AudioSource on the listener's object
 * and is unloaded when replaced. Each effect gets its own child object under the listener, which
 * play_over destroys after the clip ends. The listener is found on first use, falling back to the
 * main camera or any camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Music_Manager : MonoBehaviour
{
    /// <summary>
    /// Loaded from PlayerPrefs in Start, but playback reads the preference keys directly.
    /// </summary>
    public static float sound_volume = 1.0f;
    public static float music_volume = 1.0f;
    public bool music_lock;

    public AudioClip[] music_clip;
    public AudioSource[] music_source;
    /// <summary>
    /// Indexed by casting music_name values; index 2, main, is the only one that sets main_play.
    /// </summary>
    private string[] musicname = { "none", "battle", "main", "choose", "story","battle_boss","battle_pvp",
                                    "levelup","hurt_s","coin","recover","skillplay","miss","win"
                                    ,"knock","ann","goodthing","littlegood","wrong","xiangqian","equip","godskill",
                                    "rotate","joinbattle","boss_atk","notice","Evolution"
                                 };

    public bool main_play;
    public bool effect_play;

    /// <summary>
    /// Index of the music track last requested; Stop uses it to find the source.
    /// </summary>
    private int save_audio = 0;
    private int save_effect = 0;

    public AudioListener mListener;
    public AudioListener eflistener;
    public Dictionary<string, AudioClip> effect_clip = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Effect names whose cache entries are written through the indexer rather than Add.
    /// </summary>
    List<string> effect_music = new List<string> { "choose", "coin", "hurt_s", "miss", "recover", "skillplay", "win","knock","ann","goodthing",
                                                    "littlegood","wrong","xiangqian","equip","godskill","rotate","joinbattle","boss_atk","notice"
                                                ,"Evolution"};

    /// <summary>
    /// Effects currently playing. Play_effect checks it to skip an effect while another named
    /// effect is still sounding.
    /// </summary>
    public List<music_name> save_eff_name = new List<music_name>();
    void Awake()
    {
        music_source = new AudioSource[musicname.Length];
    }
    IEnumerator Start2()
    {
        yield return new WaitForSeconds(3);
        Play_effect(music_name.levelup);
    }
    IEnumerator LoadMusic()
    {
        // Loads every clip in order, one at a time, waiting for each load to finish.
        music_clip = new AudioClip[musicname.Length];
        for (int i = 0; i < musicname.Length; i++)
        {
            yield return StartCoroutine(UpdateSystem.Load("Music/" + musicname[i], false));
            music_clip[i] = UpdateSystem.GetLoadResult("Music/" + musicname[i]) as AudioClip;
        }
    }
    void Start()
    {
        // The Sound preference is reset to 1 on every start; the two volume keys are written with
        // 1 only when they are missing.
        PlayerPrefs.SetFloat("Sound", 1);
        if (PlayerPrefs.HasKey("music_volue"))
        {
            music_volume = PlayerPrefs.GetFloat("music_volue");
        }
        else
        {
            PlayerPrefs.SetFloat("music_volue", 1);
        }
        if (PlayerPrefs.HasKey("sound_volue"))
        {
            sound_volume = PlayerPrefs.GetFloat("sound_volue");
        }
        else
        {
            PlayerPrefs.SetFloat("sound_volue", 1);
        }
    }
    public void Play(music_name m_n, float volume = 1)
    {
        // Asking for the track already playing returns at once, but only while main_play is true,
        // and only the main track sets it.
        if (main_play && save_audio == (int)m_n)
        {
            return;
        }
        StartCoroutine(PlayRoutine(m_n,volume));
    }
    IEnumerator PlayRoutine(music_name m_n,float volume = 1)
    {
        yield return StartCoroutine(UpdateSystem.Load("Music/" + musicname[(int)m_n], false));
        AudioClip clip = UpdateSystem.GetLoadResult("Music/" + musicname[(int)m_n]) as AudioClip;
        // The current track is stopped and save_audio is switched even when the new clip failed to
        // load, which leaves no music playing.
        this.Stop();
        save_audio = (int)m_n;
        if (clip == null)
        {
            yield break;
        }
        if (mListener == null)
        {
            // Looks for 2DMainCamera two levels above the UI root. If it has no listener,
            // Camera.main, or else any camera, gets a new one.
            mListener = UISystemManager.uiManager.transform.parent.parent.FindChild("2DMainCamera").GetComponent<AudioListener>();
            if (mListener == null)
            {
                Camera cam = Camera.main;
                if (cam == null)
                {
                    cam = FindObjectOfType(typeof(Camera)) as Camera;
                }
                if (cam != null)
                {
                    mListener = cam.gameObject.AddComponent<AudioListener>();
                }
            }
        }
        if (mListener != null)
        {
            AudioSource source = mListener.audio;
            if(source == null)
            {
                source = mListener.gameObject.AddComponent<AudioSource>();
            }
            source.pitch = 1;
            source.loop = true;
            // The stored volume acts as a mute switch: at 0 the source stays silent; otherwise the
            // volume argument replaces it. For example, a stored 0.4 with an argument of 1 plays
            // at 1.
            source.volume = PlayerPrefs.GetFloat("music_volue");
            if (source.volume != 0)
            {
                source.volume = volume;
            }
            source.clip = clip;
            music_source[save_audio] = source;
            music_source[save_audio].Play();
            if (save_audio == 2)
            {
                main_play = true;
            }
        }
    }
    public void Play_effect(music_name m_n, float volume = 1, music_name out_name = 0)
    {
        // When out_name is nonzero, the effect is skipped while out_name is still listed in
        // save_eff_name, that is, before play_over has removed it.
        if (out_name != 0)
        {
            foreach (music_name n in save_eff_name)
            {
                Debug.Log(n.ToString());
            }
            if (save_eff_name.Contains(out_name))
            {
                return;
            }
        }

        save_effect = (int)m_n;
        StartCoroutine(PlayEffectRoutine(m_n,volume));
    }

    IEnumerator PlayEffectRoutine(music_name m_n, float volume = 1)
    {

        if (!save_eff_name.Contains(m_n))
        {
            save_eff_name.Add(m_n);
        }
        string name1 = Time.timeSinceLevelLoad.ToString();
        string name = musicname[(int)m_n];
        // Clips already in effect_clip are reused without another load.
        if (effect_clip.ContainsKey(name))
        {

        }
        else
        {
            yield return StartCoroutine(UpdateSystem.Load("Music/" + name, false));
            AudioClip clip = UpdateSystem.GetLoadResult("Music/" + name) as AudioClip;
            if (effect_music.Contains(name))
            {
                effect_clip[name] = clip;
            }
            else
            {
                effect_clip.Add(name, clip);
            }
        }
        if (mListener == null)
        {
            mListener = UISystemManager.uiManager.transform.parent.parent.FindChild("2DMainCamera").GetComponent<AudioListener>();
            if (mListener == null)
            {
                Camera cam = Camera.main;
                if (cam == null)
                {
                    cam = FindObjectOfType(typeof(Camera)) as Camera;
                }
                if (cam != null)
                {
                    mListener = cam.gameObject.AddComponent<AudioListener>();
                }
            }
        }
        if (mListener != null)
        {
            GameObject obj = new GameObject();
            obj.transform.parent = mListener.transform;
            obj.transform.localPosition = Vector3.zero;
            // Named by the time since level load, so play_over can find this exact child later.
            obj.name = name1;
            AudioSource source = obj.AddComponent<AudioSource>();
            source.pitch =1;
            source.loop = false;
            source.volume = PlayerPrefs.GetFloat("sound_volue");
            if (source.volume != 0)
            {
                source.volume = volume;
            }
            source.clip = effect_clip[name];
            // play_over starts only while save_effect, the index of the last requested effect, is
            // below the array length; otherwise this source is never played.
            if (music_source.Length > save_effect)
            {
                StartCoroutine(play_over(source, m_n, name1));
            }
        }
    }
    IEnumerator play_over(AudioSource source, music_name mn, string obj_name)
    {
        if (source == null)
        {
            yield break;
        }
        source.Play();
        // Waits for the clip's length in seconds. It then destroys the child with the matching
        // name, but only if that child's clip name equals the enum member's name.
        yield return new WaitForSeconds(source.clip.length);
        string objname = mn.ToString();

        for (int i = 0; i < mListener.transform.childCount; i++)
        {
            Transform tran = mListener.transform.GetChild(i);
            if (tran.name == obj_name)
            {
                if (tran.GetComponent<AudioSource>().clip.name == objname)
                {
                    Destroy(tran.gameObject);
                }
            }
            // The removal from save_eff_name runs inside the child loop, so it happens only if the
            // listener has at least one child.
            save_eff_name.Remove(mn);
        }
        save_effect = -1;
        effect_play = false;
    }
    public void Stop()
    {
        if (music_source[save_audio] != null)
        {
            music_source[save_audio].Stop();
            // Unloads the clip asset itself, so the next Play must load it again through
            // UpdateSystem.
            Resources.UnloadAsset(music_source[save_audio].clip);
            music_source[save_audio].clip = null;
            main_play = false;
        }

    }
}
