/*
 * Drives a CharacterController from the input axes relative to the object's facing, with gravity
 * added each frame.
 */
using UnityEngine;

public class character : MonoBehaviour {

	
	private float speed = 6.0f;
	public float speedStep = 6.0f;
	public float gravity = 5.0f;
	private Vector3 moveDirection = Vector3.zero;
	public bool jumpAllow = true;
	public GameObject player;
	public CharacterController uCharControler;
	void Update() {
		// Input is read only when grounded, so in the air the horizontal velocity is kept and only
		// y keeps falling.
		if (uCharControler.isGrounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
		}
		moveDirection.y -= gravity * Time.deltaTime;
		uCharControler.Move(moveDirection * Time.deltaTime);
	}
}
