using UnityEngine;

public class NarrationList : MonoBehaviour {

	/// <summary>
	/// Not used by GameManager, which hardcodes the lines; voices must follow the order of the
	/// narration calls.
	/// </summary>
	public string[] phrase; // actual text of the narration

	public AudioClip[] voices; // actual voices of the narration

}
