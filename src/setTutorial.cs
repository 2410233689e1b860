using UnityEngine;

public class setTutorial : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		Application.LoadLevel("Tutorial");
	}
}
