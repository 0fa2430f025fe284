/*
 * Drives the main menu scene: it switches its panels, plays a click effect on the buttons, and
 * sets the static Game and GameEnum values that the "GamePlay" scene starts from. Awake publishes
 * the component through a static field, and Start restores the saved theme, schedules a repeating
 * notification, runs the daily bonus check and refreshes the Facebook buttons. Each difficulty
 * button loads that mode's saved stage and base arrow count and sets the game type, then
 * ArrowValue may raise the arrow count from PlayerPrefs before the scene switch. Facebook login
 * state is shown on two buttons through an event handler that is subscribed only while the
 * component is enabled.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this scene's menu wakes and
	/// after it is destroyed.
	/// </summary>
	public static MenuController menuController;
    
    public GameObject mainMenuPanel;
    public GameObject modeSelectPanel;
    public GameObject instructionPanel;
	public GameObject pausePanel;
	public GameObject purchasePanel;
	public GameObject dailyBonusPanel;

    public GameObject logoutButton;
    public GameObject loginButton;

	private int notificationID = 1;

	
	protected void Awake()
    {
        menuController = this;
		AudioManager._Instance.PlayEffects("ObjMusic");  
    }
	private void Start()
	{
		// The stored int is cast straight to the enum; a missing key gives 0, the enum's first
		// value.
		Game.currentTheme = (GameEnum.Theme) PlayerPrefs.GetInt("Theme", 0);
		LocalNotification.SendRepeatingNotification(notificationID, 86400, 86400, "Archery Hunt", "We are missing you...", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
		CheckOnceADayLoginBonus();
		// Called by name 0.1 seconds later instead of directly, so the buttons are refreshed on a
		// later frame.
		Invoke("OnFacebookLoginSuccess", 0.1f);
		// Resets the stored "videoWatch" value to 0 every time the menu starts.
		PlayerPrefs.SetInt("videoWatch", 0);
	}	
    protected void OnDestroy()
    {
        // Clears the static field whenever any MenuController is destroyed, not only when it holds
        // this instance.
        if (menuController != null)
        { 
            menuController = null;
        }
    }

	protected void OnDisable()
	{
		FacebookHandlerScript.OnLoginSuccess -= OnFacebookLoginSuccess;
	}

	protected void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so the handler runs only while this component
		// is enabled and is not left attached to a destroyed object.
		FacebookHandlerScript.OnLoginSuccess += OnFacebookLoginSuccess;
	}

	void OnFacebookLoginSuccess()
	{
		// Both buttons are hidden first, so exactly one of them ends up visible whatever the login
		// state.
		loginButton.SetActive(false);
		logoutButton.SetActive(false);
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			logoutButton.SetActive(true);
		}
		else
		{
			loginButton.SetActive(true);
		}
	}

    public void OnPlayButtonClicked()
    {
		AudioManager._Instance.PlayEffects("ArrowHit");
    }

	public void OnEasyButtonClick()
	{
		// The saved stage for the mode, or 1 when none has been stored.
		Game.currentStage = PlayerPrefs.GetInt(Game.easyModePlayerPrefKey, 1);
        AudioManager._Instance.PlayEffects("ArrowHit");
		Game.arrowCount = Game.easyLevelArrowCount;
		GameEnum.currentGameType = GameEnum.GameType.Easy;
		// Must come after arrowCount and currentGameType are set, because ArrowValue reads both to
		// choose which saved count to compare.
		ArrowValue();
		MainController.SwitchScene("GamePlay");
	}
    
	public void OnHardButtonClick()
	{
        AudioManager._Instance.PlayEffects("ArrowHit");
		Game.arrowCount = Game.hardLevelArrowCount;
		Debug.Log("Hard"+Game.arrowCount);
		Game.currentStage = PlayerPrefs.GetInt(Game.hardModePlayerPrefsKey, 1);
		GameEnum.currentGameType = GameEnum.GameType.Hard;
		ArrowValue();
		MainController.SwitchScene("GamePlay");
	}

	public void OnMediumButtonClick()
	{
		Game.currentStage = PlayerPrefs.GetInt(Game.mediumModePlayerPrefsKey, 1);
		AudioManager._Instance.PlayEffects("ArrowHit");
		Game.arrowCount = Game.mediumlevelArrowCount;
		Debug.Log("Medium"+Game.arrowCount);
		GameEnum.currentGameType = GameEnum.GameType.Medium;
		ArrowValue();
		MainController.SwitchScene("GamePlay");
	}

	/// <summary>
	/// Changes only the in-memory stage; the per-mode stage saved in PlayerPrefs stays as it is.
	/// </summary>
	public void ResetGameDetails()
	{
		Game.currentStage = 1;
	}

	public void BackButton()
	{
        AudioManager._Instance.PlayEffects("ArrowHit");
		mainMenuPanel.SetActive(true);
        modeSelectPanel.SetActive(false);
	}

	public void OnHelpButtonClick()
	{
        AudioManager._Instance.PlayEffects("ArrowHit");
        instructionPanel.SetActive(true);
	}

	public void OnBackInstructionButtonClick()
	{
        AudioManager._Instance.PlayEffects("ArrowHit");
        instructionPanel.SetActive(false);
		mainMenuPanel.SetActive(true);
	}

	public void ApplicationQuit()
	{
        AudioManager._Instance.PlayEffects("ArrowHit");
		Application.Quit();
	}

	public void OnFacebookLogin()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
		if(!Facebook.Unity.FB.IsLoggedIn)
		{
			FacebookHandlerScript._Instance.LoginToFacebook();
		}
    }

	public void OnFBLogout()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
	    if(Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.LogOut();
			// Called directly after logging out so the login button shows again.
			OnFacebookLoginSuccess();
		}
    }

	public void OnGamePlayButton()
	{
		AudioManager._Instance.PlayEffects("ArrowHit");
		pausePanel.SetActive(false);
		// Restores normal game speed when the pause panel is closed.
		Time.timeScale = 1;
	}

	public void PurchaseBackButton()
	{
		AudioManager._Instance.PlayEffects("ArrowHit");
		purchasePanel.SetActive(false);
		mainMenuPanel.SetActive(true);
	}
    
	public void OnBonusButtonClick()
	{
	
	}

	public void CheckOnceADayLoginBonus()
	{
		string date = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
		// Removes 8 characters starting at index 11, so what remains is compared as the day key.
		// The invariant layout is MM/dd/yyyy HH:mm:ss, whatever the device's culture.
		date = date.Remove(11, 8); // this will remove HH:mm:ss
		// The default is today's key, so on the very first launch the bonus panel stays hidden.
		string previousDate = PlayerPrefs.GetString("previouslogindate", date);

		// A plain string comparison: any change of date, including a device clock set backwards,
		// shows the bonus panel.
		if (date.Equals(previousDate))
		{
			dailyBonusPanel.SetActive (false);
		}
		else
		{
			dailyBonusPanel.SetActive (true);
		}
		// and here save it to PlayerPrefs  
		PlayerPrefs.SetString("previouslogindate", date);
	}

	public void ShowLeaderBoardUI()
	{
		AudioManager._Instance.PlayEffects("ArrowHit");
		SA.Common.Pattern.SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (Game.leaderboardID);
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so holding Escape quits the app.
		if (Input.GetKey(KeyCode.Escape))
        { 
            Application.Quit();
        }
	}
	/// <summary>
	/// For the current mode, a saved arrow count replaces the base count when it is at least as
	/// large; otherwise the saved key is deleted. GetInt returns 0 for a missing key, so with a
	/// base of 10 a missing key is deleted and the count stays 10, while a saved 15 gives 15
	/// arrows.
	/// </summary>
	private void ArrowValue()
	{
		if (GameEnum.currentGameType == GameEnum.GameType.Easy)
		{
			int arrow = PlayerPrefs.GetInt("arrowCountEasy");
			if (arrow >= Game.arrowCount)
			{
				Game.arrowCount = arrow;
				Debug.Log("arrow count prefebs" + Game.arrowCount);
			}
			else
			{
				PlayerPrefs.DeleteKey("arrowCountEasy");
				Debug.Log("arrow count" + Game.arrowCount);
			}
		}
		if (GameEnum.currentGameType == GameEnum.GameType.Medium)
		{
			int arrow = PlayerPrefs.GetInt("arrowCountMedium");
			if (arrow >= Game.arrowCount)
			{
				Game.arrowCount = arrow;
				Debug.Log("arrow count prefebs" + Game.arrowCount);
			}
			else
			{
				PlayerPrefs.DeleteKey("arrowCountMedium");
				Debug.Log("arrow count" + Game.arrowCount);
			}
		}
		if (GameEnum.currentGameType == GameEnum.GameType.Hard)
		{
			int arrow = PlayerPrefs.GetInt("arrowCountHard");
			Debug.Log("arrow hard mode" + arrow);
			// Hard mode uses a strict comparison: a saved count equal to the base is deleted,
			// though the arrow count is the same either way.
			if (arrow > Game.arrowCount)
			{
				Game.arrowCount = arrow;
				Debug.Log("arrow count prefebs" + Game.arrowCount);
			}
			else
			{
				PlayerPrefs.DeleteKey("arrowCountHard");
				Debug.Log("arrow hard mode" + arrow);
				Debug.Log("arrow count" + Game.arrowCount);
			}
		}
	}
}
