/*
 * Named sound effects are played from a single persistent object, which keeps their mute state in
 * PlayerPrefs. On the first Awake it creates one AudioSource per non-null entry in clip, appends
 * them to src and applies the stored mute state; later copies destroy themselves. The playback
 * methods find a source by name through MyUtils.GetElementAtName, so any name passed in must match
 * an entry in src.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GlobalStats;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Stored as the string "True" or "False" under "sound_mute". Every read also pushes the volume
    /// to all sources through Mute, and the first read seeds "False".
    /// </summary>
    public bool muteSound
    {
        get
        {
            if (PlayerPrefs.HasKey("sound_mute"))
            {
                var res = bool.Parse(PlayerPrefs.GetString("sound_mute"));
                Mute(res);
                return res;
            }

            PlayerPrefs.SetString("sound_mute", false.ToString());
            Mute(false);
            return false;
        }
        set
        {
            PlayerPrefs.SetString("sound_mute", value.ToString());
            Mute(value);
        }
    }

    public static SoundController Instance;
    public List<AudioSource> src;
    public List<AudioClip> clip;

    Coroutine coro;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            // init must run before the mute state is applied, so that the newly created sources
            // receive the stored volume.
            init();
            Mute(muteSound);

            StartCoroutine(resourcesLoaderInSC());
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void init()
    {
        foreach (var cli in clip.Where(cli => cli != null))
        {
            var source = this.gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = cli;
            // The new sources are appended to whatever src already holds from the inspector. All
            // entries take part in lookups and in Mute.
            src.Add(source);
        }
    }

    public void Play(string name, bool isloop = false)
    {
        var element = MyUtils.GetElementAtName(src, name);
        element.loop = isloop;
        element.Play();
    }

    /// <summary>
    /// The loop flag is updated even when the source is already playing; only the restart is
    /// skipped.
    /// </summary>
    public void PlayNotPlaying(string name, bool isloop = false)
    {
        var element = MyUtils.GetElementAtName(src, name);
        element.loop = isloop;
        if (!element.isPlaying)
        {
            element.Play();
        }
    }

    public void Stop(string name)
    {
        AudioSource element = MyUtils.GetElementAtName(src, name);
        element.Stop();
    }
    public void Mute(bool isMute)
    {
        foreach (var s in src.Where(s => s!= null))
        {
            // Unmuting always sets volume 1, whatever volume a source had before muting.
            s.volume = isMute ? 0 : 1;
        }
    }
    
    public void AllStop()
    {
        foreach (var s in src.Where(s => s!= null))
        {
            s.Stop();
        }
    }

    public void AllStopNitThis(string clipName)
    {
        foreach (var s in src.Where(s => s!= null))
        {
            // Sources without a clip are stopped too. Only sources whose clip name equals clipName
            // keep playing.
            if (s.clip == null || s.clip.name != clipName)
            {
                s.Stop();
            }
        }
    }

    IEnumerator resourcesLoaderInSC()
    {
       ResourceRequest sync = Resources.LoadAsync("hands/");
       yield return sync;
       while (!sync.isDone)
       {
           Debug.Log("Waiting...");
           yield return new WaitForEndOfFrame();
       }
    }
}
