using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// A GUITexture on a menu screen with the alpha it fades up to; with noFadeIn it stays at 0.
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

[System.Serializable]
public class GUIMaterialSwapper
{
    public Renderer theRenderer;
    public Material activeMaterial;
    public Material deactivatedMaterial;
}

/// <summary>
/// Fades one menu screen (menuID) in while it is the current screen and out otherwise, driving
/// alpha from opacityCounter in 0..1.
/// </summary>
[System.Serializable]
public class ScreenFade : MonoBehaviour
{
    public int menuID;
    public float fadeTimeSecs;
    bool hasFadedIn;
    public float opacityCounter;
    bool triggerLimiter;
    bool objectsAreBeingHidden;

    public GUITextureSetup[] theGuiObjects;
    public GUITextSetup[] theGuiTexts;
    public GUIMaterialSetup[] theMaterials;
    public Renderer[] hideRenderers;
    public GUIMaterialSwapper[] MaterialSwapping;

    private bool notInUse;
    private bool inUse;

    public ScreenFade()
    {
        // Default full fade of 2 seconds; opacityCounter moves by deltaTime / fadeTimeSecs per
        // frame.
        this.fadeTimeSecs = 2;
    }

    public virtual void Start()
    {

        // Make GUI Objects Invisible
        if (Extensions.get_length(theGuiObjects) > 0)
        {
            foreach (GUITextureSetup guiObject in theGuiObjects)
            {
                if (guiObject.theGuiTexture != (GUITexture)null)
                {
                    Color tempColor = guiObject.theGuiTexture.color;
                    float r;
					tempColor.a = r = 0;
                    Color r1;
					guiObject.theGuiTexture.color = r1 = tempColor;
                }
            }
        }

        // Make GUI Materials Invisible
        if (Extensions.get_length(theMaterials) > 0)
        {
            foreach (GUIMaterialSetup guiMaterial in theMaterials)
            {

                // Changing sharedMaterial alpha affects every renderer sharing that material.
                if (guiMaterial.theRenderer != (Renderer)null)
                {
                    if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                    {
                        int r2 = 0;
                        Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
						float y;
                        tempMat.a = y = r2;
                        Color r3;
						guiMaterial.theRenderer.sharedMaterial.color = r3 = tempMat;
                    }
                }
            }
        }

        // Make GUIText Objects Invisible
        if (Extensions.get_length(theGuiTexts) > 0)
        {
            foreach (GUITextSetup guiText in theGuiTexts)
            {
                int r4 = 0;
                Color tempColor = guiText.theGuiText.material.color;
				float z;
                tempColor.a = z = r4;
                Color x;
				guiText.theGuiText.material.color = x = tempColor;
            }
        }

    }

    public virtual void Update()
    {

        // MenuFade Out (Not In Use )
        if (ScreenController.currentScreen != menuID && ScreenController.fadeIn)
        {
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
                    if (guiObject.theGuiTexture != (GUITexture)null)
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

                print(RuntimeServices.op_Addition(gameObject.name, ": ScreenFade - Not In Use"));
            }

        }
        else
        {
            // Resetting the latch lets the hide step run again on the next switch away.
            notInUse = false;
        }

        // MenuFade In (In Use)
        if (ScreenController.currentScreen == menuID && ScreenController.fadeIn)
        {
            // Once per switch in, swaps to active materials.
            if (!inUse)
            {
                MaterialSwap(true);
                inUse = true;

                print(RuntimeServices.op_Addition(gameObject.name, ": ScreenFade - is now In Use"));
            }
        }
        else
        {
            inUse = false;
        }


