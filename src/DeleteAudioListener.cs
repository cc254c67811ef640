/*
 * Declares an empty component with no fields or behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class DeleteAudioListener : MonoBehaviour {
}
