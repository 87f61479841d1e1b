/*
 * Removes the object it is attached to five seconds after it starts.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour 
{
	void Start () 
	{
		Destroy(this.gameObject, 5.0f);
	}
}
