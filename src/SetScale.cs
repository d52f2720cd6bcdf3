/*
 * Stretches the attached tk2d sprite so its untrimmed size fills the tk2d camera's screen extents,
 * for example a scale of 4 for a 5-unit-wide sprite on a 20-unit-wide screen.
 */
using UnityEngine;

public class SetScale : MonoBehaviour {

    void Start()
    {
        var s = GetComponent<tk2dSprite>();
        s.scale = new Vector3(tk2dCamera.Instance.ScreenExtents.width / s.CurrentSprite.GetUntrimmedBounds().size.x,
            tk2dCamera.Instance.ScreenExtents.height / s.CurrentSprite.GetUntrimmedBounds().size.y,
            1f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
