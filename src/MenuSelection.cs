using UnityEngine;

public class MenuSelection : MonoBehaviour {

	/// <summary>
	/// The choice made in the menu: VR view, else tap mode.
	/// </summary>
	public bool vrMode;

}
