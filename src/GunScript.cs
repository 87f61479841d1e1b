using UnityEngine;

public class GunScript : MonoBehaviour 
{
	public GameObject bullet;
	
	void Update()
	{
		// The bullet starts just in front of the killer, clear of its collider, facing the same way.
		if(Input.GetButtonDown("Fire1"))
		{
			Instantiate(bullet, transform.position + transform.forward * 1.5f, transform.rotation);
		}
	}
}
