using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the level scene: builds the objects the scene would hold, starts
/// them, runs frames and hands over the collisions.
/// </summary>
public class Level {
	public const string SceneName = "Level";

	public GameObject npc, timer, score, sounds, music, musicToggle, row;
	public Playermotor motor;
	public Animator animator;
	public CharacterController controller;
	public Slider healthSlider;
	public rowMove rowMove;
	private readonly GameObject[] objects;

	/// <summary>
	/// Loads the level scene from the given origin (Playermotor.levelName), builds its objects and
	/// calls Start on each, TimeController before Playermotor.
	/// </summary>
	public Level(string from, string logfilepath = null) {
		Application.LoadLevel(SceneName);
		Playermotor.levelName = from;
		TimeController.levelName = SceneName;

		timer = new GameObject("Timer");
		timer.AddComponent<Text>();
		timer.AddComponent<TimeController>();

		npc = new GameObject("NPC");
		animator = npc.AddComponent<Animator>();
		controller = npc.AddComponent<CharacterController>();
		motor = npc.AddComponent<Playermotor>();
		healthSlider = new GameObject("Health").AddComponent<Slider>();
		motor.HealthSlider = healthSlider;
		if (logfilepath != null) motor.logfilepath = logfilepath;

		score = new GameObject("Score");
		score.AddComponent<Text>();
		score.AddComponent<ScoreController>();

		sounds = new GameObject("Sounds");
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundManager>();

		music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();

		musicToggle = new GameObject("MusicToggle");
		musicToggle.AddComponent<Toggle>();
		musicToggle.AddComponent<ToggleOptionsController>();

		row = new GameObject("Row");
		rowMove = row.AddComponent<rowMove>();
		rowMove.enable = row.AddComponent<EnableBehaviorAction>();
		rowMove.disable = row.AddComponent<DisableBehaviorAction>();
		rowMove.enable.enabled = false;
		rowMove.disable.enabled = false;

		objects = new[] { timer, npc, score, sounds, music, musicToggle, row };
		Send("Start");
	}

	public void Send(string message) {
		foreach (GameObject o in objects) o.SendMessage(message);
	}

	public void Frames(int count) {
		Time.deltaTime = 1f / 60f;
		for (int i = 0; i < count; i++) Send("Update");
	}

	/// <summary>The NPC's controller touches an object with this tag, and stands on ground from then on.</summary>
	public void Hit(string tag) {
		controller.isGrounded = true;
		npc.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = Tagged(tag) });
	}

	public void Enter() {
		npc.SendMessage("OnTriggerEnter", Tagged("Untagged").AddComponent<BoxCollider>());
	}

	public void Hand(string tag) {
		row.SendMessage("OnTriggerStay", Tagged(tag).AddComponent<BoxCollider>());
	}

	public void Leave() {
		row.SendMessage("OnTriggerExit", Tagged("Untagged").AddComponent<BoxCollider>());
	}

	private static GameObject Tagged(string tag) {
		GameObject o = new GameObject(tag);
		o.tag = tag;
		return o;
	}

	/// <summary>Builds and starts a scene that holds a single script, such as a scene forwarder.</summary>
	public static void Run<T>() where T : MonoBehaviour, new() {
		GameObject o = new GameObject(typeof(T).Name);
		o.AddComponent<T>();
		o.SendMessage("Start");
	}

	/// <summary>The Game_Over scene's message: a Text with TextChange, started.</summary>
	public static string GameOverText() {
		GameObject o = new GameObject("GameOverMessage");
		Text text = o.AddComponent<Text>();
		o.AddComponent<TextChange>();
		o.SendMessage("Start");
		return text.text;
	}
}
