using UnityEngine;

public class KickerEventer : MonoBehaviour {

	public Kicker kicker = null;

	// Use this for initialization
	void Start () {
		if (kicker == null) {
			throw new System.Exception("KickerEventer: not all initialize!");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Animation event receiver. Its name must match the event on the clip, or the kick never
	/// fires.
	/// </summary>
	private void Timeline_Kick()
	{
		kicker.Shoot();
	}

	private void Timeline_Finish()
	{

	}
}
