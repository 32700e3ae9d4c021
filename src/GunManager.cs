using UnityEngine;

public class GunManager : MonoBehaviour {

	GameManager gameManager;
	PlayerController playerController;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		playerController = gameManager.playerController;
	}

	/// <summary>
	/// Event on select weapon to pick up
	/// </summary>
	public void onSelect() {
		// Clears the pickup prompt set in onMouseEnter, then hides the weapon to mark it
		// collected. A hidden weapon gets no onMouseExit, so it is called here.
		onMouseExit ();
		this.gameObject.SetActive (false);
		// The weapons are all collected once no pickup beside this one is still active.
		foreach (Transform pickup in transform.parent)
			if (pickup.gameObject.activeSelf)
				return;
		gameManager.StartCoroutine (gameManager.loadLevel1 ());
	}

	/// <summary>
	/// Event on when mouse enters over the weapon
	/// </summary>
	public void onMouseEnter() {
		// Half alpha on the CanvasGroup while hovering; onMouseExit restores it to 1.
		gameManager.loadingText.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
		if(GvrViewer.Instance.VRModeEnabled)
			gameManager.loadingText.text = "Pull the trigger to pick up";
		else
			gameManager.loadingText.text = "Tap to pick up";
		gameManager.loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(true);
	}

	/// <summary>
	/// Event on when mouse exits the weapon gizmo
	/// </summary>
	public void onMouseExit() {
		gameManager.loadingText.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
		gameManager.loadingText.text = string.Empty;
		gameManager.loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(false);

	}

	/// <summary>
	/// Event on when weapon is changed
	/// </summary>
	/// <param name="weaponIndex">Weapon index.</param>
	public void onChangeWeapon (int weaponIndex) {
		// Turn off gizmo display
		gameManager.loadingText.text = string.Empty;
		gameManager.loadingText.transform.FindChild ("InstructionsTextBackground").gameObject.SetActive(false);
		// playerController is cached in Start from GameManager, so it stays null if GameManager
		// had not set it at that point.
		playerController.changeWeapon (weaponIndex);
	}
}
