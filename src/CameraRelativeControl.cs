using UnityEngine;

/// <summary>
/// Moves the player's CharacterController in the joystick's direction relative to the camera, at
/// speed, turning the player to face where it goes, with gravity; Jump, asked by the HUD, lifts it
/// off the ground at jumpSpeed.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class CameraRelativeControl : MonoBehaviour
{
	public Controls moveJoystick;
	public Transform cameraTransform;
	public float speed = 5f;
	public float jumpSpeed = 8f;
	private CharacterController character;
	private float verticalSpeed;
	private bool jumpAsked;

	public virtual void Start()
	{
		character = (CharacterController)GetComponent(typeof(CharacterController));
		if (moveJoystick == null)
			moveJoystick = (Controls)GameObject.Find("Controls").GetComponent(typeof(Controls));
		if (cameraTransform == null)
			cameraTransform = GameObject.Find("Camera").transform;
	}

	public virtual void Jump()
	{
		jumpAsked = true;
	}

	public virtual void Update()
	{
		if (ImmunityEngine.pauseGame)
			return;
		Vector3 forward = cameraTransform.forward;
		forward.y = 0;
		forward = forward.normalized;
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		Vector3 move = (right * moveJoystick.direction.x + forward * moveJoystick.direction.y) * speed;
		if (move.sqrMagnitude > 0.01f)
			transform.rotation = Quaternion.LookRotation(move);
		if (character.isGrounded)
		{
			verticalSpeed = 0;
			if (jumpAsked)
				verticalSpeed = jumpSpeed;
		}
		jumpAsked = false;
		verticalSpeed += Physics.gravity.y * Time.deltaTime;
		move.y = verticalSpeed;
		character.Move(move * Time.deltaTime);
	}
}
