/*
 * Delays the NGUI button click until the attached click sound has played out, and ignores repeat
 * clicks while that wait runs.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIPlaySound))]
public class ClickAfterSoundButton : UIButton
{
	private UIPlaySound uiPlaySound;
	
	private bool isClicked;

	void Awake()
	{
		uiPlaySound = GetComponent<UIPlaySound>();
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	protected virtual void OnClick()
	{
		if (isClicked)
			return;

		isClicked = true;
		
		StartCoroutine(ClickAfterSound());
	}

	private IEnumerator ClickAfterSound()
	{
		yield return new WaitForSeconds(uiPlaySound.audioClip.length);

		base.OnClick();

		isClicked = false;
	}
}
