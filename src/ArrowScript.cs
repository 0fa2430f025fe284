/*
 * Raycasts forward from the arrow each frame during play and takes the target's color from the hit
 * object's name. A close enough hit is scored once, plays a sound, shows a broken-arrow marker at
 * the hit point and hides the arrow. When the arrow is destroyed it re-arms the trigger. If the
 * arrow never hit, it reports None to the hat-trick counter, which resets the streak.
 */
using UnityEngine;
using System;

public class ArrowScript : MonoBehaviour
{
    private Transform myTransform;
    private SpriteRenderer mySpriteRenderer;
    public Trigger trigger;
    private float width;
    bool isHit;
    RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        width = mySpriteRenderer.sprite.bounds.size.x;
    }

    void OnCollisionEnter(Collision other)
    {

    }

    /// <summary>
    /// Checks substrings in a fixed order, so a name containing both "Yellow" and "Red" yields
    /// Yellow. A name matching none yields None.
    /// </summary>
    GameEnum.Colors HitColor(string name)
    {
        GameEnum.Colors col = GameEnum.Colors.None;

        if (name.Contains("Yellow"))
        {
            col = GameEnum.Colors.Yellow;
        }
        else if (name.Contains("Red"))
        {
            col = GameEnum.Colors.Red;
        }
        else if (name.Contains("Blue"))
        {
            col = GameEnum.Colors.Blue;
        }
        else if (name.Contains("Black"))
        {
            col = GameEnum.Colors.Black;
        }

        return col;
    }
    void Update()
    {
        if (Game.currentState == GameEnum.GameState.Playing)
        {
            if (Physics.Raycast(myTransform.position, myTransform.right, out hit, 10.0f))
            {
                string sHitName = hit.collider.gameObject.name;
                float dist = hit.distance;
                // Subtracts the sprite width from the ray distance. For example, a hit 1.2 away
                // with width 0.9 leaves 0.3, which is under the 0.5 threshold below.
                dist = dist - width;

                GameEnum.Colors hitColor = HitColor(sHitName);

                if (hitColor != GameEnum.Colors.None)
                {
                    if (dist < 0.5f && !isHit)
                    {
                        // Set before scoring so later frames cannot score the same arrow twice,
                        // and so OnDestroy does not count it as a miss.
                        isHit = true;
                        AudioManager._Instance.PlayEffects("HitSound");
                        LevelManager.instance.UpdateScore(hitColor, hit.collider.gameObject.transform.position);
                        GetComponent<SpriteRenderer>().enabled = false;
                        BoardPlacementManager.instance.ShowBrokenArrow(hit.point, transform.rotation);
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void DoDestroy()
    {
        // Destruction is delayed one second, after which OnDestroy re-arms the trigger.
        UnityEngine.Object.Destroy(gameObject, 1.0f);
    }

    public void OnDestroy()
    {
        trigger.ResetToShoot();

        if (!isHit)
        {
            BonusManager.instance.HatTrick(GameEnum.Colors.None);
        }
    }
}
