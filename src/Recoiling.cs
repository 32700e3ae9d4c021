using UnityEngine;

public class Recoiling : MonoBehaviour {

	float recoilEnd, maxAngle, speed;

	/// <summary>
	/// Pitches the camera rig up for duration seconds, then back.
	/// </summary>
	/// <param name="duration">Seconds of the kick.</param>
	/// <param name="maxAngle">Degrees up.</param>
	/// <param name="speed">Part of the way moved per second.</param>
	public void StartRecoil(float duration, float maxAngle, float speed) {
		recoilEnd = Time.time + duration;
		this.maxAngle = maxAngle;
		this.speed = speed;
	}

	void Update () {
		// Negative pitch looks up.
		float target = Time.time < recoilEnd ? -maxAngle : 0f;
		Vector3 angles = transform.localEulerAngles;
		angles.x = Mathf.Lerp (angles.x, target, speed * Time.deltaTime);
		transform.localEulerAngles = angles;
	}
}
