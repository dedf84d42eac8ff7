/*
 * Scrolls a label's text like a marquee. Every speed seconds of real time, the first character
 * moves to the end. Real time keeps it scrolling while Time.timeScale is 0.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class MovableHints : MonoBehaviour 
{
	public float speed = 1F;
	
	private float lastTime;
	
	private UILabel uiLabel;
	
	void Awake()
	{
		uiLabel = GetComponent<UILabel>();
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		float currentTime = Time.realtimeSinceStartup;
		if (currentTime > lastTime + speed)
		{
			lastTime = currentTime;
			
			char[] chars = Move(uiLabel.text);
			
			string text = GetString(chars);

			uiLabel.text = text;
		}
	}
	
	private string GetString(char[] chars) {
		string text = string.Empty;
		for (int index = 0; index < chars.Length; index++) {
			text += chars[index];
		}
		return text;
	}
	
	/// <summary>
	/// Rotates left by one character, for example "abc" becomes "bca".
	/// </summary>
	private char[] Move(string text) {
		char[] chars = text.ToCharArray();
		char firstChar = chars[0];
		for (int index = 0; index < chars.Length - 1; index++) {
			chars[index] = chars[index + 1];
		}
		chars[chars.Length - 1] = firstChar;
		return chars;
	}
}
