/*
 * One entry of GameStatusUI's destroy list; DestroyObjects checks its name, reference and tag
 * fields separately.
 */
using System;

[System.Serializable]
public class destroyTheseObjects
{
    public string objectNameToFind = null;
    public UnityEngine.GameObject objectToDelete = null;
    public string DestroyObjectsByTag = null;
}
