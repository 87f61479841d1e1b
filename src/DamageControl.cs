/*
 * Subtracts each hit from health. At zero or below, it passes its points to the
 * GameController-tagged scene control's AddScore, calls ReportDeath there and destroys its own
 * object.
 */
using UnityEngine;

public class DamageControl : MonoBehaviour 
{
	public int health = 100;
	public int points = 10;
	
	public void GiveDamage(int damage)
	{
		health -= damage;
		
		if(health <= 0)
		{
			SceneControlScript sceneControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<SceneControlScript>();
			sceneControl.AddScore(points);
			sceneControl.ReportDeath();
			Destroy(gameObject);
		}
	}
}
