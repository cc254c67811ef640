/*
 * Groups one SocialTexts entry for each of seven languages, set up in the inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SocialLocalizations
{
    public SocialTexts english;
    public SocialTexts chinese;
    public SocialTexts korean;
    public SocialTexts japanese;
    public SocialTexts spanish;
    public SocialTexts french;
    public SocialTexts german;
}
