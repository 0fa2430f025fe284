using System;
using UnityEngine;

/// <summary>
/// Facebook login and score sharing. It survives scene loads; OnLoginSuccess is raised once the
/// login has gone through.
/// </summary>
public class FacebookHandlerScript : MonoBehaviour
{
    public static FacebookHandlerScript _Instance;
    public static event Action OnLoginSuccess;

    void Awake()
    {
        _Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoginToFacebook()
    {
        Facebook.Unity.FB.LogIn(OnLogin);
    }

    void OnLogin()
    {
        if (Facebook.Unity.FB.IsLoggedIn && OnLoginSuccess != null)
        {
            OnLoginSuccess();
        }
    }

    public void ShareYourScore(int score)
    {
        Facebook.Unity.FB.ShareLink("High score", "I scored " + score + " points!");
    }
}
