/*
 * Spins the rotor about the up axis each frame once started, unless stopped.
 */
using UnityEngine;

public class ControlPanel : MonoBehaviour {

	public bool StartHelicopter, StopHelicopter;
	public Transform rotor;
	public float rotorSpeed; // degrees per second

	void Update () {
		if (StartHelicopter && !StopHelicopter)
			rotor.Rotate (Vector3.up, rotorSpeed * Time.deltaTime);
	}
}
