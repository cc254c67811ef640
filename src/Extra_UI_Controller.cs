/*
 * Drives three optional status bars (A, B and C), each drawn as a GUITexture over a background,
 * plus a subtitle text and its shadow. Start picks a width multiplier and the name of the parent
 * object from the build flags and screen size, then looks up the eight GUI objects under that
 * parent into references. Update then handles each bar in turn: it shows or hides the textures,
 * clamps the setup's currentValue into its range, turns that value into a pixel width and tints
 * the bar by barMode. The ExtraUISetup objects barA to barC are read here and also written by the
 * clamping, so values set elsewhere are kept in range by this controller.
 */
using UnityEngine;

[System.Serializable]
public class Extra_UI_Controller : MonoBehaviour
{
    public extraUIReferences references;
    /// <summary>
    /// Pixels of bar width per unit of currentValue / standardDivider. Start sets it to 4 for
    /// Android or desktop builds; otherwise the inspector value stays.
    /// </summary>
    public int guiMultiplyer = 1;
    /// <summary>
    /// Scratch width reused by all three bars within one Update call; it carries nothing between
    /// calls.
    /// </summary>
    private float theValue;
    public ExtraUISetup barA= null;
    public ExtraUISetup barB= null;
    public ExtraUISetup barC= null;
    /// <summary>
    /// Bar tints chosen by barMode in Update. All three use 0.40 alpha, so the bars stay
    /// translucent.
    /// </summary>
    Color enemyColor = new Color(196f/255f, 26f/255f, 0f/255f, 0.40f);
    Color friendColor = new Color(98f/255f, 194f/255f, 26f/255f, 0.40f);
    Color timerColor = new Color(79f/255f, 115f/255f, 182f/255f, 0.40f);
    /// <summary>
    /// Name of the parent object that holds the UI. It stays null when neither build flag is set,
    /// so the lookups in Start then use paths such as "/ExtraBar_A".
    /// </summary>
    private string prefix;


