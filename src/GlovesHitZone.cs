/*
 * Raises OnCollider with the Ball whenever an object carrying a Ball component enters the trigger.
 */
using System;
using UnityEngine;

public class GlovesHitZone : MonoBehaviour
{
	public event Action<Ball> OnCollider;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider col)
	{
		Ball ball = col.gameObject.GetComponent<Ball>();
		if (ball == null)
			return;

		if (OnCollider != null) OnCollider(ball);
	}
}
