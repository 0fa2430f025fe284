/*
 * Counts consecutive hits on the same color and reports a hat trick on the third.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    int hatTrickCounter;
    GameEnum.Colors doHatTrickWith;
    public static BonusManager instance;
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// For example, Red, Red, Red returns None, None, Red and then resets the streak. Red then Blue
    /// restarts the count at Blue with 1, and None clears the streak.
    /// </summary>
    public GameEnum.Colors HatTrick(GameEnum.Colors currentHit)
    {
        if (currentHit == GameEnum.Colors.None)
        {
            doHatTrickWith = currentHit;
            hatTrickCounter = 0;
        }
        else if (doHatTrickWith == GameEnum.Colors.None || doHatTrickWith != currentHit)
        {
            doHatTrickWith = currentHit;
            hatTrickCounter = 1;
        }
        else if (doHatTrickWith == currentHit && currentHit != GameEnum.Colors.None)
        {
            hatTrickCounter = hatTrickCounter + 1;
        }

        if (hatTrickCounter == 3)
        {
            doHatTrickWith = GameEnum.Colors.None;
            hatTrickCounter = 0;
            return currentHit;
        }
        else
            return GameEnum.Colors.None;
    }
}
