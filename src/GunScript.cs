using UnityEngine;

public class GunScript : MonoBehaviour 
{
	public GameObject bullet;
	
	void Update()
	{
		// Just in front of the killer, clear of its collider
		if(Input.GetButtonDown("Fire1"))
		{
			Instantiate(bullet, transform.position + transform.forward * 1.5f, transform.rotation);
		}
	}
}
