// Stand-in for the VR viewer SDK's GvrViewer: what the device reports this frame, set by the host.
using UnityEngine;

public class GvrViewer : MonoBehaviour {

	/// <summary>The viewer of the running game.</summary>
	public static GvrViewer Instance;

	/// <summary>Split-screen VR view, else tap mode.</summary>
	public bool VRModeEnabled;

	/// <summary>The trigger (or a screen tap) and the back button, pressed this frame.</summary>
	public bool Triggered, BackButtonPressed;

	void Awake () {
		Instance = this;
	}

	/// <summary>Nothing to do here: the stand-in has no head tracking to recentre.</summary>
	public void Recenter () {
	}
}
