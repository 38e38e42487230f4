/*
 * Each method plays one of four assigned clips on the attached AudioSource; PlayOneShot lets
 * overlapping events sound together instead of cutting each other off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioClip crashCriminal;
	public AudioClip fencehit;
	public AudioClip skidTire;
	public AudioClip crash;
	
	public void CrashCriminal()
	{
		GetComponent<AudioSource>().PlayOneShot (crashCriminal);
	}
	
	public void HitFence()
	{
		GetComponent<AudioSource>().PlayOneShot (fencehit);
	}
	
	public void TireSkid()
	{
		GetComponent<AudioSource>().PlayOneShot (skidTire);
	}
	
	public void Crash()
	{
		GetComponent<AudioSource>().PlayOneShot (crash);
	}
}
