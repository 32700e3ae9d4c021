using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public GameObject[] enemies; // hidden until the wave
	public Transform player;
	public UIFader fade; // the player's
	public float speed;

	bool waveRunning;

	/// <summary>
	/// Shows the enemies and starts them walking
	/// </summary>
	public void startWave() {
		foreach (GameObject enemy in enemies)
			enemy.SetActive (true);
		waveRunning = true;
	}

	/// <summary>
	/// Event on when enemy is shot
	/// </summary>
	/// <param name="enemyIndex">Enemy index.</param>
	public void onEnemyShot(int enemyIndex) {
		enemies [enemyIndex].SetActive (false);
	}

	void Update () {
		if (!waveRunning)
			return;
		GameManager gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		bool enemyLeft = false;
		foreach (GameObject enemy in enemies) {
			if (!enemy.activeSelf)
				continue;
			enemyLeft = true;
			enemy.transform.position = Vector3.MoveTowards (enemy.transform.position, player.position, speed * Time.deltaTime);
			if (enemy.transform.position == player.position) {
				waveRunning = false;
				gameManager.StartCoroutine (gameManager.loadGameOver (fade));
				return;
			}
		}
		if (!enemyLeft) {
			waveRunning = false;
			gameManager.StartCoroutine (gameManager.loadNextLevel ());
		}
	}
}
