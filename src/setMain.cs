using UnityEngine;
using UnityEngine.UI;

public class setMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Application.LoadLevel("Main_Menu");
	}
}
