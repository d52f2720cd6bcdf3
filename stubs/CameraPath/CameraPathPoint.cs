// Stand-in for Camera Path's CameraPathPoint: a point along a camera path.
using UnityEngine;

public class CameraPathPoint : MonoBehaviour
{
}
