/*
 * Loops a given fire clip on the attached AudioSource until StopFireSound is called.
 */
using UnityEngine;

public class WeaponSoundManager : MonoBehaviour {
		
	public bool IsLooping() {
		// This reports any playback on the source, whether or not the clip loops.
		return GetComponent<AudioSource>().isPlaying;
	}

	public void LoopFireSound(AudioClip clip) {
		// Looping is set before Play, and each call restarts playback from the start of the clip.
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play ();
	}

	public void StopFireSound() {
		GetComponent<AudioSource>().Stop ();
	}
}
