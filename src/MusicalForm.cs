/*
 * Intro must run as a coroutine. It plays the intro clip, waits that clip's length, then loops the
 * loop clip. Outro turns looping off so the outro clip plays once on the same AudioSource.
 */
using UnityEngine;
using System.Collections;

public class MusicalForm : MonoBehaviour 
{
	public AudioClip intro;
	public AudioClip loop;
	public AudioClip outro;
	
	public IEnumerator Intro()
	{
		audio.clip = intro;
		audio.Play();
		yield return new WaitForSeconds(intro.length);
		audio.clip = loop;
		audio.loop = true;
		audio.Play();
	}
	
	public void Outro()
	{
		audio.loop = false;
		audio.clip = outro;
		audio.Play();
	}
}
