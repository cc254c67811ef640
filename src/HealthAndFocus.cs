/*
 * Sizes the attached GUITexture to the player's health, or to focus when isFocus is set. Start
 * finds the PlayerController on the object named "Player" and picks a pixel multiplier from the
 * screen size; desktop builds always use 4.
 */
using UnityEngine;

[System.Serializable]
public class HealthAndFocus : MonoBehaviour
{
    private PlayerController thePlayer;
    private float theValue;
    private int guiMultiplyer = 2;
    public bool isFocus;

    public virtual void Start ()
    {
        thePlayer = (PlayerController)(GameObject.Find("Player")).GetComponent(typeof(PlayerController));

        // 800x480 and 854x480 give 3; every other size gives 4.
        if (Screen.width == 800 && Screen.height == 480)
        {
            guiMultiplyer = 3;
        }
        else if (Screen.width == 854 && Screen.height == 480)
        {
            guiMultiplyer = 3;
        }
        else if (Screen.width == 960 && Screen.height == 540)
        {
            guiMultiplyer = 4;
        }
        else if (Screen.width == 1024 && Screen.height == 580)
        {
            guiMultiplyer = 4;
        }
        else if (Screen.width == 1024 && Screen.height == 600)
        {
            guiMultiplyer = 4;
        }
        else
        {
            guiMultiplyer = 4;
        }

        if (ImmunityEngine.buildForDesktops)
            guiMultiplyer = 4;
    }

    public virtual void Update ()
    {
        // Updates only when ImmunityEngine.count is not a multiple of ten.
        if (ImmunityEngine.count % 10 != 0)
        {
            if (!isFocus)
            {
                // Health 100 with multiplier 4 gives 100 / 2 * 4 - 1 = 199 pixels.
                theValue = thePlayer.playerStats.health / 2 * guiMultiplyer - 1;
            }
            else
            {
                // The same formula is used for focus.
                theValue = thePlayer.playerStats.focus / 2 * guiMultiplyer - 1;
            }

            Rect inset = guiTexture.pixelInset;
            inset.width = theValue;
            guiTexture.pixelInset = inset;
        }
    }
}