        // Fade In
        if (ScreenController.currentScreen == menuID && ScreenController.fadeIn && !hasFadedIn)
        {

            if (!(opacityCounter >= 1)) // Increase Opacity
            {
                // E.g. 2 seconds at 60 fps adds about 0.0083 per frame.
                opacityCounter += Time.deltaTime * (1f / fadeTimeSecs);
                triggerLimiter = false;

                // Objects are re-enabled on every fading frame, clearing objectsAreBeingHidden so
                // the alpha steps below run.
                foreach (Renderer hide in hideRenderers)
                {
                    hide.enabled = true;
                    objectsAreBeingHidden = false;
                }

                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    if (guiObject.theGuiTexture != (GUITexture)null)
                    {
                        guiObject.theGuiTexture.enabled = true;
                        objectsAreBeingHidden = false;

                        // GUITexture alpha is reset to 0 each frame here and raised again by the
                        // pass below.
                        int r5 = 0;
                        Color tempColor = guiObject.theGuiTexture.color;
						float r6;
                        tempColor.a = r6 = r5;
                        Color r7;
						guiObject.theGuiTexture.color = r7 = tempColor;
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
                // Clamps the counter to 1 and ends the fade in until the next visit.
                opacityCounter = 1;
                hasFadedIn = true;
                triggerLimiter = false;
            }


            // Alpha tracks the counter until it passes each object's own opacity, then holds at
            // that opacity, e.g. opacity 0.4 stops at 0.4.
            if (Extensions.get_length(theGuiObjects) > 0 && !objectsAreBeingHidden) 
            {
                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    // Objects flagged noFadeIn are forced back to alpha 0.
                    if (!guiObject.noFadeIn && !(opacityCounter > guiObject.opacity))
                    {
                        // Gui Object Opacity 
                        if (guiObject.theGuiTexture != (GUITexture)null) // Slight Opacity .. without completed .. pre-idle
                        {
                            float r8 = (float)opacityCounter;
                            Color tempColor = guiObject.theGuiTexture.color;
							float r9;
                            tempColor.a = r9 = r8;
                            Color ra;
							guiObject.theGuiTexture.color = ra = tempColor;
                        }

                    }
                    else if (guiObject.noFadeIn)
                    {

                        // Gui Object Opacity 
                        if (guiObject.theGuiTexture != (GUITexture)null)
                        {
                            int r10 = 0;
                            Color tempColor = guiObject.theGuiTexture.color;
							float ry;
                            tempColor.a = ry = r10;
                            Color rz;
							guiObject.theGuiTexture.color = rz = tempColor;
                        }
                    }
                    else
                    {
                        // Gui Object Opacity - Completion
                        if (guiObject.theGuiTexture != (GUITexture)null)
                        {
                            float r11 = (float)guiObject.opacity;
                            Color tempColor = guiObject.theGuiTexture.color;
							float rb;
                            tempColor.a = rb = r11;
                            Color rc;
							guiObject.theGuiTexture.color = rc = tempColor;
                        }
                    }
                }
            }


            if (Extensions.get_length(theMaterials) > 0 && !objectsAreBeingHidden)
            {
                foreach (GUIMaterialSetup guiMaterial in theMaterials)
                {

                    if (guiMaterial.theRenderer != (Renderer)null)
                    {
                        if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                        {
                            if (!guiMaterial.noFadeIn && !(opacityCounter > guiMaterial.opacity))
                            {
                                // Gui Object Opacity 
                                float rd = (float)opacityCounter;
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
								float re;
                                tempMat.a = re = rd;
                                Color rf;
								guiMaterial.theRenderer.sharedMaterial.color = rf = tempMat;

                            }
                            else if (guiMaterial.noFadeIn)
                            {

                                // Gui Object Opacity 
                                int rg = 0;
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
								float rh;
                                tempMat.a = rh = rg;
                                Color ri;
								guiMaterial.theRenderer.sharedMaterial.color = ri = tempMat;

                            }
                            else
                            {
                                // Gui Object Opacity - Completion
                                float rj = (float)guiMaterial.opacity;
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
								float rk;
                                tempMat.a = rk = rj;
                                Color rl;
								guiMaterial.theRenderer.sharedMaterial.color = rl = tempMat;
                            }
                        }
                    }
                }
            }

            if (Extensions.get_length(theGuiTexts) > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    if (!(opacityCounter > guiText.opacity))
                    {
                        // Gui Object Opacity 
                        float rm = (float)opacityCounter;
                        Color tempColor = guiText.theGuiText.material.color;
						float rn;
                        tempColor.a = rn = rm;
                        Color ro;
						guiText.theGuiText.material.color = ro = tempColor;
                    }
                    else
                    {
                        // Gui Object Opacity - Completion
                        float rp = (float)guiText.opacity;
                        Color tempColor = guiText.theGuiText.material.color;
						float rq;
                        tempColor.a = rq = rp;
                        Color rr;
						guiText.theGuiText.material.color = rr = tempColor;
                    }
                }
            }
        }


        // Fade Out
        if (ScreenController.currentScreen != menuID)
        {
            if (!(opacityCounter <= 0))
            {
                opacityCounter -= Time.deltaTime * (1f / fadeTimeSecs);
            }
            else
            {
                // On reaching 0 it fires once: allows the next screen to fade in and re-arms this
                // screen's fade in.
                if (!triggerLimiter) {
                    opacityCounter = 0;
                    ScreenController.fadeIn = true;
                    hasFadedIn = false;
                    triggerLimiter = true;
                }
            }



            // Nothing here runs once the hide step has disabled the objects.
            if (Extensions.get_length(theGuiObjects) > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextureSetup guiObject in theGuiObjects)
                {
                    // Gui Object Opacity 
                    if (guiObject.theGuiTexture != (GUITexture)null)
                        if (!(guiObject.theGuiTexture.color.a <= opacityCounter) && !(opacityCounter > guiObject.opacity))
                        {
                            float rs = (float)opacityCounter;
                            Color tempColor = guiObject.theGuiTexture.color;
							float rt;
                            tempColor.a = rt = rs;
                            Color ru;
							guiObject.theGuiTexture.color = ru = tempColor;
                        }
                }
            }


            if (Extensions.get_length(theMaterials) > 0 && !objectsAreBeingHidden)
            {
                foreach (GUIMaterialSetup guiMaterial in theMaterials)
                {

                    if (guiMaterial.theRenderer != (Renderer)null)
                    {
                        if (!RuntimeServices.EqualityOperator(guiMaterial.theRenderer.sharedMaterial.color.a, null))
                        {
                            if (!(guiMaterial.theRenderer.sharedMaterial.color.a <= opacityCounter) && !(opacityCounter > guiMaterial.opacity))
                            {
                                // Gui Object Opacity 
                                float rv = (float)opacityCounter;
                                Color tempMat = guiMaterial.theRenderer.sharedMaterial.color;
								float rw;
                                tempMat.a = rw = rv;
                                Color rx;
								guiMaterial.theRenderer.sharedMaterial.color = rx = tempMat;
                            }

                        }
                    }
                }
            }


            if (Extensions.get_length(theGuiTexts) > 0 && !objectsAreBeingHidden)
            {
                foreach (GUITextSetup guiText in theGuiTexts)
                {
                    if (!(opacityCounter > guiText.opacity))
                    {
                        // Gui Object Opacity 
                        float ry = (float)opacityCounter;
                        Color tempColor = guiText.theGuiText.material.color;
						float rz;
                        tempColor.a = rz = ry;
                        Color s0;
						guiText.theGuiText.material.color = s0 = tempColor;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Swaps materials for each fully configured entry; incomplete entries are skipped with a log
    /// line.
    /// </summary>
    public virtual void MaterialSwap(bool isActive)
    {
        if (Extensions.get_length(MaterialSwapping) > 0)
        {

            foreach (GUIMaterialSwapper swapper in MaterialSwapping)
            {
                if (swapper.theRenderer != (Renderer)null && swapper.activeMaterial != (Material)null && swapper.deactivatedMaterial != (Material)null)
                {
                    if (isActive)
                        swapper.theRenderer.material = swapper.activeMaterial;
                    else
                        swapper.theRenderer.material = swapper.deactivatedMaterial;
                }
                else
                {
                    print(RuntimeServices.op_Addition(gameObject.name, ": Screenfade.js - MaterialSwapping error - properties weren't setup properly .. This swap was skipped."));
                }
            }
        }
    }

}
