using UnityEngine;

public class GunScript : MonoBehaviour 
{
	public GameObject bullet;
	
	void Update()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			// just in front of the killer, clear of its collider
			Instantiate(bullet, transform.position + transform.forward * 1.5f, transform.rotation);
		}
	}
}
