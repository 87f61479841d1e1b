/*
 * A coroutine sends a name, score and kill count to addScoreURL as a query, waits for the reply
 * and prints the error if the request failed.
 */
using UnityEngine;
using System.Collections;

public class HSController : MonoBehaviour 
{
	public string addScoreURL;
	
	public IEnumerator PostScores(string name, int score, int kills)
	{
		// Only the name is escaped. For Ann, 10 and 1 the request ends in
		// ?name=Ann&score=10&kills=1.
		WWW post = new WWW(addScoreURL + "?name=" + WWW.EscapeURL(name) + "&score=" + score + "&kills=" + kills);
		yield return post;
		
		if(post.error != null)
		{
			print("There was an error posting the high score: " + post.error);
		}
	}
}
