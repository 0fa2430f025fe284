/*
 * Keeps two volume buttons' sprites in step with AudioManager's _VolumeSound and writes the
 * matching state to the "Sound" PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnMainMenu : MonoBehaviour {

	public Button volumeKey;
	public Button _VolumeOnModeSelection;
	public Sprite _OnSprite;
	public Sprite _OfSprite;

	void Start () {
		ChangeButtonSprite ();
	}

	public void PlayAndPauseSound()
	{
		// Toggles first, so the sprite refresh that follows shows the new state.
		AudioManager._Instance.VolumeOnOffState ();
		ChangeButtonSprite ();
	}

	void ChangeButtonSprite()
	{
		// The stored value is the inverse of _VolumeSound: 1 shows the on sprite and stores 0; any
		// other value shows the off sprite and stores 1.
		if(AudioManager._Instance._VolumeSound==1)
		{
			_VolumeOnModeSelection.image.sprite=_OnSprite;
			volumeKey.image.sprite = _OnSprite;
			PlayerPrefs.SetInt("Sound",0);
		}
		else
		{
			_VolumeOnModeSelection.image.sprite=_OfSprite;
			volumeKey.image.sprite = _OfSprite;
			PlayerPrefs.SetInt("Sound",1);
		}
	}
	public void ProgressBarSound()
	{
		AudioManager._Instance.PlayEffects("ArrowHit");
	}
}
