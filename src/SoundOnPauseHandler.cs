/*
 * Controls the pause and game-over UI and the sound toggles. Start caches the AudioSource
 * components of the bow and clapping objects, sets the sound button sprite from the AudioManager
 * volume, and applies the saved "Sound" preference to both sources. The pause and resume handlers
 * freeze or restore Time.timeScale and lock or unlock the pause and sound buttons. BowSound flips
 * that saved preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnPauseHandler : MonoBehaviour
{
    public Button PauseButton;
    public GameObject _Bow;
    public GameObject _ClappingSound;
    private AudioSource _Bowsource;
    private AudioSource _Clappingsource;
    public Button SoundButton;
    public Sprite _OnSprite;
    public Sprite _OfSprite;
    private int volume;
    public static SoundOnPauseHandler _instance;
    void Start()
    {
        _instance = this;
        _Bowsource = _Bow.GetComponent<AudioSource>();
        _Clappingsource = _ClappingSound.GetComponent<AudioSource>();
        if (AudioManager._Instance._VolumeSound==1)
        {
            ChangeButtonSprite();  
        }
        else
        {
            ChangeButtonSprite();
        }
        // A stored "Sound" of 0, which is also the default, means audible (volume 1). Any other
        // value mutes the bow and clapping sources.
        int soundvalueint = PlayerPrefs.GetInt("Sound", 0);
        if (soundvalueint == 0)
        {
            _Bowsource.volume = 1;
            _Clappingsource.volume = 1;
        }
        else
        {
            _Bowsource.volume = 0;
            _Clappingsource.volume = 0;
        }
    }


    public void PlayAndPauseSound()
    {
        // The AudioManager state must be toggled before ChangeButtonSprite, because the sprite is
        // read back from the new _VolumeSound value.
        AudioManager._Instance.VolumeOnOffState();
        ChangeButtonSprite();
        AudioManager._Instance.PlayEffects("ArrowHit");
    }
    public void BackFromPause()
    {
       
        // Time.timeScale is global and survives scene loads, so it is reset from the paused value
        // of 0 before returning to the menu.
        Time.timeScale = 1;
        AudioManager._Instance.PlayEffects("ArrowHit");
        MainController.SwitchScene("MainMenu");
    }
    public void BackFromGameOver()
    {
        Time.timeScale = 1;
        AudioManager._Instance.PlayEffects("ArrowHit");
        MainController.SwitchScene("MainMenu");
    }
    public void OnPauseButtonClicked()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
        Time.timeScale = 0;
        // Time is frozen first, then both buttons are locked and the bow is hidden until
        // OnResumeButtonClicked undoes it.
        OnDisableButton();
    }
    public void OnResumeButtonClicked()
    {
        // Reactivates the bow that OnDisableButton hid during the pause.
        _Bow.SetActive(true);
        Game.currentState = GameEnum.GameState.Playing;
        AudioManager._Instance.PlayEffects("ArrowHit");
        Time.timeScale = 1;
        OnEnableButton();
    }
    public void OnDisableButton()
    {
       
        // Disabling the Button component stops clicks but leaves the button drawn.
        PauseButton.enabled = false;
        SoundButton.enabled = false;
        _Bow.SetActive(false);
       
    }
    public void OnEnableButton()
    {
      
        PauseButton.enabled = true;
        SoundButton.enabled = true;
       
    }
    void ChangeButtonSprite()
    {
        // Only a volume value of exactly 1 shows the on sprite.
        if (AudioManager._Instance._VolumeSound == 1)
        {
            SoundButton.image.sprite = _OnSprite;
        }
        else
        {
            SoundButton.image.sprite = _OfSprite;
        }
    }
    public void BowSound()
    {
        // Toggles the stored value: 0 mutes both sources and saves 1, and any other value restores
        // volume 1 and saves 0.
        int soundvalueint = PlayerPrefs.GetInt("Sound", 0);
        if (soundvalueint == 0)
        {
            Debug.Log(soundvalueint);
            _Bowsource.volume = 0;
            _Clappingsource.volume = 0;
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            Debug.Log(soundvalueint);
            _Bowsource.volume = 1;
            _Clappingsource.volume =1;
            PlayerPrefs.SetInt("Sound", 0);
        }
    
    }
}
