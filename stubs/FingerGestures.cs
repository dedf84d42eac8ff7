// Stand-in for the FingerGestures plug-in's tap gesture: the hit that its tap recognizer hands on.
using UnityEngine;

public class TapGesture
{
	public GestureRaycast Raycast;
}

public struct GestureRaycast
{
	public RaycastHit Hit3D;
}
