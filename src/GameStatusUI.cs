/*
 * Plays a status sequence while the game is paused: a black overlay dims, then two images grow
 * from the centre and fade in one after the other, stay, and fade out. Start hides all three
 * textures, stores the target size from guiSetup and sets the live size to zero. Update then steps
 * through stages 0 to 5, and UpdateGUI applies the live size in guiSetup to whichever image is
 * growing. When the dimming finishes, configured objects are destroyed and unused assets released;
 * at the end, OnEnd instantiates configured objects. ImmunityEngine.pauseGame is set in Start and,
 * while continuousPause holds, on every Update.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameStatusUI : MonoBehaviour
{
    public GUITexture theGUI;
    public GUITexture theGUI2;
    public GUITexture theBlack;
    public bool continuousPause = true;
    /// <summary>
    /// Stage of the sequence: 0 dim, 1 grow the first image, 2 grow the second image, 3 hold, 4
    /// fade out, 5 finished, after which Update changes nothing more.
    /// </summary>
    private int step = 0;
    public GSUI_GUISetup guiSetup;
    public DS_ObjectCreation[] createTheseObjectsOnDestroy;
    public destroyTheseObjects[] destroyTheseObjectsOnBlack;
    public bool debug = true;

    public virtual void Start ()
    {
        if (theBlack != null && theBlack.texture == null)
            theBlack.texture = (Texture)Resources.Load("UI/Other/Black");

        // These overwrite the inspector values on every start. With growSpeed 2, the first image
        // reaches full size in about 0.5 s and the second in about 0.25 s; an opacity speed of 0.6
        // per second reaches 0.5 in about 0.83 s.
        guiSetup.growSpeed = 2;
        guiSetup.timeUntilEnd = 2;
        guiSetup.opacitySpeed = 0.6f;

        // GUITexture transform positions are in viewport space, so (0.5, 0.5) centres the images,
        // and z sets drawing order against other GUI elements.
        gameObject.transform.position = new Vector3(0.5f, 0.5f, 1000);

        // Zeroes each Euler axis in turn, with one read-modify-write per axis.
        Vector3 anglesX = gameObject.transform.eulerAngles;
        anglesX.x = 0f;
        gameObject.transform.eulerAngles = anglesX;
        Vector3 anglesY = gameObject.transform.eulerAngles;
        anglesY.y = 0f;
        gameObject.transform.eulerAngles = anglesY;
        Vector3 anglesZ = gameObject.transform.eulerAngles;
        anglesZ.z = 0f;
        gameObject.transform.eulerAngles = anglesZ;

        Color blackColor = theBlack.color;
        blackColor.a = 0f;
        theBlack.color = blackColor;
        Color guiColor = theGUI.color;
        guiColor.a = 0f;
        theGUI.color = guiColor;
        Color gui2Color = theGUI2.color;
        gui2Color.a = 0f;
        theGUI2.color = gui2Color;

        // The inspector size becomes the target and the live size starts at zero, so the UpdateGUI
        // calls below shrink both images to nothing before the first frame.
        guiSetup.cacheWidth = (int)(guiSetup.theWidth);
        guiSetup.cacheHeight = (int)(guiSetup.theHeight);
        guiSetup.theWidth = 0;
        guiSetup.theHeight = 0;

        UpdateGUI(theGUI);
        UpdateGUI(theGUI2);

        ImmunityEngine.pauseGame = true;

        if (debug)
            print(string.Concat(gameObject.name, ": GameStatusUI.js - Started"));
    }

    public virtual void Update () 
    {
        // Setting the pause again every frame keeps it on even if other code clears it.
        if (continuousPause)
            ImmunityEngine.pauseGame = true;

        // timeUntilStart counts down by Time.deltaTime; no stage runs until it reaches zero or
        // below.
        if (guiSetup.timeUntilStart > 0)
        {
            guiSetup.timeUntilStart = guiSetup.timeUntilStart - Time.deltaTime;
        }
        else
        {
            if (step == 0)
            {
                // The black overlay fades to half opacity at 0.5 per second, which takes about one
                // second. On the frame it arrives, its alpha is set to exactly 0.50, the
                // configured objects are removed, and Unity is asked to release unused assets.
                if (theBlack.color.a < 0.50f)
                {
                    Color newColor = theBlack.color;
                    newColor.a = theBlack.color.a + Time.deltaTime * 0.50f;
                    theBlack.color = newColor;
                }
                else
                {
                    Color fullColor = theBlack.color;
                    fullColor.a = 0.50f;
                    theBlack.color = fullColor;

                    DestroyObjects();

                    Resources.UnloadUnusedAssets();
                    step = 1;
                }
            }
            else if (step == 1)
            {
                // Each axis grows by cacheSize * growSpeed per second and is set to the stored
                // size on the first frame it is no longer below it; e.g. a stored size of 256,
                // speed 2 and deltaTime 0.1 add 51.2 per frame.
                if (guiSetup.theWidth < guiSetup.cacheWidth)
                    guiSetup.theWidth = guiSetup.theWidth + Time.deltaTime * (guiSetup.cacheWidth * guiSetup.growSpeed);
                else
                    guiSetup.theWidth = guiSetup.cacheWidth;

                if (guiSetup.theHeight < guiSetup.cacheHeight)
                    guiSetup.theHeight = guiSetup.theHeight + Time.deltaTime * (guiSetup.cacheHeight * guiSetup.growSpeed);
                else
                    guiSetup.theHeight = guiSetup.cacheHeight;

                UpdateGUI(theGUI);

                if (theGUI.color.a < 0.50f)
                {
                    Color newColor = theGUI.color;
                    newColor.a = theGUI.color.a + Time.deltaTime * guiSetup.opacitySpeed;
                    theGUI.color = newColor;
                }
                else
                {
                    Color fullColor = theGUI.color;
                    fullColor.a = 0.50f;
                    theGUI.color = fullColor;
                }

                // The exact comparisons can succeed because the else branches above write exactly
                // 0.50 and the stored size. The live size then goes back to zero so theGUI2 grows
                // from nothing, while theGUI keeps its full inset because UpdateGUI(theGUI) is not
                // called again.
                if (step == 1)
                    if (theGUI.color.a == 0.50f)
                        if (theGUI.pixelInset.width == guiSetup.cacheWidth)
                            if (theGUI.pixelInset.height == guiSetup.cacheHeight)
                            {
                                step = 2;
                                guiSetup.theWidth = 0;
                                guiSetup.theHeight = 0;
                            }
            }
            else if (step == 2)
            {
                // Same as step 1 but at twice the growth rate, driving theGUI2.
                if (guiSetup.theWidth < guiSetup.cacheWidth)
                    guiSetup.theWidth = guiSetup.theWidth + Time.deltaTime * (guiSetup.cacheWidth * (guiSetup.growSpeed * 2));
                else
                    guiSetup.theWidth = guiSetup.cacheWidth;

                if (guiSetup.theHeight < guiSetup.cacheHeight)
                    guiSetup.theHeight = guiSetup.theHeight + Time.deltaTime * (guiSetup.cacheHeight * (guiSetup.growSpeed * 2));
                else
                    guiSetup.theHeight = guiSetup.cacheHeight;

                UpdateGUI(theGUI2);

                if (theGUI2.color.a < 0.50f)
                {
                    Color newColor = theGUI2.color;
                    newColor.a = theGUI2.color.a + Time.deltaTime * guiSetup.opacitySpeed;
                    theGUI2.color = newColor;
                }
                else
                {
                    Color fullColor = theGUI2.color;
                    fullColor.a = 0.50f;
                    theGUI2.color = fullColor;
                }

                if (step == 2)
                    if (theGUI2.color.a == 0.50f)
                        if (theGUI2.pixelInset.width == guiSetup.cacheWidth)
                            if (theGUI2.pixelInset.height == guiSetup.cacheHeight)
                                step = 3;
            }
            else if (step == 3)
            {
                // Holds both images for timeUntilEnd seconds, which Start sets to 2.
                if (guiSetup.timeUntilEnd > 0)
                {
                    guiSetup.timeUntilEnd = guiSetup.timeUntilEnd - Time.deltaTime;
                }
                else
                {
                    guiSetup.timeUntilEnd = 0;
                    step = 4;
                }
            }
            else if (step == 4)
            {
                // Both images fade at opacitySpeed, and each is set to exactly 0 once its alpha is
                // no longer positive, so the equality checks below can pass. The black overlay
                // stays at half opacity.
                if (theGUI.color.a > 0)
                {
                    Color newColor = theGUI.color;
                    newColor.a = theGUI.color.a - Time.deltaTime * guiSetup.opacitySpeed;
                    theGUI.color = newColor;
                }
                else
                {
                    Color clearColor = theGUI.color;
                    clearColor.a = 0f;
                    theGUI.color = clearColor;
                }

                if (theGUI2.color.a > 0)
                {
                    Color newColor = theGUI2.color;
                    newColor.a = theGUI2.color.a - Time.deltaTime * guiSetup.opacitySpeed;
                    theGUI2.color = newColor;
                }
                else
                {
                    Color clearColor = theGUI2.color;
                    clearColor.a = 0f;
                    theGUI2.color = clearColor;
                }

                // step becomes 5 before OnEnd runs, so OnEnd is called only once.
                if (step == 4)
                    if (theGUI.color.a == 0)
                        if (theGUI2.color.a == 0)
                        {
                            step = 5;
                            OnEnd();
                        }
            }
        }
    }

    /// <summary>
    /// Applies the live guiSetup size to a texture and centres it: x = -width / 2 + xOffset. For
    /// example, width 256 and xOffset 0 give x = -128, so the image grows outward from the
    /// transform's position.
    /// </summary>
    public virtual void UpdateGUI (GUITexture functionTheGUI)
    {
        Rect widthInset = functionTheGUI.pixelInset;
        widthInset.width = guiSetup.theWidth;
        functionTheGUI.pixelInset = widthInset;
        Rect heightInset = functionTheGUI.pixelInset;
        heightInset.height = guiSetup.theHeight;
        functionTheGUI.pixelInset = heightInset;
        Rect xInset = functionTheGUI.pixelInset;
        xInset.x = guiSetup.theWidth / 2 * -1 + guiSetup.xOffset;
        functionTheGUI.pixelInset = xInset;
        Rect yInset = functionTheGUI.pixelInset;
        yInset.y = guiSetup.theHeight / 2 * -1 + guiSetup.yOffset;
        functionTheGUI.pixelInset = yInset;
    }

    /// <summary>
    /// Instantiates each entry's createObject at its createLocation, or at this object's position
    /// and rotation when no location is set. Entries without an object are skipped.
    /// </summary>
    public virtual void OnEnd ()
    {
        if (createTheseObjectsOnDestroy.Length > 0)
        {
            for (int i = 0; i < createTheseObjectsOnDestroy.Length; i = i + 1)
            {
                if (createTheseObjectsOnDestroy[i].createObject != null)
                {
                    Transform theLocation = transform;
                    if (createTheseObjectsOnDestroy[i].createLocation != null)
                        theLocation = createTheseObjectsOnDestroy[i].createLocation;
                        
                    var theObject = (GameObject)(Instantiate(createTheseObjectsOnDestroy[i].createObject, theLocation.position, theLocation.rotation));
                    
                    if (debug)
                        print(string.Concat(gameObject.name, ": GameStatusUI.js - Created Object: ", theObject.name));
                }
            }
        }
    }

    /// <summary>
    /// Each entry can act in three ways at once: GameObject.Find by name, which returns a single
    /// match; a direct object reference; and every object carrying a given tag.
    /// </summary>
    public virtual void DestroyObjects ()
    {
        if (destroyTheseObjectsOnBlack.Length > 0)
        {
            for (int i = 0; i < destroyTheseObjectsOnBlack.Length; i = i + 1)
            {
                if (destroyTheseObjectsOnBlack[i].objectNameToFind != null)
                {
                    if (debug)
                        print(string.Concat(gameObject.name, ": GameStatusUI.js - Finding Object By Name .."));

                    GameObject aGameObject = GameObject.Find(destroyTheseObjectsOnBlack[i].objectNameToFind);

                    if (aGameObject != null)
                    {
                        if (debug)
                            print(string.Concat(gameObject.name, ": GameStatusUI.js - Deleted Object: ", aGameObject.name));

                        Destroy(aGameObject);
                    }
                }

                if (destroyTheseObjectsOnBlack[i].objectToDelete != null)
                {
                    if (debug)
                        print(string.Concat(gameObject.name, ": GameStatusUI.js - Deleted Selected Object By Name: ", destroyTheseObjectsOnBlack[i].objectToDelete.name));

                    Destroy(destroyTheseObjectsOnBlack[i].objectToDelete);
                }

                if (destroyTheseObjectsOnBlack[i].DestroyObjectsByTag != string.Empty)
                {
                    if (debug)
                        print(string.Concat(gameObject.name, ": GameStatusUI.js - Destroy Objects By Tag .."));

                    GameObject[] theObjects = GameObject.FindGameObjectsWithTag(destroyTheseObjectsOnBlack[i].DestroyObjectsByTag);

                    if (theObjects.Length > 0)
                    {
                        for (int ox = 0; ox < theObjects.Length; ox = ox + 1)
                        {
                            if (theObjects[ox].gameObject != null)
                            {
                                if (debug)
                                    print(string.Concat(gameObject.name, ": GameStatusUI.js - Deleted 'Tagged' Object: ", theObjects[ox].name));
                                Destroy(theObjects[ox].gameObject);
                            }
                        }
                    }
                }
            }
        }
    }
}
