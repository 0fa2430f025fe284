/*
 * Shows a broken-arrow marker where an arrow hit and fades it out through a repeated invoke. Once
 * the marker is fully transparent, and the game is still being played, the target board moves to a
 * new random spot. Awake sets the singleton and finds the board and marker by scene object name.
 */
using UnityEngine;

public class BoardPlacementManager : MonoBehaviour
{
    public SpriteRenderer board;
    public SpriteRenderer brokenArrow;
    public static BoardPlacementManager instance;

    float alphavalue;

    void Awake()
    {
        instance = this;
        board = GameObject.Find("Board").GetComponent<SpriteRenderer>();
        brokenArrow = GameObject.Find("broken arrow").transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    void SetRandomPosition()
    {
        if (Game.currentState == GameEnum.GameState.Playing)
        {
            // Picks x in 0.5 to 4.5 and y in -2.5 to 2.0.
            board.transform.position = new Vector3(Random.Range(0.5f, 4.5f), Random.Range(-2.5f, 2.0f), 0);
        }
    }

    internal void ShowBrokenArrow(Vector3 newPosition, Quaternion rotation)
    {
        // Alpha starts at 1 and drops 1.5/255 per 0.01 s tick, reaching 0 after 170 ticks.
        brokenArrow.color = new Color(brokenArrow.color.r, brokenArrow.color.g, brokenArrow.color.b, 1f);
        brokenArrow.transform.parent.position = newPosition;
        brokenArrow.transform.parent.rotation = rotation;
        alphavalue = brokenArrow.color.a;
        // Cancelling first keeps a single fade loop running. A new hit restarts the fade from full
        // alpha instead of stacking loops.
        CancelInvoke("_FadeArrow");
        InvokeRepeating("_FadeArrow", 0, 0.01f);
    }


    void _FadeArrow()
    {
        alphavalue -= 1.5f / 255f;
        brokenArrow.color = new Color(brokenArrow.color.r, brokenArrow.color.g, brokenArrow.color.b, alphavalue);
        if (alphavalue <= 0)
        {
            SetRandomPosition();
            CancelInvoke("_FadeArrow");
        }
        // On game over the fade stops where it is, so the board is not moved.
        if (Game.currentState == GameEnum.GameState.GameOver)
        {
            CancelInvoke("_FadeArrow");
        }
    }
}
