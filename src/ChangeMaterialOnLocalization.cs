/*
 * Replaces the main texture of theMaterial with a Resources texture chosen by
 * ImmunityEngine.language when the component starts. Because the Material object itself is
 * changed, every renderer sharing it shows the new texture.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeMaterialOnLocalization : MonoBehaviour
{
	public Material theMaterial;
	public string loadEnglish;
	public string loadChinese;
	public string loadKorean;
	public string loadJapanese;

	public virtual void Start()
	{
		if (theMaterial != null)
		{
			// The language is lowercased so that "Chinese" and "CHINESE" both match, and a
			// language only wins when its path is filled in.
			if (ImmunityEngine.language.ToLower() == "chinese" && loadChinese != string.Empty)
			{
				print(gameObject.name + ": (ChangeMaterialOnLocalization) - replacing with Chinese Texture");
				theMaterial.mainTexture = (Texture)Resources.Load(loadChinese);
			}
			else if (ImmunityEngine.language.ToLower() == "korean" && loadKorean != string.Empty)
			{
				print(gameObject.name + ": (ChangeMaterialOnLocalization) - replacing with Korean Texture");
				theMaterial.mainTexture = (Texture)Resources.Load(loadKorean);
			}
			else if (ImmunityEngine.language.ToLower() == "japanese" && loadJapanese != string.Empty)
			{
				print(gameObject.name + ": (ChangeMaterialOnLocalization) - replacing with Japanese Texture");
				theMaterial.mainTexture = (Texture)Resources.Load(loadJapanese);
			}
			else if (loadEnglish != string.Empty)
			{
				print(gameObject.name + ": (ChangeMaterialOnLocalization) - replacing with English Texture");
				theMaterial.mainTexture = (Texture)Resources.Load(loadEnglish);
			}
		}
		else
			print(gameObject.name + ": (ChangeMaterialOnLocalization) - Error, Can't find material!");
	}

	public virtual void Main()
	{
	}
}
