/*
 * While the left button is held, moves the gloves to where the pointer's ray from the main camera
 * hits the gloves-plane layer. Nothing moves if a ray from the GUI camera hits the GUI layer
 * first.
 */
using System;
using UnityEngine;

public class GestureController : MonoBehaviour
{
	public Camera mainCamera;
	public Camera guiCamera;
	public Gloves gloves;
	public LayerMask guiLayer = -1;
	public LayerMask glovesPlaneLayer = -1;

	void Start ()
	{
		if (mainCamera == null || guiCamera == null || gloves == null)
			throw new Exception("GestureController: not all initialize!");
	}
	
	void Update ()
	{
		Ray guiRay = guiCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit guiHit = new RaycastHit();
		if (Physics.Raycast(guiRay, out guiHit, Mathf.Infinity, guiLayer))
			return;

		if (!Input.GetMouseButton(0))
			return;

		gloves.transform.position = GetWorldPos(Input.mousePosition, glovesPlaneLayer);
	}

	private Vector3 GetWorldPos(Vector2 screenPos, LayerMask layer)
	{
		Ray ray = mainCamera.ScreenPointToRay(screenPos);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
			return hit.point;

		// With no hit, the gloves go to the world origin.
		return Vector3.zero;
	}
}
