using UnityEngine;

public class PlayerController : MonoBehaviour {

	public EnemyManager enemyManager;
	public GameObject[] weapons; // in the hand

	/// <summary>
	/// Shows that weapon and hides the others
	/// </summary>
	/// <param name="weaponIndex">Weapon index.</param>
	public void changeWeapon(int weaponIndex) {
		for (int i = 0; i < weapons.Length; i++)
			weapons [i].SetActive (i == weaponIndex);
	}

	/// <summary>
	/// Hands the player the weapon of the level
	/// </summary>
	/// <param name="weaponIndex">Weapon index.</param>
	public void OnLevelLoad(int weaponIndex) {
		changeWeapon (weaponIndex);
	}
}
