// Stand-in for the FingerGestures plug-in's tap gesture: the hit that its tap recognizer hands on.
using UnityEngine;

public class TapGesture
{
	public ScreenRaycastData Raycast;
}

public struct ScreenRaycastData
{
	public RaycastHit Hit3D;
}
