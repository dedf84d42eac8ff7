/*
 * Drives the kicker: Kick and Restart play the KickUp and Idle animator states, and Shoot plays
 * the kick sound and launches the ball.
 */
using UnityEngine;

public class Kicker : MonoBehaviour {

	public AudioSource kick = null;
	public Animator animator = null;
	public Ball ball = null;

	// Use this for initialization
	void Start () {
		if (animator == null || ball == null || kick == null) {
			throw new System.Exception("Kicker: not all initialize!");
		}

		Restart();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Shoot() {
		kick.Play();
		ball.Shoot();
	}

	public void Kick() {
		animator.Play("KickUp");
	}

	public void Restart() {
		animator.Play("Idle");
	}
}
