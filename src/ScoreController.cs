/*
 * Shows the shared static score in the Text on its own GameObject, rewriting it every frame from
 * currentScore, which other scripts change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

	public static int currentScore;
	private int pointsPerFrame = 2;
	public static Text scoreText = null;

	public void score (BoxCollider col) {
		scoreText = GetComponent <Text> ();
		scoreText.text = "0";
		print ("score change");
	    if (col.gameObject.tag == "pond_row") {
		}
	}
	public void updateHealth(int newHealth){
	}
	public void updateLevel(int newLevel){
	}
	// Update is called once per frame
	void Update () {
		// Fetched every frame, so the Text must stay on this GameObject.
		scoreText = GetComponent <Text> ();
		scoreText.text = currentScore.ToString();
	}
}
