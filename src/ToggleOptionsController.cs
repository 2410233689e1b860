using UnityEngine;
using UnityEngine.UI;

public class ToggleOptionsController : MonoBehaviour {

	public static Toggle musicToggle;
	
	// Use this for initialization
	void Start () {
		musicToggle = GetComponent<Toggle>();
		musicToggle.onValueChanged.AddListener((play) =>
		{    //If toggle on or off
			if(play){
				MusicManager.music.Play();
			}else{
				MusicManager.music.Stop();
			}
		}
		);
	}
}
