// The host's part: builds the scene, then plays it from typed commands, one a line, and prints
// one line of state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Usage = "usage: wait SECONDS | press|hold|release Space|B|P|X|Z | click play|pause|resume|end|sound|graphics|reload | touch feather|saw|thorns";
	/// <summary>
	/// Indexed by Globals.gameState in State(), so the order has to follow the game's state
	/// numbers.
	/// </summary>
	static readonly string[] states = { "menu", "game", "paused", "gameOver", "startAnim" };

	// Each button, where it sits in the scene, and what a click on it does.
	static readonly Dictionary<string, (string path, Action click)> buttons = new Dictionary<string, (string, Action)>
	{
		["play"] = ("Canvas/MainScreen/PlayButton", () => { Globals.menuScreen.SetActive(false); Globals.controller.StartGameUI(); }),
		["pause"] = ("Canvas/Distance/PauseButton", () => { Globals.controller.PauseGame(true); Globals.gameMenuScreen.SetActive(true); }),
		["resume"] = ("Canvas/InGameScreen/ResumeButton", () => { Globals.controller.PauseGame(false); Globals.gameMenuScreen.SetActive(false); }),
		["end"] = ("Canvas/InGameScreen/EndButton", () => { Globals.gameMenuScreen.SetActive(false); Globals.controller.EndGameUI(); }),
		["sound"] = ("Canvas/MainScreen/SoundButton", () => { Sys.SetSettingSound(!Sys.IntToBool(Globals.sound)); Globals.menu.ChangeSettingButtonsState(); }),
		["graphics"] = ("Canvas/MainScreen/GraphicsButton", () => { Sys.SetSettingGfx(!Sys.IntToBool(Globals.graphics)); Globals.menu.ChangeSettingButtonsState(); }),
		["reload"] = ("Canvas/MainScreen/ReloadButton", () => GameObject.Find("Canvas/MainScreen/ReloadButton").GetComponent<ReloadLevel>().Reload()),
	};

	// What the player can touch, as the engine's physics would report the contact.
	static readonly Dictionary<string, Func<IEnumerable<Component>>> touchable = new Dictionary<string, Func<IEnumerable<Component>>>
	{
		["feather"] = () => UnityEngine.Object.FindObjectsOfType<Feather>(),
		["saw"] = () => UnityEngine.Object.FindObjectsOfType<Saw>(),
		["thorns"] = () => UnityEngine.Object.FindObjectsOfType<Thorns>(),
	};

	public static void Main()
	{
		// Builds level 0 and runs its first frame, so the first state line already shows what the
		// scripts' Start set.
		Start();
		Console.WriteLine(State());
		string line;
		// Runs until input ends; every line, valid or not, answers with exactly one output line.
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Execute(line));
	}

	public static void Start()
	{
		Engine.RegisterLevel(0, Scene.Build);
		Engine.Start();
		Engine.Frame();
	}

	public static string Execute(string line)
	{
		// The appended empty word keeps words[0] valid for a blank line and lets words.Length > 2
		// mean an argument was typed: "wait 2" gives three words and arg "2", while "wait" gives
		// two words and arg "". Words after the second are ignored.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
		var (command, arg) = (words[0], words.Length > 2 ? words[1] : "");
		// Negative, missing or unparsable seconds fall through to the usage line; Run rounds to
		// whole frames, so 0.5 s at 1/60 is 30 frames.
		if (command == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0)
			Engine.Run(seconds);
		else if (command is "press" or "hold" or "release" && Enum.TryParse<KeyCode>(arg, true, out var key) && Enum.IsDefined(key))
		{
			(command == "press" ? Engine.Press : command == "hold" ? Engine.Hold : (Action<KeyCode>)Engine.Release)(key);
			// The frame lets scripts see the key; after a press it is also released when this
			// frame ends, while a hold stays down until release.
			Engine.Frame();
		}
		else if (command == "click" && buttons.TryGetValue(arg, out var button))
		{
			// Refused when the EventSystem object is inactive or the path finds nothing; no frame
			// runs then.
			if (!Globals.eventSys.activeSelf || !GameObject.Find(button.path))
				return $"{arg} is not on screen | {State()}";
			// The click runs as the frame's events, after Start and before Update.
			Engine.Frame(button.click);
		}
		else if (command == "touch" && touchable.TryGetValue(arg, out var find))
		{
			var player = Globals.player.transform.position;
			// Nearest by Manhattan distance: with the player at (0, 0), one at (2, 1) scores 3 and
			// beats one at (1, 3), which scores 4.
			var nearest = find().OrderBy(c => Math.Abs(c.transform.position.x - player.x) + Math.Abs(c.transform.position.y - player.y)).FirstOrDefault();
			if (nearest == null)
				return $"no {arg} to touch | {State()}";
			// Delivered the way the physics would be, as the trigger message with the player's
			// collider.
			Engine.Frame(() => nearest.gameObject.SendMessage("OnTriggerEnter2D", Globals.player.collider2D));
		}
		else
			return Usage;
		return State();
	}

	/// <summary>
	/// Obstacles are counted by their clone names, so only copies made by Instantiate count.
	/// </summary>
	public static string State() => string.Format(CultureInfo.InvariantCulture,
		"time {0:F2} | {1} | distance {2} | best {3} | wings {4:F2} | platforms {5} | feathers {6} | bats {7} | obstacles {8}",
		Time.time, states[Globals.gameState], Globals.distText.text, Globals.bestScore, Globals.wingsBar.fill,
		UnityEngine.Object.FindObjectsOfType<Platform>().Length, UnityEngine.Object.FindObjectsOfType<Feather>().Length, UnityEngine.Object.FindObjectsOfType<Bat>().Length,
		UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name is "Saw(Clone)" or "Thorns(Clone)" or "Stone(Clone)"));
}
