// Stand-in for the NGUI plug-in: buttons, labels, click sounds and tweens, with nothing drawn.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button's action, set by the scene.</summary>
	public Action onClick;

	protected virtual void OnClick()
	{
		if (onClick != null)
			onClick();
	}
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}

/// <summary>
/// Runs from its start (0) to its end (1) or back over its duration in unscaled time, then disables
/// itself and calls onFinished.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public Action onFinished;
	public float factor;

	private bool forward = true;

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = 0f;
	}

	private void Update()
	{
		factor = Mathf.Clamp01(factor + (forward ? 1f : -1f) * Time.unscaledDeltaTime / duration);
		if (factor != (forward ? 1f : 0f))
			return;

		enabled = false;
		if (onFinished != null)
			onFinished();
	}
}
