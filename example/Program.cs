/*
 * Drives a level from standard input: each line is a command word and an optional argument, which
 * is mapped onto a call on Level or onto a static member of a scene script. Every command that
 * runs is followed by one status line read from the objects Level holds. All commands share one
 * Level, and only resume replaces it. At end of input the motor's log file is printed.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: reads one command a line, plays it on the level as the engine would, and prints a
/// status line after each.
/// </summary>
public static class Program {
	const string Help = "commands: frames N, hit TAG, enter, pause, resume, main, tutorial, music on|off, volume V, speed S, hand TAG, leave";

	public static void Main() {
		Level level = new Level("Main Menu");
		Status(level);

		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splitting into at most two parts keeps an argument that has spaces in one piece; a
			// blank line gives no words and is skipped.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			// The scene before the command is kept so that the Game_Over message prints only on
			// the step that enters that scene.
			string scene = Application.loadedLevelName;
			try {
				switch (words[0]) {
				case "frames": level.Frames(int.Parse(arg)); break;
				case "hit": level.Hit(arg); break;
				case "enter": level.Enter(); break;
				case "pause":
					Level.Run<setPause>();
					// With the timer's level name set to the pause menu, later frames add to
					// paused time and not to the clock.
					TimeController.levelName = TimeController.PAUSE_MENU_NAME;
					break;
				case "resume": level = new Level("Pause Menu"); break;
				case "main": Level.Run<setMain>(); break;
				case "tutorial": Level.Run<setTutorial>(); break;
				// Any argument other than on turns the music off.
				case "music": level.musicToggle.GetComponent<Toggle>().isOn = arg == "on"; break;
				// Invariant culture makes an argument such as 0.5 parse the same on every machine.
				case "volume": SoundManager.updateAudioSourceVolumes(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "speed": Playermotor.setSpeed(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "hand": level.Hand(arg); break;
				case "leave": level.Leave(); break;
				default: Console.WriteLine(Help); continue;
				}
			} catch (FormatException) {
				// A bad or missing number lands here, because parsing an empty string also fails;
				// like an unknown word, it prints the help and skips the status line.
				Console.WriteLine(Help);
				continue;
			}
			if (Application.loadedLevelName == "Game_Over" && scene != "Game_Over")
				Console.WriteLine("Game_Over scene: " + Level.GameOverText());
			Status(level);
		}

		string log = level.motor.logfilepath;
		Console.WriteLine(File.Exists(log) ? "log file " + log + ":\n" + File.ReadAllText(log).TrimEnd() : "no log file");
	}

	static void Status(Level level) {
		Console.WriteLine("scene=" + Application.loadedLevelName
			+ " npc=" + level.npc.transform.position
			+ " health=" + level.healthSlider.value
			+ " score=" + level.score.GetComponent<Text>().text
			+ " timer=" + level.timer.GetComponent<Text>().text
			+ " anim=" + level.animator.state
			+ " splash=" + OnOff(SoundManager.splashSound.isPlaying)
			+ " death=" + OnOff(SoundManager.deathSound.isPlaying)
			+ " music=" + OnOff(MusicManager.music.isPlaying)
			+ " row enable=" + OnOff(level.rowMove.enable.enabled)
			+ " disable=" + OnOff(level.rowMove.disable.enabled));
	}

	static string OnOff(bool on) { return on ? "on" : "off"; }
}
