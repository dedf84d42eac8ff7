using UnityEngine;

public class SingletParts : MonoBehaviour {

	private static GameObject instance = null;

	// Use this for initialization
	void Start () {
		// The first instance persists across loads. Copies brought in by later loads of its scene
		// destroy themselves.
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		
		instance = gameObject;
		DontDestroyOnLoad(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
}
