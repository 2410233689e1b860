/*
 * Appends a game-over reason to its Text, using static values that Playermotor sets before the
 * scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChange : MonoBehaviour {

	public Text gameOverMessage;
	public static int npcHealth;
	public static string tile;

	void Start(){
		gameOverMessage = GetComponent<Text> ();
		// Health at or below zero wins over the End tile.
		if (npcHealth <= 0) {
			gameOverMessage.text += "Game Over: NPC Died";
		} else if(tile == "End") {
			gameOverMessage.text += "Game Over: Level Complete";
		}
	}
}
