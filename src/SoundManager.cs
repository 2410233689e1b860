/*
 * Keeps this GameObject's audio sources in static fields, so other scripts can play the splash and
 * death sounds or set one volume for all of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	public static AudioSource splashSound;
	public static AudioSource deathSound;

	private static AudioSource[] audioSources;
	private static float currVolume;
	private static bool playSounds;

	// Use this for initialization
	void Start () {
		currVolume = 1f;
		
		
		//Build array of available Audio Source objects
		audioSources = GetComponents<AudioSource>();
		// Component order sets the roles: the first AudioSource is the splash and the second is
		// the death sound, so at least two are needed.
		splashSound = audioSources[0];
		deathSound = audioSources[1];
	}
	
	public static void updateAudioSourceVolumes(float v){
		currVolume = v;
		for (int i = 0; i != audioSources.Length; i++) {
			audioSources [i].volume = v;
		}
	}

	public static void playDeathSound()
	{
		deathSound.Play();
	}

	public static void playSplashSound()
	{
		splashSound.Play();
	}
}
