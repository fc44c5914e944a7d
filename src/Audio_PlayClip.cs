/*
 * Starts playback of the AudioSource on this GameObject when PlayAudioClip is called.
 */
using UnityEngine;

public class Audio_PlayClip : MonoBehaviour {
	
	public void PlayAudioClip()
	{
		GetComponent<AudioSource>().Play();
	}
}
