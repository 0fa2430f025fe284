/*
 * Keeps one persistent audio manager across scenes. The first instance stores every AudioSource on
 * its object, applies saved volumes and survives scene loads, while any later instance destroys
 * itself. Sounds are played, stopped or paused by string name, and each name maps to a fixed index
 * in the source array. The order of AudioSource components on the object therefore decides which
 * clip each name controls. VolumeOnOffState toggles between full and muted and saves the choice to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Filled once from this object's components in Awake. Every switch below indexes it by
    /// position.
    /// </summary>
    static AudioSource[] as_Sources;
    public static AudioManager _Instance = null;
    public int _VolumeSound = 1;
    public float _VolumeMusic = 0.5f;
    private static Dictionary<string, int> Effects;
    private static Dictionary<string, int> BackMusic;
    private static Dictionary<string, int> MenuMusic;

    void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
            as_Sources = gameObject.GetComponents<AudioSource>();
            _VolumeSound = PlayerPrefs.GetInt("volume", 1);
            _VolumeMusic = PlayerPrefs.GetFloat("_VolumeMusic", 1);

            // A source whose clip name contains the loop name gets the music volume; every other
            // source gets the sound volume.
            for (int i = 0; i < as_Sources.Length; i++)
            {
                if (as_Sources[i].clip.name.Contains("Remember_Cello_Loop"))
                {
                    as_Sources[i].volume = _VolumeMusic;
                }
                else
                {
                    as_Sources[i].volume = _VolumeSound;
                }
            }

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Removing duplicates immediately keeps _Instance pointing at the first manager.
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
    }

    public void PlayEffects(string soundState)
    {
        // Any name not listed falls to default and plays nothing.
        switch (soundState)
        {
            case "BowStrech":
                {
                    as_Sources[0].Play();
                }
                break;
            case "ArrowHit":
                {
                    as_Sources[1].Play();
                }
                break;
            case "BackGroundSounds":
                {
                    as_Sources[2].Play();
                }
                break;
            case "ClappingSound":
                {
                    as_Sources[3].Play();
                }
                break;
            case "HitSound":
                {
                    as_Sources[4].Play();
                }
                break;
            default:
                {
                }
                break;
        }
    }

    public void StopEffects(string soundState)
    {
        // These names index the same array as PlayEffects; an unrecognised name does nothing.
        switch (soundState)
        {
            case "MainMenuMusic":
                {
                    as_Sources[0].Stop();
                }
                break;
            case "ObjMusic":
                {
                    as_Sources[1].Stop();
                }
                break;
            case "GameEndMusic":
                {
                    as_Sources[2].Stop();
                }
                break;
            default:
                {
                }
                break;
        }
    }

    public void PauseEffects(string soundState)
    {
        switch (soundState)
        {
            case "MainMenuMusic":
                {
                    as_Sources[0].Pause();
                }
                break;
            default:
                {
                }
                break;
        }
    }

    public void VolumeOnOffState()
    {
        // Toggles the state: 1 becomes 0, and any other value becomes 1, for both sound and music.
        if (_VolumeSound == 1)
        {
            _VolumeSound = 0;
            _VolumeMusic = 0;
        }
        else
        {
            _VolumeSound = 1;
            _VolumeMusic = 1;
        }

        PlayerPrefs.SetInt("volume", _VolumeSound);
        // Both values are equal after the toggle, so the music key stores the same 0 or 1.
        PlayerPrefs.SetFloat("_VolumeMusic", _VolumeSound);
        for (int i = 0; i < as_Sources.Length; i++)
        {
            if (as_Sources[i].name.Contains("Remember_Cello_Loop"))
            {
                as_Sources[i].volume = _VolumeMusic;
            }
            else
            {
                as_Sources[i].volume = _VolumeSound;
            }
        }
    }
}
