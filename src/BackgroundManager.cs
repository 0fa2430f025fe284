/*
 * Shows the background sprite whose array index equals the current theme's enum value; for
 * example, Snow uses index 2.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    public Sprite[] backgrounds;
    public SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        spriteRenderer.sprite = backgrounds[(int)Game.currentTheme];
    }
}
