/*
 * Slides this object horizontally depending on the menu screen. On screen 0 it moves toward
 * closeValue with its two renderers shown. On any other screen it moves toward awayValue, and the
 * renderers are hidden once it arrives there.
 */
using System;
using UnityEngine;


[System.Serializable]
public class MoveNinjaGuy : MonoBehaviour
{
    public float awayValue;
    public float closeValue;
    public float speed; 
    Transform ninjaGuy;
    public Renderer ninjaGuyRenderer;
    public Renderer ninjaGuyShadowRenderer;

    public MoveNinjaGuy()
    {
        this.speed = 2f;
    }

    public virtual void Start()
    {
        this.ninjaGuy = (Transform)GetComponent(typeof(Transform));
    }

    public virtual void Update()
    {
        if (ScreenController.currentScreen == 0)
        {
            // Only x below closeValue moves, and any x at or above it snaps straight to
            // closeValue. Each step is speed times deltaTime, for example 2 × 0.016 = 0.032 units
            // per frame.
            if (ninjaGuy.position.x < closeValue)
            {
                Vector3 theNewPosition = ninjaGuy.position;
                theNewPosition.x = Mathf.MoveTowards(ninjaGuy.position.x, closeValue, Time.deltaTime * speed);
                ninjaGuy.position = theNewPosition;
                ninjaGuyRenderer.enabled = true;
                ninjaGuyShadowRenderer.enabled = true;
            }
            else
            {
                Vector3 theNewPosition = ninjaGuy.position;
                theNewPosition.x = closeValue;
                ninjaGuy.position = theNewPosition;
            }
        }
        if (ScreenController.currentScreen != 0)
        {
            // Only x above awayValue slides. Anything at or below it snaps to awayValue.
            if (ninjaGuy.position.x > awayValue)
            {
                Vector3 theNewPosition = ninjaGuy.position;
                theNewPosition.x = Mathf.MoveTowards(ninjaGuy.position.x, awayValue, Time.deltaTime * speed);
                ninjaGuy.position = theNewPosition;
            }
            else
            {
                Vector3 theNewPosition = ninjaGuy.position;
                theNewPosition.x = awayValue;
                ninjaGuy.position = theNewPosition;
                // The renderers turn off only on arrival, so the slide out stays visible.
                ninjaGuyRenderer.enabled = false;
                ninjaGuyShadowRenderer.enabled = false;
            }
        }
    }

}
