using UnityEngine;

public class IconRotater : MonoBehaviour {

	// Update is called once per frame
	void Update ()
    {
        // A fixed 0.2 degrees per frame, not scaled by deltaTime, so the speed follows the frame
        // rate.
        transform.Rotate(0f, 0f, 0.2f, Space.Self);
	}
}