    /// <summary>
    /// Every Android branch sets the same multiplier and differs only in prefix. The last one
    /// builds the prefix from the live resolution, e.g. 1280x720 gives "Extra Stuff (Android
    /// 1280x720)".
    /// </summary>
    public virtual void Start ()
    {
        if (ImmunityEngine.buildForAndroid && Screen.width == 800 && Screen.height == 480)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Android 800x480)";
        }
        else if (ImmunityEngine.buildForAndroid && Screen.width == 854 && Screen.height == 480)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Android 854x480)";
        }
        else if (ImmunityEngine.buildForAndroid && Screen.width == 960 && Screen.height == 540)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Android 960x540)";
        }
        else if (ImmunityEngine.buildForAndroid && Screen.width == 1024 && Screen.height == 580)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Android 1024x580)";
        }
        else if (ImmunityEngine.buildForAndroid && Screen.width == 1024 && Screen.height == 600)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Android 1024x600)";
        }
        else if (ImmunityEngine.buildForAndroid)
        {
            guiMultiplyer = 4;
            prefix = string.Concat("Extra Stuff (Android ", Screen.width, "x", Screen.height, ")");
        }

        // Checked after the Android chain, so if both flags are set, the desktop prefix and
        // multiplier win.
        if (ImmunityEngine.buildForDesktops)
        {
            guiMultiplyer = 4;
            prefix = "Extra Stuff (Desktop)";
        }

        // Only ExtraBar_A decides whether the lookups run. The other seven objects are found under
        // the same prefix without their own check.
        if (GameObject.Find(string.Concat(prefix, "/ExtraBar_A")) != null)
        {
            references.extraBarA = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBar_A"))).GetComponent(typeof(GUITexture));
            references.extraBarB = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBar_B"))).GetComponent(typeof(GUITexture));
            references.extraBarC = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBar_C"))).GetComponent(typeof(GUITexture));

            references.extraBarBG_A = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBarBG_A"))).GetComponent(typeof(GUITexture));
            references.extraBarBG_B = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBarBG_B"))).GetComponent(typeof(GUITexture));
            references.extraBarBG_C = (GUITexture)(GameObject.Find(string.Concat(prefix, "/ExtraBarBG_C"))).GetComponent(typeof(GUITexture));


            references.extraBar_Text = (GUIText)(GameObject.Find(string.Concat(prefix, "/ExtraUIText"))).GetComponent(typeof(GUIText));
            references.extraBar_TextShadow = (GUIText)(GameObject.Find(string.Concat(prefix, "/ExtraUITextShadow"))).GetComponent(typeof(GUIText));
        }
        else
        {
            // When the UI is not found, references keep their inspector values, and Update skips
            // each bar whose texture is null.
            print(string.Concat(gameObject.name, ": (Extra_UI_Controller) - Can't find UI with prefix: ", prefix));
        }
    }

    /// <summary>
    /// Rebuilds the text as three fixed slots, one per bar. Each slot is a subtitle or nothing,
    /// followed by three newlines, so each subtitle stays on its bar's row whatever the others
    /// show. Example: A active with "Boss", B inactive and C active with "Time" give "Boss", six
    /// newlines, "Time", then three newlines.
    /// </summary>
    public virtual void UpdateText (GUIText theText)
    {
        theText.text = string.Empty;

        if (barA.subtitle != string.Empty && barA.isActive)
            theText.text = string.Concat(barA.subtitle, "\n", "\n", "\n");
        else
            theText.text = string.Concat("\n", "\n", "\n");

        if (barB.subtitle != string.Empty && barB.isActive)
            theText.text = string.Concat(theText.text, barB.subtitle, "\n", "\n", "\n");
        else
            theText.text = string.Concat(theText.text, "\n", "\n", "\n");

        if (barC.subtitle != string.Empty && barC.isActive)
            theText.text = string.Concat(theText.text, barC.subtitle, "\n", "\n", "\n");
        else
            theText.text = string.Concat(theText.text, "\n", "\n", "\n");
    }

    /// <summary>
    /// Refreshes only when ImmunityEngine.count is not a multiple of ten. The label and its shadow
    /// get the same text so they stay aligned. The three bar blocks below repeat the same steps,
    /// each with its own fields.
    /// </summary>
    public virtual void Update ()
    {
        if (ImmunityEngine.count % 10 != 0)
        {
            if (references.extraBar_Text != null)
            {
                UpdateText(references.extraBar_Text);
            }

            if (references.extraBar_TextShadow != null)
            {
                UpdateText(references.extraBar_TextShadow);
            }

            // An inactive bar has its texture and background switched off by the else-if below. If
            // the texture was never found, the bar is skipped entirely.
            if (barA.isActive && references.extraBarA != null)
            {
                // Hidden still runs the clamping and width steps below, so the bar reappears at
                // its current value when the mode changes.
                if (barA.barMode != barMode.Hidden)
                {
                    references.extraBarA.gameObject.active = true;
                    references.extraBarBG_A.gameObject.active = true;
                }
                else
                {
                    references.extraBarA.gameObject.active = false;
                    references.extraBarBG_A.gameObject.active = false;
                }

                // Clamping writes back into barA, so the shared setup object itself is held within
                // [minValue, maxValue].
                if (barA.currentValue < barA.minValue)
                {
                    barA.currentValue = barA.minValue;
                }
                else if (barA.currentValue > barA.maxValue)
                {
                    barA.currentValue = barA.maxValue;
                }

                // Width in pixels is currentValue / standardDivider * guiMultiplyer, e.g. 50 / 2 *
                // 4 = 100. Only the width changes; the inset's x, y and height stay as placed in
                // the scene.
                theValue = barA.currentValue / barA.standardDivider * guiMultiplyer;
                Rect inset = references.extraBarA.pixelInset;
                inset.width = theValue;
                references.extraBarA.pixelInset = inset;
                // Any mode other than Enemy, Friend or Timer leaves the tint from the previous
                // call or from the scene.
                if (barA.barMode == barMode.Enemy)
                {
                    references.extraBarA.color = enemyColor;
                }
                else if (barA.barMode == barMode.Friend)
                {
                    references.extraBarA.color = friendColor;
                }
                else if (barA.barMode == barMode.Timer)
                {
                    references.extraBarA.color = timerColor;
                }
            }
            else if (references.extraBarA != null)
            {
                references.extraBarA.gameObject.active = false;
                references.extraBarBG_A.gameObject.active = false;
            }

            // Same steps as bar A, using barB and the B textures.
            if (barB.isActive && references.extraBarB != null)
            {
                if (barB.barMode != barMode.Hidden)
                {
                    references.extraBarB.gameObject.active = true;
                    references.extraBarBG_B.gameObject.active = true;
                }
                else
                {
                    references.extraBarB.gameObject.active = false;
                    references.extraBarBG_B.gameObject.active = false;
                }

                if (barB.currentValue < barB.minValue)
                {
                    barB.currentValue = barB.minValue;
                }
                else if (barB.currentValue > barB.maxValue)
                {
                    barB.currentValue = barB.maxValue;
                }

                theValue = barB.currentValue / barB.standardDivider * guiMultiplyer;
                Rect inset = references.extraBarB.pixelInset;
                inset.width = theValue;
                references.extraBarB.pixelInset = inset;
                if (barB.barMode == barMode.Enemy)
                {
                    references.extraBarB.color = enemyColor;
                }
                else if (barB.barMode == barMode.Friend)
                {
                    references.extraBarB.color = friendColor;
                }
                else if (barB.barMode == barMode.Timer)
                {
                    references.extraBarB.color = timerColor;
                }
            }
            else if (references.extraBarB != null)
            {
                references.extraBarB.gameObject.active = false;
                references.extraBarBG_B.gameObject.active = false;
            }

            // Same steps as bar A, using barC and the C textures.
            if (barC.isActive && references.extraBarC != null)
            {
                if (barC.barMode != barMode.Hidden)
                {
                    references.extraBarC.gameObject.active = true;
                    references.extraBarBG_C.gameObject.active = true;
                }
                else
                {
                    references.extraBarC.gameObject.active = false;
                    references.extraBarBG_C.gameObject.active = false;
                }

                if (barC.currentValue < barC.minValue)
                {
                    barC.currentValue = barC.minValue;
                }
                else if (barC.currentValue > barC.maxValue)
                {
                    barC.currentValue = barC.maxValue;
                }

                theValue = barC.currentValue / barC.standardDivider * guiMultiplyer;
                Rect inset = references.extraBarC.pixelInset;
                inset.width = theValue;
                references.extraBarC.pixelInset = inset;
                if (barC.barMode == barMode.Enemy)
                {
                    references.extraBarC.color = enemyColor;
                }
                else if (barC.barMode == barMode.Friend)
                {
                    references.extraBarC.color = friendColor;
                }
                else if (barC.barMode == barMode.Timer)
                {
                    references.extraBarC.color = timerColor;
                }
            }
            else if (references.extraBarC != null)
            {
                references.extraBarC.gameObject.active = false;
                references.extraBarBG_C.gameObject.active = false;
            }
        }
    }
}
