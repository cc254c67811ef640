/*
 * Declares an empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class AI_Controller : MonoBehaviour {
}
