/*
 * Drives a VR story and its level flow, and keeps one static instance alive across scene loads.
 * Start rings a phone. The external phone click starts a chain of narrated cutscene coroutines,
 * which ends by setting sceneLoading. Update then waits for the trigger and runs LoadNewScene.
 * After each load, OnLevelWasLoaded looks up the new scene's views, prompt text and player
 * controller, and sets `scene` to the next build index. All the coroutines share loadingText and
 * fade, and each view switch retargets them, so the call order decides which view's text and fader
 * are used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject cardboardButton;
	/// <summary>
	/// Holds the instance kept across scene loads; Awake compares against it to tell a first start
	/// from a reload.
	/// </summary>
	static GameManager gameManager;

	/// <summary>
	/// Set once a load is requested, so Update starts at most one LoadNewScene and pulses the text
	/// only while a load is pending. Each OnLevelWasLoaded branch clears it.
	/// </summary>
	bool loadScene;
	/// <summary>
	/// loadLevel3 is false only on a first run. Start sets it after the phone call begins, and
	/// Awake copies it into a replacing instance. That is why build index 1 sets up level 3
	/// gameplay on a later load instead of the menu flow.
	/// </summary>
	public bool sceneLoading, loadLevel3;
	/// <summary>
	/// The current view's fader. Each view coroutine reassigns it before fading, so a later fade
	/// acts on whichever view was shown last.
	/// </summary>
	public UIFader fade;
	/// <summary>
	/// The prompt text of the current view; it is retargeted on each view switch, and GunManager
	/// also writes to it.
	/// </summary>
	[SerializeField] public Text loadingText;
	public GameObject BedroomView, LabInsideView, LabOutsideView, EvansLabView, GeneralView,
					Level3SpawnLocation, TentView, helicopterView, Level1SpawnLocation, Level2SpawnLocation;
	public GameObject mainCamera, smartPhone;
	public Material callingPhoneMaterial;
	public GameObject rollUpDoor;

	/// <summary>
	/// The door slides from startPosition to endPosition, which Awake sets 3 units lower.
	/// </summary>
	Vector3 startPosition, endPosition;
	/// <summary>
	/// True only while scenario 2 of showOutsideLab is playing; while it is true, Update moves the
	/// door.
	/// </summary>
	bool closeDoor = false;

	public AudioSource narrationAudio;
	public NarrationList narrationList;

	public ControlPanel controlPanel;
	public PlayerController playerController;
	public EnemyManager enemyManager;
	public GunManager gunManager;

	public AudioSource backgroundAudio;

	/// <summary>
	/// Index of the next clip in narrationList.voices. Each narration line post-increments it, and
	/// the cutscene order consumes 3+1+3+1+1+1+1+4 = 15 clips (indices 0–14), so voices needs at
	/// least 15 entries.
	/// </summary>
	int index = 0;
	AudioClip currentClip;

	/// <summary>
	/// Set by OnPhoneClick; onMouseLeave uses it to choose between restoring the search prompt and
	/// hiding the text.
	/// </summary>
	bool pickedUpPhone;

	/// <summary>
	/// Build index passed to LoadSceneAsync. OnLevelWasLoaded sets it per level: 2 after the menu,
	/// 3 after level 1, 1 after level 2, and 4 for level 3. loadNextLevel treats 4 as the final
	/// level.
	/// </summary>
	[SerializeField] int scene = 2; // scene number of next level

	void Awake () {
		// VR mode is read first because every prompt below picks its wording from VRModeEnabled.
		GvrViewer.Instance.VRModeEnabled = GameObject.Find("GvrViewer").GetComponent<MenuSelection>().vrMode;
		// First instance becomes the static copy. A later instance copies loadLevel3 from the
		// object named "GameManager", destroys that object and becomes the static copy in its
		// place, so the flag survives scene reloads.
		if (gameManager == null) {
			gameManager = this;
		} else {
			loadLevel3 = GameObject.Find ("GameManager").GetComponent<GameManager> ().loadLevel3;
			DestroyImmediate (GameObject.Find ("GameManager"));
			gameManager = this;
		}

		// The view references found here belong to the first scene; OnLevelWasLoaded replaces them
		// with the next scene's objects.
		DontDestroyOnLoad (this); // don't destroy in scene changes
		mainCamera = Camera.main.gameObject;
		startPosition = rollUpDoor.transform.position;
		// Example: a door at y=2 ends at y=-1. At 2 units per second in Update, the drop takes 1.5
		// s.
		endPosition = startPosition + new Vector3 (0f, -3f, 0f);

		// GameObject.Find only returns active objects, so these lookups must run before the
		// SetActive(false) calls below. After that, these fields are the only handle on the views.
		Level3SpawnLocation = GameObject.Find ("Level3SpawnLocation");

		BedroomView = GameObject.Find ("BedroomView");
		LabInsideView = GameObject.Find ("LabInsideView");
		LabOutsideView = GameObject.Find ("LabOutsideView");
		GeneralView = GameObject.Find ("GeneralView");

		// Turn off gameobjects unless needed
		GeneralView.SetActive (false);
		LabInsideView.SetActive (false);
		LabOutsideView.SetActive (false);
		// EvansLabView and helicopterView are not looked up here, so they must already be assigned
		// in the Inspector.
		EvansLabView.SetActive (false);
		helicopterView.SetActive (false);
		Level3SpawnLocation.SetActive (false);
		BedroomView.SetActive (true);

		// The phone can't be selected until makePhoneCall re-enables the collider after 2 seconds
		// of ringing.
		smartPhone.GetComponent<Collider> ().enabled = false;
	}

	void Start() {
		// On a first run the phone call plays; an instance that inherits the flag as true skips
		// the opening.
		if (!loadLevel3) {
			StartCoroutine (makePhoneCall ());
			loadLevel3 = true;
		}
	}

	/// <summary>
	/// Coroutine to signal the call
	/// </summary>
	/// <returns>void</returns>
	IEnumerator makePhoneCall() {
		smartPhone.GetComponent<AudioSource> ().Play ();
		// The bedroom prompt text becomes loadingText, which OnPhoneClick and the hover handlers
		// then write to.
		loadingText = BedroomView.transform.Find ("Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();
		yield return new WaitForSeconds (2f);

		loadingText.transform.FindChild("InstructionsTextBackground").gameObject.SetActive(true);
		loadingText.enabled = true;
		loadingText.text = "Look around to find the phone";
		// The calling material and the enabled collider together make the phone visibly ringing
		// and selectable.
		smartPhone.GetComponent<Renderer> ().sharedMaterial = callingPhoneMaterial;
		smartPhone.GetComponent<Collider> ().enabled = true;
	}

	/// <summary>
	/// Unity calls this after each scene load with the build index. Each branch re-finds that
	/// scene's objects, resets loadScene so a later trigger can start a load, and sets `scene` to
	/// the following index.
	/// </summary>
	void OnLevelWasLoaded(int level) {

		GvrViewer.Instance.Recenter ();

		// Resets the next load to build index 2; the branch below overwrites it with 4 when
		// loadLevel3 is set.
		if (level == 1) { // main menu
			scene = 2;
		}

		if (level == 1 && loadLevel3) { // level 3 gameplay

			// Removes the parent of the bedroom view before the level 3 spawn location is enabled.
			DestroyImmediate (BedroomView.transform.parent.gameObject);

			playerController = GameObject.Find ("PlayerController").GetComponent<PlayerController>();
			Level3SpawnLocation.SetActive (true);
			loadingText = Level3SpawnLocation.transform.Find ("Player/Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();

			fade = Level3SpawnLocation.transform.Find ("Player/Head/Canvas/Fade").GetComponent<UIFader> ();

			playerController.OnLevelLoad (1);
			StartCoroutine (displayLevelStartMessage ());

			loadScene = false;
			// A value of 4 makes loadNextLevel play the helicopter ending instead of prompting for
			// another load.
			scene = 4; // load main menu
		}

		// Level 1 opens on the helicopter view. showTent switches to the tent after 5 s, and
		// collecting every weapon in GunManager then starts loadLevel1.
		if (level == 2) { // level 1

			playerController = GameObject.Find ("PlayerController").GetComponent<PlayerController>();

			TentView = GameObject.Find ("TentView");
			helicopterView = GameObject.Find ("HelicopterView");

			controlPanel = GameObject.Find("ControlPanel").GetComponent<ControlPanel>();
			Level1SpawnLocation = GameObject.Find ("Level1SpawnLocation");

			// These are found while still active and then hidden until showTent and loadLevel1
			// enable them.
			Level1SpawnLocation.SetActive (false);
			TentView.SetActive (false);

			controlPanel.StartHelicopter = true;
			helicopterView.SetActive (true);
			StartCoroutine (showTent ());

			loadScene = false;
			scene = 3; // load level 2 view
		}
		// Level 2 goes straight to the start message and enemy wave. `scene` becomes 1, so the
		// next load returns to build index 1, which with loadLevel3 set becomes level 3.
		if (level == 3) {

			playerController = GameObject.Find ("PlayerController").GetComponent<PlayerController>();
			playerController.OnLevelLoad (2);

			Level2SpawnLocation = GameObject.Find ("Level2SpawnLocation");
			loadingText = Level2SpawnLocation.transform.Find ("Player/Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();

			StartCoroutine (displayLevelStartMessage ());

			loadScene = false;
			scene = 1; // load main menu
		}
	}

	/// <summary>
	/// Displays the level start message.
	/// </summary>
	IEnumerator displayLevelStartMessage() {
		// Levels 2 and 3 use this: a 2-second message, then the wave starts through the player's
		// enemyManager.
		loadingText.text = "Get started, solider!";
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);

		loadingText.text = string.Empty;
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(false);

		playerController.enemyManager.startWave();
	}

	void Update() {
		// Back button pressed
		if (GvrViewer.Instance.BackButtonPressed) {
			Debug.Log ("Back button pressed");
			Application.Quit ();
		}

		// Close the door of laboratory
		if(closeDoor) {
			// MoveTowards never passes endPosition. If closeDoor is cleared before the door
			// arrives, the door stays where it stopped.
			rollUpDoor.transform.position = Vector3.MoveTowards (rollUpDoor.transform.position, endPosition, 2f * Time.deltaTime);
		}

		// Waiting for player input to load scene
		if (sceneLoading) {
			// Without the loadScene guard, a new LoadNewScene would start on every trigger press
			// while the first load is waiting.
			if (GvrViewer.Instance.Triggered && !loadScene) {
				loadScene = true;
				loadingText.text = "Loading...";
				StartCoroutine(LoadNewScene());
			}
			if (loadScene) {
				// PingPong(Time.time, 1) swings alpha 0→1→0 every 2 seconds, which makes the
				// pending text pulse.
				loadingText.color = new Color (loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong (Time.time, 1));

			}
		}

	}

	/// <summary>
	/// Coroutine to load next scene based on input
	/// </summary>
	/// <returns>void</returns>
	IEnumerator LoadNewScene() {
		
		// The 5-second pause runs before the asynchronous load even starts.
		yield return new WaitForSeconds (5f);
		AsyncOperation async = SceneManager.LoadSceneAsync(scene);
		// With activation held back, Unity stops progress at 0.9 and isDone stays false until the
		// player confirms below.
		async.allowSceneActivation = false;

		while (!async.isDone) {
			// Unity reports exactly 0.9 while a load waits for activation, so this comparison
			// matches that resting value.
			if (async.progress == 0.9f) {
				if(GvrViewer.Instance.VRModeEnabled)
					loadingText.text = "Press the trigger to start";
				else
					loadingText.text = "Tap anywhere to start";
				if(GvrViewer.Instance.Triggered || Input.GetMouseButtonDown(0)) {
					// Clearing sceneLoading stops Update's trigger and pulse handling once
					// activation is released.
					sceneLoading = false;
					async.allowSceneActivation = true;
				}
			}

			// Yielding each frame lets the trigger be polled once per frame until the scene
			// activates.
			yield return null;
		}
	}

	/// <summary>
	/// Event on when phone is clicked
	/// </summary>
	public void OnPhoneClick() {
		// Hides the phone, stops its ring and starts the cutscene chain.
		pickedUpPhone = true;
		loadingText.enabled = false;
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(false);
		smartPhone.SetActive (false);
		smartPhone.GetComponent<AudioSource> ().Stop ();
		StartCoroutine (startNarration ());
	}

	/// <summary>
	/// Event on mouse enter over phone
	/// </summary>
	public void onMouseEnter() {
		if(GvrViewer.Instance.VRModeEnabled)
			loadingText.text = "Pull the trigger to pick up the phone";
		else
			loadingText.text = "Tap anywhere to pick up the phone";
	}

	/// <summary>
	/// Event on mouse exits from phone
	/// </summary>
	public void onMouseLeave() {
		// After the pick-up, leaving the phone hides the prompt instead of asking the player to
		// look for it again.
		if(!pickedUpPhone)
			loadingText.text = "Look around to find the phone";
		else
			loadingText.enabled = false;
	}

	/// <summary>
	/// Starts the narration.
	/// </summary>
	IEnumerator startNarration() {
		// Wait for phone drop
		yield return new WaitForSeconds (1f);

		// Display text
		Text narrationText = mainCamera.transform.parent.Find ("NarrationUI/NarrationText").gameObject.GetComponent<Text>();
		// This narration text hangs under the camera's parent, because the cutscene views are not
		// shown yet.
		narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(true);

		// Start Narration and wait for completion
		narrationAudio.clip = currentClip = narrationList.voices [index++];
		narrationAudio.Play ();
		narrationText.text = "You: Hello";
		// Each line waits its clip length plus 1 s; for example, a 3.5 s clip holds for 4.5 s
		// before the next line.
		yield return new WaitForSeconds (currentClip.length + 1);

		narrationAudio.clip = currentClip = narrationList.voices [index++];
		narrationAudio.Play ();
		narrationText.text = "General Martial: Officer James, this is General Martial speaking. I’m sorry to say that I have bad news for you. It’s your wife Anna.";
		yield return new WaitForSeconds (currentClip.length + 1);

		narrationAudio.clip = currentClip = narrationList.voices [index++];
		narrationAudio.Play ();
		narrationText.text = "You: What? What about her?";
		yield return new WaitForSeconds (currentClip.length + 1);

		// Fade out camera
		yield return StartCoroutine(fade.InteruptAndFadeIn ());
		narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(false);
		// The main camera is switched off because each cutscene view is shown on its own in its
		// place.
		mainCamera.SetActive (false);

		// Each view is awaited before the next one starts. This fixed order decides which voices
		// clip each line consumes, so reordering shifts every later clip.
		yield return StartCoroutine (showOutsideLab (0));
		yield return StartCoroutine (showGeneralView (0));
		yield return StartCoroutine (showEvansLab ());
		yield return StartCoroutine (showOutsideLab (1));
		yield return StartCoroutine (showInsideLab ());
		yield return StartCoroutine (showOutsideLab (2));
		yield return StartCoroutine (showGeneralView (1));

		// Can move
		loadingText.enabled = true;
		if(GvrViewer.Instance.VRModeEnabled)
			loadingText.text = "Pull the trigger to continue";
		else
			loadingText.text = "Tap anywhere to continue";
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
		// From here Update waits for the trigger and loads `scene`, which is still 2 at this
		// point.
		sceneLoading = true;
	}

	/// <summary>
	/// Shows the general view.
	/// </summary>
	/// <returns>void</returns>
	/// <param name="scenario">Which of the view's scenarios plays.</param>
	IEnumerator showGeneralView(int scenario) {
		// Each view is recentred and activated, then faded out after it appears and faded in
		// before it is hidden; every view coroutine follows this pattern.
		GvrViewer.Instance.Recenter ();
		GeneralView.SetActive (true);
		fade = GeneralView.GetComponent<UIFader> ();
		yield return StartCoroutine(fade.InteruptAndFadeOut ());

		Text narrationText = GeneralView.transform.Find ("Head/NarrationUI/NarrationText").gameObject.GetComponent<Text>();
		narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(true);

		// Scenario 0 fades and hides the view. Scenario 1 leaves it visible, because
		// startNarration puts its continue prompt on this view's text.
		switch (scenario) {
		case 0: // Anna is a professor at Institute of Biosciences
			// Start Narration and wait for completion
			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "You: But she is a professor at Institute of Biosciences??";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: Yes, she was highly skilled and we needed her expertise on biosciences so she started working secretly at Mega Industries lab. She did manage to make the serum but";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "You: But what, General?";
			yield return new WaitForSeconds (currentClip.length + 1);

			yield return StartCoroutine (fade.InteruptAndFadeIn ());
			narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(false);
			GeneralView.SetActive (false);
			break;

		case 1: // Take officer to lab
			// Start Narration and wait for completion
			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "You: Sir, I would request to be a part of this mission.";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: I hoped you would say that. I’ve already arranged a helicopter which will drop you to our army camp by 08:00 at Nevada. The lab is located at Indian Springs.";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "You: Okay, sir.";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: And officer Good luck.";
			yield return new WaitForSeconds (currentClip.length + 1);

			narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(false);

			narrationText.enabled = false;
			// Retargeting here makes the continue prompt and Update's "Loading..." text appear on
			// the view that stays visible.
			loadingText = GeneralView.transform.Find ("Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();

			break;
		}
	}

	/// <summary>
	/// Shows the evans lab.
	/// </summary>
	/// <returns>void</returns>
	IEnumerator showEvansLab() {
		GvrViewer.Instance.Recenter ();
		EvansLabView.SetActive (true);
		fade = EvansLabView.GetComponent<UIFader> ();
		yield return StartCoroutine(fade.InteruptAndFadeOut ());

		Text narrationText = EvansLabView.transform.Find ("Head/NarrationUI/NarrationText").gameObject.GetComponent<Text>();
		narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(true);

		// Start Narration and wait for completion
		narrationAudio.clip = currentClip = narrationList.voices [index++];
		narrationAudio.Play ();
		narrationText.text = "General: Few hours ago Dr. Evans, who developed the Z-virus, started experimenting on humans which converted them into monsters.";
		yield return new WaitForSeconds (currentClip.length + 1);

		yield return StartCoroutine (fade.InteruptAndFadeIn ());
		narrationText.transform.FindChild("NarrationTextBackground").gameObject.SetActive(false);
		EvansLabView.SetActive (false);
	}

	/// <summary>
	/// Shows the inside lab.
	/// </summary>
	/// <returns>void</returns>
	IEnumerator showInsideLab() {
		fade = LabInsideView.GetComponent<UIFader> ();
		GvrViewer.Instance.Recenter ();
		LabInsideView.SetActive (true);
		yield return StartCoroutine(fade.InteruptAndFadeOut ());

		Text narrationText = LabInsideView.transform.Find ("Head/NarrationUI/NarrationText").gameObject.GetComponent<Text> ();
		narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (true);

		// Start Narration and wait for completion
		narrationAudio.clip = currentClip = narrationList.voices [index++];
		narrationAudio.Play ();
		narrationText.text = "General: We’ve had contacts with your wife and she is safe within the lab.";
		// This line holds 4 s past the clip instead of the 1 s used elsewhere.
		yield return new WaitForSeconds (currentClip.length + 4);

		yield return StartCoroutine (fade.InteruptAndFadeIn ());
		narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (false);
		LabInsideView.SetActive (false);
	}

	/// <summary>
	/// Shows the outside lab with 3 scenarios
	/// </summary>
	/// <returns>void</returns>
	/// <param name="scenario">Which of the 3 scenarios plays.</param>
	IEnumerator showOutsideLab(int scenario) {
		GvrViewer.Instance.Recenter ();

		LabOutsideView.SetActive (true);
		// The fader and text are fetched before the switch because scenarios 1 and 2 rotate the
		// view before their own fade.
		fade = LabOutsideView.GetComponent<UIFader> ();
		Text narrationText = LabOutsideView.transform.Find ("Head/NarrationUI/NarrationText").gameObject.GetComponent<Text> ();

		switch (scenario) {

		case 0: // Description of Z-virus
			yield return StartCoroutine (fade.InteruptAndFadeOut ());
			narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (true);

			// Start Narration and wait for completion
			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: Few months ago, she was assigned a top secret project to develop a serum which would counteract the effects of the deadly Z-virus.";
			yield return new WaitForSeconds (currentClip.length + 1);
			break;

		case 1: // Evan's plan
			// Rotate to appropriate angle
			LabOutsideView.transform.Rotate (Vector3.up, -120f);
			yield return StartCoroutine (fade.InteruptAndFadeOut ());
			narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (true);

			// Start Narration and wait for completion
			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: Reports show that he has already launched an attack on Mega Industries lab to gain access of the anti-virus.";
			yield return new WaitForSeconds (currentClip.length + 1);
			break;

		case 2: // Trigger building defense system 
			// Rotate to appropriate angle
			LabOutsideView.transform.Rotate (Vector3.up, 120f);
			yield return StartCoroutine (fade.InteruptAndFadeOut ());
			narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (true);

			// The door lowers only while this clip plays; see Update.
			closeDoor = true;
			// Start Narration and wait for completion
			narrationAudio.clip = currentClip = narrationList.voices [index++];
			narrationAudio.Play ();
			narrationText.text = "General: The lab has triggered the defense system, shutting all entrances but I am afraid to say that the defense system is running on an emergency power supply and will only last for about 4 hours. We are forming a rescue team to get the survivors back safely.";
			yield return new WaitForSeconds (currentClip.length + 1);
			closeDoor = false;
			break;
		}

		// All scenarios share this closing fade, text clear and hide.
		yield return StartCoroutine (fade.InteruptAndFadeIn ());

		narrationText.text = string.Empty;
		narrationText.transform.FindChild ("NarrationTextBackground").gameObject.SetActive (false);

		LabOutsideView.SetActive (false);
	}


	/// <summary>
	/// Allow fader instance to run on its own
	/// </summary>
	/// <param name="fade">Fade.</param>
	IEnumerator fading(UIFader fade) {
		yield return StartCoroutine(fade.InteruptAndFadeIn ());
		yield return StartCoroutine(fade.InteruptAndFadeOut ());
	}

	/// <summary>
	/// Shows the tent.
	/// </summary>
	/// <returns>void</returns>
	public IEnumerator showTent() {
		
		// OnLevelWasLoaded starts this for level 1. The helicopter shows for 5 s, then the tent
		// appears with a pickup prompt that GunManager's hover handlers overwrite.
		fade = helicopterView.GetComponent<UIFader> ();
		yield return new WaitForSeconds (5f);
		yield return StartCoroutine (fade.InteruptAndFadeIn ());
		helicopterView.SetActive (false);

		fade = TentView.GetComponent<UIFader> ();
		GvrViewer.Instance.Recenter ();
		TentView.SetActive (true);
		yield return StartCoroutine(fade.InteruptAndFadeOut ());

		// Instructions on how to move around the tent
		loadingText = TentView.transform.Find ("Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
		loadingText.text = "Look around and collect all the weapons and ammos";
	}

	/// <summary>
	/// Loads the level and initializes game material
	/// </summary>
	/// <returns>void</returns>
	public IEnumerator loadLevel1 () {
		// Started by GunManager after the last pickup. Setting both flags for 4 s makes Update
		// pulse the text but never start LoadNewScene, since loadScene is already true.
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
		loadingText.text = "Loading the level..";
		sceneLoading = true;
		loadScene = true;
		yield return new WaitForSeconds (4);

		// Clearing both flags stops Update's handling before the view switch.
		sceneLoading = false;
		loadScene = false;

		// fade still holds the tent fader assigned in showTent.
		yield return StartCoroutine (fade.InteruptAndFadeIn ());
		TentView.SetActive (false);

		fade = Level1SpawnLocation.GetComponent<UIFader> ();
		GvrViewer.Instance.Recenter ();
		Level1SpawnLocation.SetActive (true);
		yield return StartCoroutine(fade.InteruptAndFadeOut ());

		// Final instructions before starting, disappears after 3 second
		loadingText = Level1SpawnLocation.transform.Find ("Player/Head/NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();
		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
		if(GvrViewer.Instance.VRModeEnabled)
			loadingText.text = "Press the trigger to shoot! You can also select different weapons by looking down";
		else
			loadingText.text = "Tap to shoot! You can also select different weapons by looking down";
		// The shooting instructions stay for 3 s; then they are cleared and the first wave starts.
		yield return new WaitForSeconds (3);

		loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(false);
		loadingText.text = string.Empty;

		// start enemy wave
		playerController.enemyManager.startWave();
	}

	/// <summary>
	/// Loads the next level
	/// </summary>
	/// <returns>void</returns>
	public IEnumerator loadNextLevel() {

		// With `scene` at 4 (level 3), this plays the helicopter ending. Otherwise it prompts and
		// sets sceneLoading, so Update loads `scene`.
		yield return new WaitForSeconds (1f);

		if (scene == 4) { // for 3rd level
			yield return StartCoroutine(fade.InteruptAndFadeIn ());
			Level3SpawnLocation.SetActive (false);
			GvrViewer.Instance.Recenter ();
			helicopterView.SetActive (true);

			fade = helicopterView.GetComponent<UIFader> ();
			controlPanel.StartHelicopter = true;
			yield return StartCoroutine(fade.InteruptAndFadeOut ());
			yield return new WaitForSeconds (4f);
			loadingText = helicopterView.transform.Find ("NarrationUI/LoadingInstructions").gameObject.GetComponent<Text>();

			yield return StartCoroutine(fade.InteruptAndFadeIn ());
			// The helicopter is stopped after the screen fades.
			controlPanel.StartHelicopter = false;
			controlPanel.StopHelicopter = true;

			// No load is armed after this, so the game stays on this message.
			loadingText.text = "Game completed";

		} else {
			loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
			if(GvrViewer.Instance.VRModeEnabled)
				loadingText.text = "Pull the trigger to go to next level";
			else
				loadingText.text = "Tap anywhere to go to next level";
			sceneLoading = true;
		}


	}

	/// <summary>
	/// Event on change weapon from game manager
	/// </summary>
	/// <param name="weaponIndex">Weapon index.</param>
	public void onWeaponChange(int weaponIndex) {
		// Forwards the weapon choice straight to the player controller.
		playerController.changeWeapon (weaponIndex);
	}

	/// <summary>
	/// Load game over panel
	/// </summary>
	/// <returns>void</returns>
	/// <param name="fade">Fade.</param>
	public IEnumerator loadGameOver(UIFader fade) {
		
		// The fade parameter hides the field of the same name, so only the caller's fader is used
		// here.
		GameObject.Find ("Player/Head/Main Camera").GetComponent<AudioSource> ().enabled = false;
		GameObject.Find ("Player/Head/Hand").SetActive (false);

		yield return StartCoroutine(fade.InteruptAndFadeIn ());
		GameObject.Find ("Player/Head/NarrationUI/LoadingInstructions").GetComponent<Text> ().text = "Game Over!\nPull Down the trigger to retry..";

		while(!GvrViewer.Instance.Triggered) yield return null;

		// Reloading the current build index makes OnLevelWasLoaded set up that same level again.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
