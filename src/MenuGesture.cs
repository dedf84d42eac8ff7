/*
 * Turns taps on 3D colliders in tabloidLayer into an OnClick message, so tabloid objects react
 * like buttons.
 */
using UnityEngine;

public class MenuGesture : MonoBehaviour {

	public Camera tabloidCamera = null;

	public LayerMask tabloidLayer = -1;

	// Use this for initialization
	void Start () {
		if (tabloidCamera == null) {
			throw new System.Exception("MenuGesture: not all initialize!");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTap(TapGesture gesture) {
		if (gesture.Raycast.Hit3D.collider == null || gesture.Raycast.Hit3D.collider.gameObject == null) {
			return;
		}

		GameObject go = gesture.Raycast.Hit3D.collider.gameObject;

		if (IsInLayerMask(go, tabloidLayer)) {
			go.SendMessage("OnClick");
		}
	}

	private bool IsInLayerMask(GameObject obj, LayerMask layerMask) {
		// Example: layer 8 gives bit 256. The default mask of -1 has every bit set, so it matches
		// every layer.
		int bitToTest = (1 << obj.layer);
		if ((layerMask.value & bitToTest) != 0) {
			return true;
		}
		return false;
	}
}
