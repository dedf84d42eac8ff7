/*
 * Drives the ball through one shot. Start records the spawn position and resets the ball. Shoot
 * makes the body kinematic and plays an iTween move along three points: the start spot, a random
 * point in the middle area and a random point in the goal area. Both the spread and the duration
 * are set from GameLogic.currentRound. The outcome methods stop the tween and the spin and hand
 * the ball back to physics: BeatMe adds a random force, CatchMe hides it, and the end of the
 * flight counts as a miss.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour
{
	private new Rigidbody rigidbody;
	
	public GameLogic gameLogic;
	public GameObject goalArea;
	public GameObject middleArea;
	public Transform startSpot;
	
	public iTweenEvent moving;
	public UITweener rotation;

	public float minSpeed = 2f;
	public float maxSpeed = 1f;
	public float speedInc = 0.05f;

	public float minPosition = 0.1f;
	public float maxPosition = 1f;
	public float positionInc = 0.05f;

	public Vector3 minBeatForce = Vector3.zero;
	public Vector3 maxBeatForce = Vector3.zero;

	private Vector3 startPosition = Vector3.zero;

	void Awake()
	{
		rigidbody = GetComponent<Rigidbody>();
	}
	
	void Start ()
	{
		if (gameLogic == null || goalArea == null || startSpot == null || middleArea == null || 
		    moving == null || rotation == null)
			throw new Exception("Ball: not all initialize!");

		startPosition = transform.position;

		Restart();
	}
	
	void Update ()
	{
		
	}

	/// <summary>
	/// Reactivation is needed because CatchMe deactivates the object.
	/// </summary>
	public void Restart()
	{
		gameObject.SetActive(true);

		transform.position = startPosition;

		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.angularDrag = 0f;
	}

	public void Shoot()
	{
		// Kinematic so physics does not move the ball while the tween sets its position.
		rigidbody.isKinematic = true;

		// The spread fraction grows with the round and caps at maxPosition. For example, round 4
		// gives 0.1 + 0.05*4 = 0.3, so each axis lands within 30% of the area's half-size from its
		// centre.
		float rPosition = Mathf.Min(maxPosition, minPosition + positionInc * gameLogic.currentRound);

		Vector3 goalPosition = new Vector3(
			goalArea.transform.position.x + UnityEngine.Random.Range(-rPosition, rPosition) * goalArea.transform.localScale.x / 2f,
			goalArea.transform.position.y + UnityEngine.Random.Range(-rPosition, rPosition) * goalArea.transform.localScale.y / 2f,
			goalArea.transform.position.z + UnityEngine.Random.Range(-rPosition, rPosition) * goalArea.transform.localScale.z / 2f
			);

		Vector3 middlePosition = new Vector3(
			middleArea.transform.position.x + UnityEngine.Random.Range(-rPosition, rPosition) * middleArea.transform.localScale.x / 2f,
			middleArea.transform.position.y + UnityEngine.Random.Range(-rPosition, rPosition) * middleArea.transform.localScale.y / 2f,
			middleArea.transform.position.z + UnityEngine.Random.Range(-rPosition, rPosition) * middleArea.transform.localScale.z / 2f
			);

		Vector3[] path = new Vector3[3] { startSpot.position, middlePosition, goalPosition };

		Dictionary<string, object> values = moving.Values;
		values["path"] = path;
		// Flight time shrinks by speedInc per round down to maxSpeed. For example, round 10 gives
		// 2 - 0.5 = 1.5 s, and from round 20 on it stays at 1 s.
		values["time"] = Mathf.Max(maxSpeed, minSpeed - speedInc * gameLogic.currentRound);
		moving.Values = values;
		
		moving.Play();
		rotation.Play(true);
	}

	public void BeatMe()
	{
		moving.Stop();
		this.rotation.enabled = false;

		rigidbody.isKinematic = false;
		rigidbody.AddForce(
			UnityEngine.Random.Range(minBeatForce.x, maxBeatForce.x), 
			UnityEngine.Random.Range(minBeatForce.y, maxBeatForce.y), 
			UnityEngine.Random.Range(minBeatForce.z, maxBeatForce.z));
	}

	public void CatchMe()
	{
		moving.Stop();
		this.rotation.enabled = false;

		rigidbody.isKinematic = false;

		gameObject.SetActive(false);
	}

	public void iTween_MoveComplete()
	{
		MissMe();
		gameLogic.Miss();
	}

	public void MissMe()
	{
		moving.Stop();
		this.rotation.enabled = false;

		rigidbody.isKinematic = false;
	}
}
