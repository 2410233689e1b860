using UnityEngine;

public class MusicManager : MonoBehaviour {

	public static AudioSource music;

	// Use this for initialization
	void Start () {
		music = GetComponent<AudioSource>();
	}
}
