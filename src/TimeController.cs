using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour{

    public static float clock; //elapsed level time
	public static float lastCheckpointClockTime;
	public static float totalFailTime, totalSuccessTime; //"Whole Level" time values
	public static float currentFailTime, currentSuccessTime; //Current Success or Fail streak
	public static float pausedTime; //How much time was spent paused
	public static UnityEngine.UI.Text[] allTextUIComponents;
	public static UnityEngine.UI.Text timerText;

	public static string levelName;
	public static string PAUSE_MENU_NAME = "Pause Menu";

	// Use this for initialization
	void Start () {
		clock = 0f;
		totalFailTime = 0f;
		currentFailTime = 0f;
		totalSuccessTime = 0f;
		currentSuccessTime = 0f;
		pausedTime = 0f;

		allTextUIComponents = GetComponents<UnityEngine.UI.Text>();
		timerText = GetComponent<UnityEngine.UI.Text>();
		timerText.text = "0:00";
	}

	// Update is called once per frame
	void Update () {
		// Clock and streaks advance only outside the pause menu; time in the pause menu is counted
		// separately.
		if(levelName != PAUSE_MENU_NAME){
			clock += Time.deltaTime;
			currentSuccessTime += Time.deltaTime;
			currentFailTime += Time.deltaTime;
		}else{
			pausedTime += Time.deltaTime;
		}
		// Shows raw seconds as a float, which replaces the "0:00" format set in Start.
		timerText.text = clock.ToString ();
	}

	//Scans all text UI components to find the timerText since it may not be active, and cannot use .FindWithTag
	private static void assignTimerText(){
		foreach(Text t in allTextUIComponents){
			if(t.tag == "Timer_text") timerText = t;
		}
	}
}
