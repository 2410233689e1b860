/*
 * Builds whole levels the way the example does, each with a temporary log path. The tests then
 * drive frames and hits, and assert on position, health, animation state, log lines, sounds and
 * the static clock and score fields. Those statics, and the scene list behind GameObject.Find,
 * outlive each test, so the assembly attribute runs the tests one at a time. Several tests seed
 * the fields they check before they build a level.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, then the rules they rest on; the level is built as the example builds it.
public class JobTests : IDisposable {
	/// <summary>
	/// GetTempFileName creates an empty file, so a test that later finds no file shows that the
	/// level removed it.
	/// </summary>
	readonly string log = Path.GetTempFileName();

	/// <summary>
	/// xUnit makes a fresh instance for each test, so each test gets and deletes its own log path.
	/// </summary>
	public void Dispose() { File.Delete(log); }

	string[] LogLines() { return File.ReadAllLines(log); }
	static string Shown(GameObject o) { return o.GetComponent<Text>().text; }

	[Fact]
	public void LevelStartFromMainMenuStartsFresh() {
		// Set beforehand, so the zero asserted below shows that a start from the main menu resets
		// the score.
		ScoreController.currentScore = 50;
		Level level = new Level("Main Menu", log);
		Assert.False(File.Exists(log));
		Assert.Equal(100, level.motor.currentHealth);
		Assert.Equal("(1.687, 2.68, 9.185)", level.npc.transform.position.ToString());
		Assert.Equal("(1.687, 2.68, 9.185)", Playermotor.checkVector.ToString());
		Assert.Equal(0, ScoreController.currentScore);
		Assert.Equal("0", Shown(level.timer));
		Assert.Equal("Idle", level.animator.state);
	}

	[Fact]
	public void LevelStartFromPauseMenuRestoresCheckpoint() {
		Playermotor.checkVector = new Vector3(5f, 1f, 9f);
		Playermotor.checkHealth = 40;
		Playermotor.checkScore = 30;
		TimeController.lastCheckpointClockTime = 45f;
		ScoreController.currentScore = 50;
		Level level = new Level("Pause Menu", log);
		Assert.Equal("(5, 1, 9)", level.npc.transform.position.ToString());
		Assert.Equal(40, level.motor.currentHealth);
		// The clock comes back two seconds short of the checkpoint time: 45 - 2 = 43.
		Assert.Equal(43f, TimeController.clock);
		Assert.Equal(30, ScoreController.currentScore);
		Assert.Equal("Idle", level.animator.state);
	}

	[Fact]
	public void RunningMovesRightAndFallsUntilGrounded() {
		Level level = new Level("Main Menu", log);
		// Sixty frames at 1/60 s each make one second: x grows by 0.01 to 1.697, and with no
		// ground the vertical velocity reaches -12.
		level.Frames(60);
		Vector3 p = level.npc.transform.position;
		Assert.Equal(1.697f, p.x, 3);
		Assert.Equal(-12f, level.motor.verticalVelocity, 3);
		Assert.True(p.y < 2.68f);
		Assert.Equal(p.ToString(), Playermotor.currentPos.ToString());
		// Grounding the controller zeroes the vertical velocity on the next frame.
		level.controller.isGrounded = true;
		level.Frames(1);
		Assert.Equal(0f, level.motor.verticalVelocity);
	}

	/// <summary>
	/// Rocks, Spikes and Cactus cost one health, Volcano costs two, and the other tiles cost none.
	/// Each hit writes exactly one log line, and the slider and timer text follow the new values.
	/// </summary>
	[Theory]
	[InlineData("Rocks", 99, "Run", "Hit Rock Tile99")]
	[InlineData("Spikes", 99, "Run", "Hit Spikes99")]
	[InlineData("Cactus", 99, "Run", "Hit Cactus99")]
	[InlineData("Volcano", 98, "Run", "Hit Volcano Tile98")]
	[InlineData("River", 100, "Slow", "Hit River Tile")]
	[InlineData("Quicksand", 100, "Slow", "Hit Quicksand Tile")]
	[InlineData("Trees", 100, "Slow", "Hit Tree Tile")]
	[InlineData("Snowman", 100, "Slow", "Hit Snowman Tile")]
	[InlineData("Pyramid", 100, "Slow", "Hit Pyramid Tile")]
	[InlineData("IcePond", 100, "Fast", "Hit Ice Pond Tile")]
	[InlineData("Crevice", 100, "Idle", "Hit Crevice")]
	[InlineData("Pitfall", 100, "Idle", "Hit Pitfall")]
	[InlineData("Grass", 100, "Run", "Hit Basic Tile")]
	public void EachTileKindHasItsEffect(string tag, int health, string animation, string line) {
		Level level = new Level("Main Menu", log);
		level.Frames(30);
		level.Hit(tag);
		Assert.Equal(health, level.motor.currentHealth);
		Assert.Equal(animation, level.animator.state);
		Assert.Equal(new[] { line }, LogLines());
		Assert.Equal(health, level.healthSlider.value);
		Assert.Equal(TimeController.clock.ToString(), Shown(level.timer));
	}

	[Fact]
	public void WaterRespawnsAtTheLastCheckpoint() {
		Level level = new Level("Main Menu", log);
		level.Frames(30);
		// The Start tile sets the clock to zero, so the checkpoint below is taken at 0.5 s.
		level.Hit("Start");
		Assert.Equal(0f, TimeController.clock);
		level.Frames(30);
		level.Hit("Rocks");
		level.Enter();
		level.Hit("Checkpoint");
		Vector3 checkpoint = level.npc.transform.position;
		level.Frames(60);
		level.Hit("Volcano");
		level.Enter();
		// These are read before the water hit: respawning adds the current success time to the
		// total fail time and zeroes both current times.
		float success = TimeController.currentSuccessTime, fail = TimeController.totalFailTime;
		level.Hit("Water");
		Assert.True(SoundManager.splashSound.isPlaying);
		Assert.Equal(checkpoint.ToString(), level.npc.transform.position.ToString());
		// Health comes back as it was at the checkpoint: 99 after the rock, not 99 - 2 = 97 after
		// the volcano. The score of 10 held there also returns.
		Assert.Equal(99, level.motor.currentHealth);
		Assert.Equal(10, ScoreController.currentScore);
		// The checkpoint was taken at 0.5 s, and the 2 s taken off on respawn gives -1.5.
		Assert.Equal(0.5f - 2f, TimeController.clock, 3);
		Assert.Equal(fail + success, TimeController.totalFailTime, 3);
		Assert.Equal(0f, TimeController.currentSuccessTime);
		Assert.Equal(0f, TimeController.currentFailTime);
		Assert.Equal("Idle", level.animator.state);
		Assert.Equal("Respawn at: " + checkpoint, LogLines()[^1]);
	}

	[Fact]
	public void NoHealthLeftEndsTheLevelAsDied() {
		Level level = new Level("Main Menu", log);
		// With one health left, a single rock hit brings it to zero.
		level.motor.currentHealth = 1;
		level.Hit("Rocks");
		Assert.True(SoundManager.deathSound.isPlaying);
		Assert.Equal("Final Health: 0", LogLines()[^1]);
		Assert.Equal("Game_Over", Application.loadedLevelName);
		Assert.Equal("Game Over: NPC Died", Level.GameOverText());
	}

	[Fact]
	public void EndTileCompletesTheLevel() {
		Level level = new Level("Main Menu", log);
		level.Hit("End");
		Assert.True(SoundManager.deathSound.isPlaying);
		// The last two log lines are the final health and then the end tile.
		Assert.Equal(new[] { "Final Health: 100", "Hit End Tile" }, LogLines()[^2..]);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Game_Over", Application.loadedLevelName);
		Assert.Equal("Game Over: Level Complete", Level.GameOverText());
	}

	[Fact]
	public void TutorialOverGoesToMainMenuAndDeletesTheLog() {
		Level level = new Level("Main Menu", log);
		// The rock hit writes the log first, so its removal on TutorialOver can be seen.
		level.Hit("Rocks");
		level.Hit("TutorialOver");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.False(File.Exists(log));
	}

	[Fact]
	public void ScoreCountsTriggersOnlyAfterAPenaltyTile() {
		Level level = new Level("Main Menu", log);
		level.Hit("River");
		level.Enter();
		level.Hit("Checkpoint");
		level.Enter();
		level.Frames(1);
		Assert.Equal("10", Shown(level.score));
		level.score.GetComponent<ScoreController>().score(level.score.AddComponent<BoxCollider>());
		Assert.Equal("0", Shown(level.score));
	}

	[Fact]
	public void TimerCountsTheClockOrThePause() {
		// Built without Level, so only TimeController answers the messages. The clock is preset to
		// 9, and the 0.5 read after one half-second update shows that Start reset it.
		GameObject timer = new GameObject("Timer");
		timer.AddComponent<Text>();
		timer.AddComponent<TimeController>();
		TimeController.levelName = Level.SceneName;
		TimeController.clock = 9f;
		timer.SendMessage("Start");
		Assert.Equal("0:00", Shown(timer));
		Time.deltaTime = 0.5f;
		timer.SendMessage("Update");
		Assert.Equal(0.5f, TimeController.currentSuccessTime);
		Assert.Equal(0.5f, TimeController.currentFailTime);
		Assert.Equal("0.5", Shown(timer));
		// Under the pause menu name, an update adds to pausedTime and leaves the clock at 0.5.
		TimeController.levelName = TimeController.PAUSE_MENU_NAME;
		timer.SendMessage("Update");
		Assert.Equal(0.5f, TimeController.clock);
		Assert.Equal(0.5f, TimeController.pausedTime);
	}

	[Fact]
	public void SoundsAreTheFirstTwoSourcesAndShareTheVolume() {
		Level level = new Level("Main Menu", log);
		// Order matters here: the first AudioSource becomes the splash sound and the second
		// becomes the death sound.
		AudioSource[] sources = level.sounds.GetComponents<AudioSource>();
		Assert.Same(sources[0], SoundManager.splashSound);
		Assert.Same(sources[1], SoundManager.deathSound);
		SoundManager.updateAudioSourceVolumes(0.25f);
		Assert.All(sources, s => Assert.Equal(0.25f, s.volume));
	}

	[Fact]
	public void MusicToggleStartsAndStopsTheMusic() {
		Level level = new Level("Main Menu", log);
		Toggle toggle = level.musicToggle.GetComponent<Toggle>();
		AudioSource music = level.music.GetComponent<AudioSource>();
		// Each change of isOn calls the listener; setting the same value again would not.
		toggle.isOn = true;
		Assert.True(music.isPlaying);
		toggle.isOn = false;
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void SetSpeedChangesTheAnimationSpeed() {
		Level level = new Level("Main Menu", log);
		Playermotor.setSpeed(2f);
		Assert.Equal(2f, level.animator.speed);
	}

	[Fact]
	public void HandRowsReactToHandsOnly() {
		Level level = new Level("Main Menu", log);
		// Only hand tags count: Foot leaves both actions off, HandLeft turns both on, and leaving
		// turns enable off while disable stays on.
		level.Hand("Foot");
		Assert.False(level.rowMove.enable.enabled || level.rowMove.disable.enabled);
		level.Hand("HandLeft");
		Assert.True(level.rowMove.enable.enabled && level.rowMove.disable.enabled);
		level.Leave();
		Assert.False(level.rowMove.enable.enabled);
		Assert.True(level.rowMove.disable.enabled);
	}

	[Fact]
	public void SceneForwardersLoadTheirScenes() {
		// Each forwarder loads its own scene as soon as Start runs.
		Level.Run<setMain>();
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Level.Run<setPause>();
		Assert.Equal("Pause_Menu", Application.loadedLevelName);
		Level.Run<setTutorial>();
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}
}
