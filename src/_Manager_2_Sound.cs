/*
 * Plays the stage background music and one-shot game-over sounds, and pauses, resumes or stops
 * every AudioSource in the scene. Music volume follows _Data's Enable_BGM every frame, and the
 * stage skin index from _Data picks the track. One-shot sounds are spawned from Prefab_Sound_Item,
 * whose _Sound component plays them and then destroys them. Their _Enable_Pause flag lets
 * PauseSound leave them playing.
 */
using UnityEngine;

public class _Manager_2_Sound : _Singleton<_Manager_2_Sound>
{
    _Data data_Main;

    public AudioSource Child_BGM;
    public AudioClip[] BGMs_Game;

    public GameObject Prefab_Sound_Item;

    public AudioClip Sound_GameOver_1_HighScoreFail;
    public AudioClip Sound_GameOver_2_HighScoreSuccess;

    // Use this for initialization
    void Start()
    {
        data_Main = _Data._Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame so a settings change takes effect at once; when muted, the clip
        // keeps playing at volume 0.
        if (!data_Main.Enable_BGM)
        {
            Child_BGM.volume = 0;
        }
        else
        {
            Child_BGM.volume = 1;
        }
    }

    /// <summary>
    /// An index past the end of BGMs_Game leaves the current music as it is. A clip that is already
    /// playing is not restarted, so repeated calls on one stage keep the track running.
    /// </summary>
    public void RunBGM_Game()
    {
        int SkinIndex_Stage = _Data._Instance.SkinIndex_Stage;
        if (SkinIndex_Stage > BGMs_Game.Length - 1)
        {
            return;
        }
        if (Child_BGM.isPlaying)
        {
            if (Child_BGM.clip != BGMs_Game[SkinIndex_Stage])
            {
                Child_BGM.clip = BGMs_Game[SkinIndex_Stage];
                Child_BGM.Play();
            }
        }
        else
        {
            Child_BGM.clip = BGMs_Game[SkinIndex_Stage];
            Child_BGM.Play();
        }
        
    }

    /// <summary>
    /// Spawns a one-shot sound object for the tag; its _Sound component starts playback in its own
    /// Update. With effects switched off, the sound still spawns but at volume 0.
    /// </summary>
    public void _GetSoundObject(PrefabSound sTag)
    {
        AudioSource current = Instantiate(Prefab_Sound_Item,
            Vector2.zero,
            Quaternion.identity).GetComponent<AudioSource>();

        switch (sTag)
        {
            case PrefabSound._GameOver_1_HighScoreFail:
                if(_Data._Instance.Enable_Effect)
                {
                    current.volume = 0.7f;
                }
                else
                {
                    current.volume = 0;
                }	
                current.clip = Sound_GameOver_1_HighScoreFail;
                current.gameObject.GetComponent<_Sound>()._Enable_Pause = false;
                break;

            // This case plays through a second instance, current_2, so current keeps a null clip
            // and is destroyed below.
            case PrefabSound._GameOver_2_HighScoreSuccess:
                AudioSource current_2 = Instantiate(Prefab_Sound_Item,
                                Vector2.zero,
                                Quaternion.identity).GetComponent<AudioSource>();
                current_2.clip = Sound_GameOver_2_HighScoreSuccess;
                current_2.gameObject.GetComponent<_Sound>()._Enable_Pause = false;
                if (_Data._Instance.Enable_Effect)
                {
                    current_2.volume = 1;
                }
                else
                {
                    current_2.volume = 0;
                }
                break;


        }

        // Removes the spawned object whenever no case gave it a clip, including tags that have no
        // case.
        if (current.clip == null)
        {
            Destroy(current.gameObject);
        }
    }

    public void PauseSound()
    {
        // While timeScale is 0, plain sources pause, but _Sound objects with _Enable_Pause off
        // keep playing; at any other time scale, every source resumes.
        if (Time.timeScale == 0)
        {
            AudioSource[] Sounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            for (int i = 0; i < Sounds.Length; i++)
            {
                _Sound s = Sounds[i].gameObject.GetComponent<_Sound>();
                if (s == null)
                {
                    Sounds[i].Pause();
                }
                else
                {
                    if (s._Enable_Pause)
                    {
                        Sounds[i].Pause();
                    }
                }
            }
        }
        else
        {
            AudioSource[] Sounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            for (int i = 0; i < Sounds.Length; i++)
            {
                Sounds[i].UnPause();
            }
        }
    }

    /// <summary>
    /// Stops every AudioSource found, the background music included.
    /// </summary>
    public void StopSound()
    {
        AudioSource[] Sounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i].Stop();
        }
    }
}
