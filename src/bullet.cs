/*
 * Moves a projectile forward along its own facing every frame and destroys it after bulletLiveTime
 * seconds. On a collision it deals bulletDamage to any DamageControl on the hit transform, then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class bullet : MonoBehaviour 
{
	
	public float bulletSpeed = 5.0f;
	public float bulletLiveTime = 1.0f;
	public int bulletDamage = 25;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(KillBullet());
	}
	
	// Update is called once per frame
	void Update () 
	{		
		transform.Translate(Vector3.forward * Time.deltaTime * bulletSpeed);
	}
	
	IEnumerator KillBullet()
	{
		yield return new WaitForSeconds(bulletLiveTime);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{	
		DamageControl damageControl = collision.transform.GetComponent<DamageControl>();
		
		if(damageControl){
				damageControl.GiveDamage(bulletDamage);
		}
		
		Destroy(gameObject);
	}
	
}
