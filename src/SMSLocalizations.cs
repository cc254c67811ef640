/*
 * Holds one language's entries for a menu: a flag that allows the language, low- and
 * high-resolution GUI skins, and one string per label.
 */
using UnityEngine;
using System;

[Serializable]
public class SMSLocalizations
{
	public bool allowThisLanguage;

	public GUISkin guiLowRes;

	public GUISkin guiHiRes;

	public string _;

	public string social;

	public string website;

	public string resume;

	public string facebook;

	public string facebookActive;

	public string twitter;

	public string twitterActive;

	public string back;

	public string tapToConnect;

	public string login;

	public string logout;
}
