/*
 * Holds ten public string fields that a scene can fill in. The class has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Notes : MonoBehaviour
{
	public string a;

	public string b;

	public string c;

	public string d;

	public string e;

	public string f;

	public string g;

	public string h;

	public string i;

	public string j;

	public Notes()
	{
	}
}
