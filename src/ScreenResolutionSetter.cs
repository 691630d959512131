/*
 * On start, shifts this RectTransform by minus half the screen size and resets each direct child's
 * anchored position to the origin.
 */
using UnityEngine;

public class ScreenResolutionSetter : MonoBehaviour {

	// Use this for initialization
	void Start () {

        RectTransform rect = GetComponent<RectTransform>();
        // Integer division truncates: a 1081-pixel width gives -540.
        rect.anchoredPosition = new Vector3(-Screen.width / 2, -Screen.height / 2, 0);
        for (int i = 0; i < transform.childCount; ++i)
        {
            RectTransform child = transform.GetChild(i).GetComponent<RectTransform>();

            child.anchoredPosition = new Vector3(0, 0, -10);
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
