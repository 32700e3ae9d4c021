// The host program, the engine's and the viewer's part: it builds in code just the objects that the
// scripts look up or are handed (in place of the engine's scenes), stands in for the gaze pointer's
// event triggers, and runs frames on the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program {

	const float frameLength = 0.05f;

	static readonly List<GameObject> built = new List<GameObject> ();
	static readonly Dictionary<Text, string> shown = new Dictionary<Text, string> ();
	static string looked;

	static void Main (string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// In place of the menu scene: the viewer, with the choice of VR or tap mode.
		GameObject viewer = new GameObject ("GvrViewer");
		GvrViewer device = viewer.AddComponent<GvrViewer> ();
		viewer.AddComponent<MenuSelection> ().vrMode = Array.IndexOf (args, "vr") >= 0;
		UnityEngine.Object.DontDestroyOnLoad (viewer);
		Engine.scenes = new Action[] { null, bedroom, level1, level2 };
		SceneManager.LoadScene (1);

		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string argument = words.Length > 1 ? words [1].Trim () : null;
			switch (words.Length > 0 ? words [0] : string.Empty) {
			case "wait":
				for (int i = (int) Math.Round (float.Parse (argument) / frameLength); i > 0; i--)
					step ();
				break;
			case "look":
				gaze (1);
				looked = argument;
				gaze (0);
				break;
			case "trigger":
				device.Triggered = Engine.mouseButtonDown = true;
				gaze (2);
				step ();
				device.Triggered = Engine.mouseButtonDown = false;
				break;
			case "back":
				device.BackButtonPressed = true;
				step ();
				device.BackButtonPressed = false;
				break;
			case "show":
				GameObject o = GameObject.Find (argument) ?? built.Find (b => b.name == argument);
				Console.WriteLine (o == null ? argument + ": not found" : $"{argument}: active {o.activeInHierarchy}, position {format (o.transform.position)}, angles {format (o.transform.localEulerAngles)}");
				break;
			}
			printTexts ();
		}
	}

	static void step () {
		Engine.Step (frameLength);
		printTexts ();
	}

	// One line for each new text on screen: the game time, the text object's path and the text.
	static void printTexts () {
		foreach (GameObject o in built) {
			Text text = o.GetComponent<Text> ();
			if (text != null && text.enabled && o.activeInHierarchy && text.text != (shown.TryGetValue (text, out string last) ? last : string.Empty)) {
				shown [text] = text.text;
				Console.WriteLine ($"{Time.time:0.00} {path (o.transform)}: {text.text.Replace ("\n", "\\n")}");
			}
		}
	}

	static string path (Transform t) => t.parent == null ? t.gameObject.name : path (t.parent) + "/" + t.gameObject.name;

	static string format (Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

	// In place of the scenes' event triggers: the object looked at takes its enter (0), exit (1) and
	// click (2) events while it is active and, where it has a collider, enabled.
	static void gaze (int kind) {
		GameObject target = looked == null ? null : GameObject.Find (looked);
		if (target == null || target.GetComponent<Collider> () is Collider collider && !collider.enabled)
			return;
		string name = target.name;
		int i = name [name.Length - 1] - '0';
		GameManager game = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		GunManager gun = target.GetComponent<GunManager> ();
		if (name == "Phone")
			new Action[] { game.onMouseEnter, game.onMouseLeave, game.OnPhoneClick } [kind] ();
		else if (name.StartsWith ("Pickup"))
			new Action[] { gun.onMouseEnter, gun.onMouseExit, gun.onSelect } [kind] ();
		else if (name.StartsWith ("Selector") && kind == 2)
			gun.onChangeWeapon (i);
		else if (name.StartsWith ("Enemy") && kind == 2)
			GameObject.Find ("PlayerController").GetComponent<EnemyManager> ().onEnemyShot (i);
	}

	// Scene 1: the bedroom intro with its cutscene views, the helicopter of the ending and level 3.
	static void bedroom () {
		built.Clear ();
		GameObject manager = make ("GameManager", null);
		GameManager game = manager.AddComponent<GameManager> ();
		game.narrationAudio = manager.AddComponent<AudioSource> ();
		game.narrationList = manager.AddComponent<NarrationList> ();
		game.narrationList.voices = new AudioClip[15];
		for (int i = 0; i < 15; i++)
			game.narrationList.voices [i] = AudioClip.Create ("Voice" + i, 44100, 1, 44100, false);
		game.callingPhoneMaterial = new Material ();

		GameObject intro = make ("Intro", null);
		GameObject bedroom = view ("BedroomView", intro, 0f);
		game.fade = bedroom.GetComponent<UIFader> ();
		make ("Main Camera", bedroom.transform.Find ("Head").gameObject).AddComponent<Camera> ();
		game.smartPhone = make ("Phone", bedroom);
		game.smartPhone.AddComponent<AudioSource> ();
		game.smartPhone.AddComponent<Renderer> ();
		game.smartPhone.AddComponent<Collider> ();
		view ("LabInsideView", intro, 1f);
		game.rollUpDoor = make ("RollUpDoor", view ("LabOutsideView", intro, 1f));
		game.EvansLabView = view ("EvansLabView", intro, 1f);
		view ("GeneralView", intro, 1f);

		game.helicopterView = helicopter ();
		game.controlPanel = game.helicopterView.transform.Find ("ControlPanel").GetComponent<ControlPanel> ();
		spawn ("Level3SpawnLocation", 0f);
	}

	// Scene 2: level 1, the helicopter ride, the tent with the weapons to collect, the spawn.
	static void level1 () {
		built.Clear ();
		helicopter ();
		GameObject pickups = make ("Pickups", view ("TentView", null, 1f));
		for (int i = 0; i < 3; i++)
			make ("Pickup" + i, pickups).AddComponent<GunManager> ();
		spawn ("Level1SpawnLocation", 1f);
	}

	// Scene 3: level 2.
	static void level2 () {
		built.Clear ();
		spawn ("Level2SpawnLocation", 0f);
	}

	static GameObject make (string name, GameObject parent) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		built.Add (o);
		return o;
	}

	// NarrationUI with the narration text and the instructions, their backgrounds hidden.
	static void ui (GameObject parent) {
		GameObject ui = make ("NarrationUI", parent);
		GameObject narration = make ("NarrationText", ui);
		narration.AddComponent<Text> ();
		make ("NarrationTextBackground", narration).SetActive (false);
		GameObject instructions = make ("LoadingInstructions", ui);
		instructions.AddComponent<Text> ();
		instructions.AddComponent<CanvasGroup> ();
		make ("InstructionsTextBackground", instructions).SetActive (false);
	}

	// A fader of the group, dark (alpha 1) or clear (0) at the start.
	static UIFader fader (GameObject on, CanvasGroup group, float alpha) {
		UIFader fader = on.AddComponent<UIFader> ();
		fader.fadeGroup = group;
		fader.fadeSpeed = 2f;
		group.alpha = alpha;
		return fader;
	}

	// A view: its Head with the texts, and a fader on the view.
	static GameObject view (string name, GameObject parent, float alpha) {
		GameObject view = make (name, parent);
		ui (make ("Head", view));
		fader (view, view.AddComponent<CanvasGroup> (), alpha);
		return view;
	}

	static GameObject helicopter () {
		GameObject helicopter = make ("HelicopterView", null);
		ui (helicopter);
		fader (helicopter, helicopter.AddComponent<CanvasGroup> (), 0f);
		ControlPanel panel = make ("ControlPanel", helicopter).AddComponent<ControlPanel> ();
		panel.rotor = make ("Rotor", helicopter).transform;
		panel.rotorSpeed = 360f;
		return helicopter;
	}

	// A spawn location with the player rig, and the PlayerController with its enemies 10 m off.
	static void spawn (string name, float alpha) {
		GameObject location = make (name, null);
		GameObject player = make ("Player", location);
		GameObject head = make ("Head", player);
		head.AddComponent<Recoiling> ();
		GameObject camera = make ("Main Camera", head);
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		GameObject hand = make ("Hand", head);
		ui (head);
		GameObject fade = make ("Fade", make ("Canvas", head));
		CanvasGroup group = fade.AddComponent<CanvasGroup> ();
		fader (location, group, alpha);

		GameObject controller = make ("PlayerController", null);
		PlayerController playerController = controller.AddComponent<PlayerController> ();
		EnemyManager enemyManager = playerController.enemyManager = controller.AddComponent<EnemyManager> ();
		enemyManager.player = player.transform;
		enemyManager.fade = fader (fade, group, alpha);
		enemyManager.speed = 1f;
		playerController.weapons = new GameObject[3];
		enemyManager.enemies = new GameObject[2];
		for (int i = 0; i < 3; i++) {
			playerController.weapons [i] = make ("Weapon" + i, hand);
			playerController.weapons [i].AddComponent<GunController> ();
			playerController.weapons [i].SetActive (i == 0);
			make ("Selector" + i, head).AddComponent<GunManager> ();
		}
		for (int i = 0; i < 2; i++) {
			enemyManager.enemies [i] = make ("Enemy" + i, controller);
			enemyManager.enemies [i].transform.position = new Vector3 (4f * i - 2f, 0f, 10f);
			enemyManager.enemies [i].SetActive (false);
		}
	}
}
