/*
 * Extends a camera path point with a tilt value that defaults to 60.
 */
using UnityEngine;

public class CameraPathTilt : CameraPathPoint
{
	public float tilt = 60f;
}
