/*
 * Each frame turns the killer by the horizontal axis at turnSpeed degrees a second, so full right
 * for 0.5 s is 90°, and walks it along its facing by the vertical axis at moveSpeed.
 */
using UnityEngine;

public class KillerControl : MonoBehaviour 
{
	public float turnSpeed = 180.0f;
	public float moveSpeed = 5.0f;
	
	void Update()
	{
		transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
		GetComponent<CharacterController>().SimpleMove(transform.forward * Input.GetAxis("Vertical") * moveSpeed);
	}
}
