using UnityEngine;

public class BonusManager : MonoBehaviour
{
    int hatetrickCounter;
    GameEnum.Colors doHateTrickWith;
    public static BonusManager instance;
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Counts same-color hits in a row, and None resets the count. Returns the color on the third
    /// match and starts over; otherwise returns None. Example: Red, Red, Red returns Red. Red then
    /// Blue restarts the count at 1 for Blue.
    /// </summary>
    public GameEnum.Colors HateTrick(GameEnum.Colors currentHit)
    {
        if (currentHit == GameEnum.Colors.None)
        {
            doHateTrickWith = currentHit;
            hatetrickCounter = 0;
        }
        else if (doHateTrickWith == GameEnum.Colors.None || doHateTrickWith != currentHit)
        {
            doHateTrickWith = currentHit;
            hatetrickCounter = 1;
        }
        else if (doHateTrickWith == currentHit && currentHit != GameEnum.Colors.None)
        {
            hatetrickCounter = hatetrickCounter + 1;
        }

        if (hatetrickCounter == 3)
        {
            doHateTrickWith = GameEnum.Colors.None;
            hatetrickCounter = 0;
            return currentHit;
        }
        else
            return GameEnum.Colors.None;
    }
}
