/*
 * Shows the selected level's place in its episode on this GUIText while screen 2 is current.
 */
using System;
using UnityEngine;


[System.Serializable]
[RequireComponent(typeof(GUIText))]
public class LevelTextInfo : MonoBehaviour
{
    GUIText theText;
    Levels theLevels;
    public bool isShadow;

    public virtual void Start()
    {
        // The level count comes from the object named "Levels".
        theLevels = (Levels)GameObject.Find("Levels").GetComponent(typeof(Levels));
        theText = (GUIText)GetComponent(typeof(GUIText));

        if (isShadow)
            theText.material.color = Color.black;
    }

    public virtual void Update()
    {
        if (ScreenController.currentScreen == 2)
        {
            int numberLevels = theLevels.episodes[ScreenController.selectedEpisode].levels.Length;
			// selectedLevel is zero-based, so index 0 of 5 levels shows "1 / 5".
			theText.text = (ScreenController.selectedLevel + 1) + " / " + numberLevels;
        }
    }

}
