using UnityEngine;

public class VictimMover : MonoBehaviour 
{
	public Transform target;
	public float closenessToTarget = 2.0f;
	public float moveSpeed = 5.0f;
	public float viewLenght = 10.0f;
	public GameObject enemy;
	CharacterController controller;
	
	void Start()
	{
		enemy = GameObject.Find("/Killer");
		controller = GetComponent<CharacterController>();
	
	}
	
	void Update()
	{
		//figure out distance to target
		Vector2 targetPosition = new Vector2(target.position.x, target.position.z);
		Vector2 selfPosition = new Vector2(transform.position.x,transform.position.z);
		
		if(Vector2.Distance(targetPosition,selfPosition) > closenessToTarget){								
			//look at target
			transform.LookAt(new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z), Vector3.up);
				
			//Move at it	
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			// SimpleMove takes a speed in units per second and applies gravity itself, so no
			// deltaTime scaling is needed here.
			controller.SimpleMove(forward * moveSpeed);	
		}
	
		
		//Figure out if the enemy is nearby
		if(enemy != null)
		{
			//figure out if the enemy is in our view cone
			Vector3 enemyDirection = enemy.transform.position - this.transform.position;
			
			// Vector3.Angle is unsigned, so this is a 90 degree cone centred on the victim's
			// forward direction.
			float angle = Vector3.Angle(enemyDirection, transform.forward);
			if(angle < 45)
			{
				// Unlike the target check, this converts x and y to a Vector2, so the height axis
				// counts and the ground z axis is ignored.
				if(Vector2.Distance(enemy.transform.position, this.transform.position) < viewLenght)
				{
				}
			}
			
		}
	}
}
