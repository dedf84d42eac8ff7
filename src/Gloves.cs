/*
 * Turns hit-zone triggers into shot outcomes. Restart returns the gloves to their start position
 * and subscribes one handler to each of the three zones. Whichever zone first reports the ball
 * unsubscribes all three, so a shot yields one outcome, and then tells the ball and GameLogic. A
 * miss also places and plays the goal-net effect.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Gloves : MonoBehaviour
{
	public GlovesHitZone catchZone;
	public GlovesHitZone beatZone;
	public GlovesHitZone missZone;
	public GameLogic gameLogic;
	public Camera userCamera;
	
	public iTweenEvent goalweb;

	private Animator animator;
	private Vector3 startPosition = Vector3.zero;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}
	void Start ()
	{
		if (catchZone == null || beatZone == null || missZone == null || gameLogic == null || 
		    userCamera == null || goalweb == null)
			throw new Exception("Gloves: not all initialize!");

		startPosition = transform.position;

		Restart();
	}
	
	void Update ()
	{
		
	}

	private void catchZone_OnCollider ( Ball ball )
	{
		catchZone.OnCollider -= catchZone_OnCollider;
		beatZone.OnCollider -= beatZone_OnCollider;
		missZone.OnCollider -= missZone_OnCollider;
		
		animator.Play("Gloves_catch");
		ball.CatchMe();
		gameLogic.Catch();
	}

	private void beatZone_OnCollider ( Ball ball )
	{
		catchZone.OnCollider -= catchZone_OnCollider;
		beatZone.OnCollider -= beatZone_OnCollider;
		missZone.OnCollider -= missZone_OnCollider;
		
		animator.Play("Gloves_beat");
		ball.BeatMe();
		gameLogic.Beat();
	}

	private void missZone_OnCollider ( Ball ball )
	{
		catchZone.OnCollider -= catchZone_OnCollider;
		beatZone.OnCollider -= beatZone_OnCollider;
		missZone.OnCollider -= missZone_OnCollider;
		
		ball.MissMe();
		ShowGoalWeb(ball.transform.position);
		gameLogic.Miss();
	}

	public void Restart ()
	{
		transform.position = startPosition;

		// Removing before adding keeps a single subscription per zone however often Restart runs.
		catchZone.OnCollider -= catchZone_OnCollider;
		beatZone.OnCollider -= beatZone_OnCollider;
		missZone.OnCollider -= missZone_OnCollider;
		
		catchZone.OnCollider += catchZone_OnCollider;
		beatZone.OnCollider += beatZone_OnCollider;
		missZone.OnCollider += missZone_OnCollider;
	}

	private void ShowGoalWeb(Vector3 position)
	{
		// Net rotation follows the ball's screen quadrant. For example, viewport (0.7, 0.3) is
		// lower right and gets a 90 degree roll; each step counterclockwise around the quadrants
		// adds another 90.
		Vector3 viewportPos = userCamera.WorldToViewportPoint(position);
		
		if (viewportPos.x <= 0.5f && viewportPos.y <= 0.5f) {
			goalweb.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		} else if (viewportPos.x > 0.5f && viewportPos.y <= 0.5f) {
			goalweb.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 90));
		} else if (viewportPos.x > 0.5f && viewportPos.y > 0.5f) {
			goalweb.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 180));
		} else if (viewportPos.x <= 0.5f && viewportPos.y > 0.5f) {
			goalweb.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 270));
		}

		goalweb.transform.position = position;
		// Resets the colour to white before the tween plays.
		goalweb.gameObject.renderer.material.color = Color.white;

		goalweb.Play();
	}
}
