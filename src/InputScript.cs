using UnityEngine;

/// <summary>
/// Aim path dots, used only while Game.showPath is set.
/// </summary>
public class InputScript : MonoBehaviour
{
    public static InputScript instance;
    public bool isEligibleToShow;
    public GameObject[] dots;

    void Awake()
    {
        instance = this;
    }

    public void HideDots()
    {
        foreach (GameObject dot in dots)
        {
            dot.SetActive(false);
        }
    }
}
