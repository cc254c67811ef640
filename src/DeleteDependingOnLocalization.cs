/*
 * Removes its GameObject when the current language is not one the object is flagged for, and
 * otherwise removes only itself. The language check happens only through a call to SetupUnicode,
 * and Update removes the component on its first frame whether or not that check ran.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteDependingOnLocalization : MonoBehaviour
{
	public bool destroyIfNotEnglish;
	public bool destroyIfNotChinese;
	public bool destroyIfNotKorean;
	public bool destroyIfNotJapanese;
	public bool destroyIfNotSpanish;
	public bool destroyIfNotGerman;
	public bool destroyIfNotFrench;

	/// <summary>
	/// Flags are tested in order and the first set flag whose language differs destroys the object
	/// at once. With both destroyIfNotEnglish and destroyIfNotChinese set, one of them always
	/// differs, so the object is destroyed for every language.
	/// </summary>
	public virtual void SetupUnicode()
	{
		if (ImmunityEngine.language.ToLower() != "english" && destroyIfNotEnglish)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "chinese" && destroyIfNotChinese)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "korean" && destroyIfNotKorean)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "japanese" && destroyIfNotJapanese)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "spanish" && destroyIfNotSpanish)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "german" && destroyIfNotGerman)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else if (ImmunityEngine.language.ToLower() != "french" && destroyIfNotFrench)
			UnityEngine.Object.DestroyImmediate(gameObject);
		else
			UnityEngine.Object.Destroy(this);
	}

	/// <summary>
	/// Removes the component on the first frame it updates.
	/// </summary>
	public virtual void Update()
	{
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Main()
	{
	}
}
