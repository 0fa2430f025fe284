using UnityEngine;

/// <summary>
/// Sits in the first scene and opens the main menu. SwitchScene loads a scene by name.
/// </summary>
public class MainController : MonoBehaviour
{
    void Start()
    {
        SwitchScene("MainMenu");
    }

    public static void SwitchScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
