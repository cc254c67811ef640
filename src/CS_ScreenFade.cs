/*
 * Fades one menu's GUITextures, GUITexts and shared renderer materials in and out, driven by the
 * static ScreenController.currentScreen and ScreenController.fadeIn. Start sets the alpha of every
 * configured element to zero. Each Update, while menuID is not the current screen, it disables the
 * renderers and GUI elements once and swaps in the deactivated materials. When menuID becomes
 * current, it swaps in the active materials once. opacityCounter rises from 0 to 1 over
 * fadeTimeSecs while this menu is current, and each element's alpha follows it up to that
 * element's own opacity cap. Away from this menu the counter falls, and reaching zero sets
 * ScreenController.fadeIn back to true.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Fade settings for one texture. opacity is the alpha it stops at when fully faded in (default
/// 0.4), and noFadeIn holds its alpha at zero while fading in.
/// </summary>
[System.Serializable]
public class GUITextureSetup
{
    public GUITexture theGuiTexture;
    public float opacity;
    public bool noFadeIn;

    public GUITextureSetup()
    {
        this.opacity = 0.4f;
    }
}

/// <summary>
/// Same settings as GUITextureSetup, but for a renderer's shared material, with a default cap of 1.
/// </summary>
[System.Serializable]
public class GUIMaterialSetup
{
    public Renderer theRenderer;
    public float opacity;
    public bool noFadeIn;

    public GUIMaterialSetup()
    {
        this.opacity = 1f;
    }
}

/// <summary>
/// Fade settings for one GUIText. There is no noFadeIn option, so texts always follow the counter
/// up to opacity.
/// </summary>
[System.Serializable]
public class GUITextSetup
{
    public GUIText theGuiText;
    public float opacity;

    public GUITextSetup()
    {
        this.opacity = 0.4f;
    }
}

/// <summary>
/// MaterialSwap assigns one of these two materials to the renderer. All three references must be
/// set, or the entry is skipped.
/// </summary>
[System.Serializable]
public class GUIMaterialSwapper
{
    public Renderer theRenderer;
    public Material activeMaterial;
    public Material deactivatedMaterial;
}

[System.Serializable]
public class ScreenFade : MonoBehaviour
{
    public int menuID;
    /// <summary>
    /// Seconds for opacityCounter to cover 0 to 1. Each frame it moves by deltaTime / fadeTimeSecs,
    /// so at the default of 2 and 60 fps a step is about 0.0083.
    /// </summary>
    public float fadeTimeSecs;
    /// <summary>
    /// Set when the counter reaches 1, which stops the fade-in block. A completed fade-out clears
    /// it.
    /// </summary>
    bool hasFadedIn;
    public float opacityCounter;
    /// <summary>
    /// Makes the fade-out completion (counter reset, fadeIn set) run once per fade-out. The fade-in
    /// ramp clears it again.
    /// </summary>
    bool triggerLimiter;
    /// <summary>
    /// True after Update disables elements and false once the fade-in re-enables them. While it is
    /// true, every alpha loop is skipped.
    /// </summary>
    bool objectsAreBeingHidden;

    public GUITextureSetup[] theGuiObjects;
    public GUITextSetup[] theGuiTexts;
    public GUIMaterialSetup[] theMaterials;
    public Renderer[] hideRenderers;
    public GUIMaterialSwapper[] MaterialSwapping;

    /// <summary>
    /// notInUse and inUse latch so the hide-and-swap and activate-swap steps each run once per
    /// transition instead of every frame.
    /// </summary>
    private bool notInUse;
    private bool inUse;

    public ScreenFade()
    {
        this.fadeTimeSecs = 2;
    }

    public virtual void Start()
    {

        // Make GUI Objects Invisible
        if (theGuiObjects.Length > 0)
        {
            // Elements start transparent, so they only become visible through the fade-in ramp.
            foreach (GUITextureSetup guiObject in theGuiObjects)
            {
                if (guiObject.theGuiTexture != null)
                {
                    Color tempColor = guiObject.theGuiTexture.color;
                    tempColor.a = 0f;
                    guiObject.theGuiTexture.color = tempColor;
                }
            }
        }

        // Make GUI Materials Invisible
        if (theMaterials.Length > 0)
        {
            foreach (GUIMaterialSetup guiMaterial in theMaterials)
            {

                if (guiMaterial.theRenderer != null)
                {
                    if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                    {
                        // sharedMaterial is edited, so the alpha applies to every renderer using
                        // that material, not only this one.
                        Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
                        tempMat.a = 0f;
                        guiMaterial.theRenderer.sharedMaterial.color = tempMat;
                    }
                }
            }
        }

        // Make GUIText Objects Invisible
        if (theGuiTexts.Length > 0)
        {
            foreach (GUITextSetup guiText in theGuiTexts)
            {
                // Text alpha is driven through the GUIText's material colour. The fade loops in
                // Update use the same place.
                Color tempColor = guiText.theGuiText.material.color;
                tempColor.a = 0f;
                guiText.theGuiText.material.color = tempColor;
            }
        }

    }

    /// <summary>
    /// Four independent checks run in order each frame: hide when inactive, swap when active, the
    /// fade-in ramp, and the fade-out ramp. The fade-in ramp re-enables what the hide step
    /// disabled.
    /// </summary>
    public virtual void Update()
    {

        // MenuFade Out (Not In Use )
        if (ScreenController.currentScreen != menuID && ScreenController.fadeIn)
        {
            // The latch resets on any frame where this condition fails, so hiding runs again after
            // the menu has been current.
            if (!notInUse)
            {

                // Hide Renderers
                foreach (Renderer hide in hideRenderers)
                {
                    hide.enabled = false;
                    objectsAreBeingHidden = true;
                }

                // Hide Gui Objects
                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    if (guiObject.theGuiTexture != null)
                    {
                        guiObject.theGuiTexture.enabled = false;
                        objectsAreBeingHidden = true;
                    }
                }

                // Hide Gui Texts
                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    guiText.theGuiText.enabled = false;
                    objectsAreBeingHidden = true;
                }

                MaterialSwap(false);
                notInUse = true;

                print(gameObject.name + ": ScreenFade - Not In Use");
            }

        }
        else
        {
            notInUse = false;
        }

        // MenuFade In (In Use)
        if (ScreenController.currentScreen == menuID && ScreenController.fadeIn)
        {
            // The active materials are swapped in once, on the first frame menuID is current with
            // fadeIn true.
            if (!inUse)
            {
                MaterialSwap(true);
                inUse = true;

                print(gameObject.name + ": ScreenFade - is now In Use");
            }
        }
        else
        {
            inUse = false;
        }


        // Fade In
        if (ScreenController.currentScreen == menuID && ScreenController.fadeIn && !hasFadedIn)
        {

            // With fadeTimeSecs 2 and deltaTime 0.5, the counter rises 0.25 per frame: 0.25, 0.5,
            // 0.75, 1.0. The fifth frame takes the completion branch.
            if (!(opacityCounter >= 1)) // Increase Opacity
            {
                opacityCounter += Time.deltaTime * (1f / fadeTimeSecs);
                triggerLimiter = false;

                // Each frame of the ramp re-enables the elements and clears objectsAreBeingHidden,
                // so the alpha loops below can run in the same frame.
                foreach (Renderer hide in hideRenderers)
                {
                    hide.enabled = true;
                    objectsAreBeingHidden = false;
                }

                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    if (guiObject.theGuiTexture != null)
                    {
                        guiObject.theGuiTexture.enabled = true;
                        objectsAreBeingHidden = false;

                        // Zeroed here, then the loop below sets the alpha the texture should have
                        // this frame.
                        Color tempColor = guiObject.theGuiTexture.color;
                        tempColor.a = 0f;
                        guiObject.theGuiTexture.color = tempColor;
                    }
                }

                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    guiText.theGuiText.enabled = true;
                    objectsAreBeingHidden = false;
                }

            }
            else // Opacity Completion
            {
                // The increment can overshoot (0.95 + 0.1 = 1.05). This frame clamps it to 1 and
                // marks the fade as done, which stops this block until a fade-out clears
                // hasFadedIn.
                opacityCounter = 1;
                hasFadedIn = true;
                triggerLimiter = false;
            }


            if (theGuiObjects.Length > 0 && !objectsAreBeingHidden) 
            {
                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    // A texture tracks the counter until the counter passes its opacity, then it
                    // is pinned at that opacity. With opacity 0.4, a counter of 0.3 gives alpha
                    // 0.3 and a counter of 0.5 gives 0.4. noFadeIn textures stay at zero.
                    if (!guiObject.noFadeIn && !(opacityCounter > guiObject.opacity))
                    {
                        // Gui Object Opacity 
                        if (guiObject.theGuiTexture != null) // Slight Opacity .. without completed .. pre-idle
                        {
                            Color tempColor = guiObject.theGuiTexture.color;
                            tempColor.a = opacityCounter;
                            guiObject.theGuiTexture.color = tempColor;
                        }

                    }
                    else if (guiObject.noFadeIn)
                    {

                        // Gui Object Opacity 
                        if (guiObject.theGuiTexture != null)
                        {
                            Color tempColor = guiObject.theGuiTexture.color;
                            tempColor.a = 0f;
                            guiObject.theGuiTexture.color = tempColor;
                        }
                    }
                    else
                    {
                        // Gui Object Opacity - Completion
                        if (guiObject.theGuiTexture != null)
                        {
                            Color tempColor = guiObject.theGuiTexture.color;
                            tempColor.a = guiObject.opacity;
                            guiObject.theGuiTexture.color = tempColor;
                        }
                    }
                }
            }


            if (theMaterials.Length > 0 && !objectsAreBeingHidden)
            {
                foreach (GUIMaterialSetup guiMaterial in theMaterials)
                {

                    if (guiMaterial.theRenderer != null)
                    {
                        if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                        {
                            // Same three-way rule as the textures, written to the shared material.
                            if (!guiMaterial.noFadeIn && !(opacityCounter > guiMaterial.opacity))
                            {
                                // Gui Object Opacity 
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
                                tempMat.a = opacityCounter;
                                guiMaterial.theRenderer.sharedMaterial.color = tempMat;

                            }
                            else if (guiMaterial.noFadeIn)
                            {

                                // Gui Object Opacity 
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
                                tempMat.a = 0f;
                                guiMaterial.theRenderer.sharedMaterial.color = tempMat;

                            }
                            else
                            {
                                // Gui Object Opacity - Completion
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
                                tempMat.a = guiMaterial.opacity;
                                guiMaterial.theRenderer.sharedMaterial.color = tempMat;
                            }
                        }
                    }
                }
            }

            if (theGuiTexts.Length > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    // Texts follow the counter up to their cap, then stay at the cap.
                    if (!(opacityCounter > guiText.opacity))
                    {
                        // Gui Object Opacity 
                        Color tempColor = guiText.theGuiText.material.color;
                        tempColor.a = opacityCounter;
                        guiText.theGuiText.material.color = tempColor;
                    }
                    else
                    {
                        // Gui Object Opacity - Completion
                        Color tempColor = guiText.theGuiText.material.color;
                        tempColor.a = guiText.opacity;
                        guiText.theGuiText.material.color = tempColor;
                    }
                }
            }
        }


        // Fade Out
        if (ScreenController.currentScreen != menuID)
        {
            // This runs whenever the menu is not current, whatever fadeIn is. The counter falls at
            // the same rate as it rose. On the first frame at or below zero, triggerLimiter lets
            // the reset run once.
            if (!(opacityCounter <= 0))
            {
                opacityCounter -= Time.deltaTime * (1f / fadeTimeSecs);
            }
            else
            {
                if (!triggerLimiter) {
                    opacityCounter = 0;
                    // Setting fadeIn here is what lets the newly selected menu's ScreenFade start
                    // its fade-in.
                    ScreenController.fadeIn = true;
                    hasFadedIn = false;
                    triggerLimiter = true;
                }
            }



            if (theGuiObjects.Length > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    // Gui Object Opacity 
                    if (guiObject.theGuiTexture != null)
                        if (!(guiObject.theGuiTexture.color.a <= opacityCounter) && !(opacityCounter > guiObject.opacity))
                        {
                            Color tempColor = guiObject.theGuiTexture.color;
                            tempColor.a = opacityCounter;
                            guiObject.theGuiTexture.color = tempColor;
                        }
                }
            }


            if (theMaterials.Length > 0 && !objectsAreBeingHidden)
            {
                foreach (GUIMaterialSetup guiMaterial in theMaterials)
                {

                    if (guiMaterial.theRenderer != null)
                    {
                        if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                        {
                            // Same lower-only rule as the textures, applied to the shared
                            // material.
                            if (!(guiMaterial.theRenderer.sharedMaterial.color.a <= opacityCounter) && !(opacityCounter > guiMaterial.opacity))
                            {
                                // Gui Object Opacity 
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
                                tempMat.a = opacityCounter;
                                guiMaterial.theRenderer.sharedMaterial.color = tempMat;
                            }

                        }
                    }
                }
            }


            if (theGuiTexts.Length > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    // Texts have no above-counter check. Any text whose cap is at least the
                    // counter is set straight to the counter.
                    if (!(opacityCounter > guiText.opacity))
                    {
                        // Gui Object Opacity 
                        Color tempColor = guiText.theGuiText.material.color;
                        tempColor.a = opacityCounter;
                        guiText.theGuiText.material.color = tempColor;
                    }
                }
            }
        }

    }

    /// <summary>
    /// For each swapper, assigns either the active or the deactivated material to its renderer.
    /// Entries missing any reference are logged and skipped. An empty array does nothing.
    /// </summary>
    public virtual void MaterialSwap(bool isActive)
    {
        if (MaterialSwapping.Length > 0)
        {

            foreach (GUIMaterialSwapper swapper in MaterialSwapping)
            {
                if (swapper.theRenderer != null && swapper.activeMaterial != null && swapper.deactivatedMaterial != null)
                {
                    if (isActive)
                        swapper.theRenderer.material = swapper.activeMaterial;
                    else
                        swapper.theRenderer.material = swapper.deactivatedMaterial;
                }
                else
                {
                    print(gameObject.name + ": Screenfade.js - MaterialSwapping error - properties weren't setup properly .. This swap was skipped.");
                }
            }
        }
    }

}
