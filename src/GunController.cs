using UnityEngine;

public class GunController : MonoBehaviour {

	private Recoiling recoilComponent;

	// Use this for initialization
	void Start () {
		// Recoiling is looked up on the main camera or its parents.
		recoilComponent = Camera.main.transform.GetComponentInParent<Recoiling> ();
	}
	
	public void Fire()
	{
		// When shoot
		Debug.Log("Fire");
		// Each shot starts a recoil on the camera rig.
		recoilComponent.StartRecoil(0.2f, 10f, 10f); 
	}
	
	// Update is called once per frame
	void Update () {
		// Only the weapon in hand is active, so only it fires.
		if (GvrViewer.Instance.Triggered)
			Fire ();
	}
}
