/*
 * Loads the Pause_Menu scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class setPause : MonoBehaviour {

	void Start () {
	
		Application.LoadLevel("Pause_Menu");
	}
}
