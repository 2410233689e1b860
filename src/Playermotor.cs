/*
 * Drives a character forward with a CharacterController, applies gravity, and reacts to each
 * collider it touches according to the collider's tag. Depending on the tag, it loses health,
 * switches animation, saves a checkpoint, respawns or ends the run. Static fields hold a
 * checkpoint snapshot of position, health and score, so Start can restore it when levelName is
 * "Pause Menu". Events are appended as lines to a text log, and that log is deleted when a fresh
 * run starts. Health, score and clock are shared with ScoreController, TimeController and
 * TextChange through their static fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class Playermotor : MonoBehaviour {
	/// <summary>
	/// Static so the static setSpeed can reach the Animator without an instance; it is assigned in
	/// Start.
	/// </summary>
	public static Animator runSpeed; //animation to make player move
	/// <summary>
	/// Units per second along +x, so at 0.01 the player advances 0.6 units per minute of play.
	/// </summary>
	public static float speed = 0.01f;

	//movement variables
	public CharacterController controller;
	public float verticalVelocity;
	public float gravity = 12.0f;
	public Vector3 moveVector;

	//health variables
    public int currentHealth;
    public int startingHealth = 100;
    public Slider HealthSlider;

	//npc stuff
	public GameObject NPC;
	/// <summary>
	/// Left false after a hit on a basic, damaging or slowing tile and true after the special
	/// tiles; OnTriggerEnter only adds score while it is false.
	/// </summary>
	public static bool checkCol = true;
	/// <summary>
	/// Checkpoint snapshot taken from the NPC object's position, health and score; Respawn and the
	/// Pause Menu branch of Start read it back.
	/// </summary>
	public static Vector3 checkVector;
	public static int checkHealth, checkScore;
	public static float checkTimeDiff;
	public static float checkNewTime, checkTime;
	/// <summary>
	/// Refreshed from the NPC object every Update so Death can log where the run ended.
	/// </summary>
	public static Vector3 currentPos;

	// The log goes on this user's desktop, or into the working folder where there is none.
	public string logfilepath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), "data.text");

	/// <summary>
	/// Set outside this class; Start compares it against "Main Menu" and "Pause Menu".
	/// </summary>
	public static string levelName;

	void Start () {

		Debug.Log("Load Game From: " + levelName);

		if(levelName == "Main Menu")
		{
			File.Delete(logfilepath);

			runSpeed = GetComponent<Animator>();
			controller = GetComponent<CharacterController>();

			//set health values
			currentHealth = startingHealth;

			//set starting location
			transform.position = new Vector3(1.687f, 2.68f, 9.185f);
			NPC = GameObject.Find ("NPC");
			checkVector = NPC.transform.position;
			checkHealth = currentHealth;
			ScoreController.currentScore = 0;

			runSpeed.Play("Idle");
		}

		// Resuming from the pause menu restores the last checkpoint snapshot instead of resetting,
		// and sets the clock to 2 seconds before the saved checkpoint time.
		if(levelName == "Pause Menu")
		{
			runSpeed = GetComponent<Animator>();
			controller = GetComponent<CharacterController>();

			NPC = GameObject.Find ("NPC");
			transform.position = checkVector;
			currentHealth = checkHealth;
			TimeController.clock = TimeController.lastCheckpointClockTime - 2f;
			ScoreController.currentScore = checkScore;


			runSpeed.Play("Idle");
		}

		else
		{
			// Any level name other than "Pause Menu" gets a fresh run: the log is deleted, health
			// is full, score is zero, the player goes to the fixed start position and the first
			// checkpoint is the NPC's position.
			File.Delete(logfilepath);

			runSpeed = GetComponent<Animator>();
			controller = GetComponent<CharacterController>();

			//set health values
			currentHealth = startingHealth;

			TimeController.timerText.text = TimeController.clock.ToString();
			ScoreController.currentScore = 0;

			//set starting location
			transform.position = new Vector3(1.687f, 2.68f, 9.185f);
			NPC = GameObject.Find ("NPC");
			checkVector = NPC.transform.position;
			checkHealth = currentHealth;
			runSpeed.Play("Idle");
		}
	}

	/// <summary>
	/// Forward motion and gravity are applied as two separate Move calls each frame; moveVector
	/// only ever carries the vertical part.
	/// </summary>
	void Update () 
	{
		//Move left and right
		moveVector = Vector3.zero;

		//set movement speed
		controller.Move (Vector3.right * speed * Time.deltaTime);

		//check for gravity
		if (controller.isGrounded)
		{
			// Zeroing on ground contact keeps fall speed from building up while standing.
			verticalVelocity = 0f;
		}
		else
		{
			// Fall speed grows by 12 units per second for each second airborne, so after 0.5 s in
			// the air verticalVelocity is -6.
			verticalVelocity -= gravity * Time.deltaTime;
		}
		
			moveVector.y = verticalVelocity;
			controller.Move (moveVector*Time.deltaTime);

		//get current NPC position
		currentPos = NPC.transform.position;
	}

	/// <summary>
	/// Changes only the animation playback speed; the movement rate in Update comes from speed.
	/// </summary>
	public static void setSpeed (float s)
	{
		runSpeed.speed = s; 
	}

	/// <summary>
	/// Each trigger entered adds 10 points, but only while the last controller hit left checkCol
	/// false.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		if(!checkCol){
			ScoreController.currentScore += 10;
		}
	}

	//collision detection with any object with a collider
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Default before the tag checks; every branch below then sets its own value.
		checkCol = true;

		//check type of collison
		if(hit.gameObject.tag == "Rocks")
		 {
			//lose health for basic obstacle
			checkCol = false;
			runSpeed.Play("Run");
			currentHealth -= 1;
			// File.AppendText creates the log if it is missing, and the using block closes it
			// again, so each event opens the file anew.
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Rock Tile" + currentHealth);
			}
		}
		else if(hit.gameObject.tag == "Spikes")
		{
			//lose health for basic obstacle
			checkCol = false;
			runSpeed.Play("Run");
			currentHealth -= 1;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Spikes" + currentHealth);
			}
		}
		else if(hit.gameObject.tag == "Cactus")
		{
			//lose health for basic obstacle
			checkCol = false;
			runSpeed.Play("Run");
			currentHealth -= 1;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Cactus" + currentHealth);
			}
		}
		else if(hit.gameObject.tag == "Volcano")
		{
			//lose more health for volcano
			checkCol = false;
			runSpeed.Play("Run");
			// A volcano costs 2 health, against 1 for rocks, spikes and cactus.
			currentHealth -= 2;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Volcano Tile" + currentHealth);
			}
		}
		else if(hit.gameObject.tag == "River")
		{
			//slow down
			checkCol = false;
			runSpeed.Play ("Slow");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit River Tile");
			}
		}
		else if(hit.gameObject.tag == "IcePond")
		{
			//make him slip
			checkCol = false;
			runSpeed.Play ("Fast");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Ice Pond Tile");
			}
		}
		else if(hit.gameObject.tag == "Quicksand")
		{
			//slow down player
			checkCol = false;
			runSpeed.Play("Slow");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Quicksand Tile");
			}
		}
		else if(hit.gameObject.tag == "Trees")
		{
			//slow player down
			checkCol = false;
			runSpeed.Play ("Slow");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Tree Tile");
			}
		}
		else if(hit.gameObject.tag == "Snowman")
		{
			//slow player down
			checkCol = false;
			runSpeed.Play ("Slow");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Snowman Tile");
			}
		}
		else if(hit.gameObject.tag == "Pyramid")
		{
			//slow player
			checkCol = false;
			runSpeed.Play ("Slow");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Pyramid Tile");
			}
		}
		else if(hit.gameObject.tag == "Crevice")
		{
			//don't move
			checkCol = true;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Crevice");
			}
		}
		else if(hit.gameObject.tag == "Pitfall")
		{
			//don't move
			checkCol = true;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Pitfall");
			}
		}
		else if(hit.gameObject.tag == "Checkpoint")
		{
			//don't move
			checkCol = true;
			// Saves the NPC position, health, score and clock as the point that Respawn and the
			// pause-menu resume return to.
			if(checkCol){
				checkVector = NPC.transform.position;
				checkHealth = currentHealth;
				checkScore = ScoreController.currentScore;
				TimeController.lastCheckpointClockTime = TimeController.clock;
			}
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Checkpoint: " + checkVector);
			}
		}
		else if(hit.gameObject.tag == "Water")
		{
			//don't move
			//play a splash sound
			SoundManager.playSplashSound();
			checkCol = true;
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Water, Respawning");
			}
			// Called after the log write, so the water line comes before the respawn line in the
			// log.
			Respawn();
		}
		else if(hit.gameObject.tag == "Start")
		{
			//don't move
			checkCol = true;
			if(checkCol)
			{
				TimeController.clock = 0;
			}
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Start");
			}
		}
		else if(hit.gameObject.tag == "End")
		{
			//change scenes
			//don't move
			checkCol = true;
			// Death sets timeScale back to 1 before it loads Game_Over.
			Time.timeScale = 0;
			// TextChange reads this to show the level-complete message.
			TextChange.tile = hit.gameObject.tag;

			Death();
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit End Tile");
			}
		}
		else if(hit.gameObject.tag == "TutorialOver")
		{
			//change scenes
			//don't move
			checkCol = true;
			TextChange.tile = hit.gameObject.tag;
			// LoadLevel does not end this method, so the log is still deleted and the slider and
			// timer updates below still run.
			Application.LoadLevel ("Main_Menu");
			File.Delete(logfilepath);
		}
		else
		{
			//no penalties during normal movement
			checkCol = false;
			runSpeed.Play ("Run");
			using(StreamWriter sw = File.AppendText(logfilepath))
			{
				sw.WriteLine("Hit Basic Tile");
			}
		}

		// Runs after every branch, so the shown health and timer refresh on each hit.
		HealthSlider.value = currentHealth;
		TimeController.timerText.text = TimeController.clock.ToString();

		// Zero or below ends the run; from 100 health that takes 100 rock hits or 50 volcano hits.
		if(currentHealth <= 0)
		{
			//death
			Death();
		}
	}

	/// <summary>
	/// Restores the checkpoint snapshot and moves the current streak time from the success total to
	/// the fail total; with a checkpoint saved at clock 30, the clock becomes 28.
	/// </summary>
	private void Respawn()
	{
		currentHealth = checkHealth;
		ScoreController.currentScore = checkScore;
		TimeController.totalSuccessTime -= TimeController.currentSuccessTime;
		TimeController.totalFailTime += TimeController.currentSuccessTime;
		TimeController.currentSuccessTime = 0;
		TimeController.currentFailTime = 0;
		TimeController.clock = TimeController.lastCheckpointClockTime - 2f;
		transform.position = checkVector;
		runSpeed.Play("Idle");
		using(StreamWriter sw = File.AppendText(logfilepath))
		{
			sw.WriteLine("Respawn at: " + checkVector);
		}
	}

	private IEnumerator PlayDeathSound()
	{
		SoundManager.playDeathSound();
		yield return new WaitForSeconds(3f);
	}


	private void Death()
	{
		// StartCoroutine returns at the first yield, so Death goes on as soon as the sound starts.
		StartCoroutine(PlayDeathSound());
		using(StreamWriter sw = File.AppendText(logfilepath))
		{
			sw.WriteLine("Final Score: " + ScoreController.currentScore);
			sw.WriteLine("Final Time: " + TimeController.clock);
			sw.WriteLine("Final Position: " + currentPos);
			sw.WriteLine("Final Health: " + currentHealth);
		}
		Time.timeScale = 1;
		// The game-over screen's TextChange picks its message from this value.
		TextChange.npcHealth = currentHealth;
		ScoreController.currentScore = 0;
		TimeController.timerText.text = TimeController.clock.ToString();
		Application.LoadLevel ("Game_Over");
	}
}
