/*
 * A color-picker dialog: every GUI frame draws a centered box whose size comes from the screen
 * width and lets GUIControls.RGBCircle edit col. OkBtn publishes col to GlobalValues.currentColor
 * and hides ColorDial, while CancelBtn only hides it.
 */
using UnityEngine;

public class Painter : MonoBehaviour {
    public GameObject ColorDial;
    public Texture2D colorCircle;
    public Color col = Color.white;
    public GUISkin gskin;
    private int Dimention = 550;
    // Use this for initialization
    void Start () {
        Dimention = UnityEngine.Screen.width / 3;
    }
    void OnGUI()
    {
        GUI.skin = gskin;
        // The box is centered on Dimention but is 20 pixels wider and taller, so on a 1920-wide
        // screen Dimention is 640 and a 660-pixel box starts at x 640.
        GUILayout.BeginArea(new Rect((Screen.width - Dimention) / 2, (Screen.height - Dimention) / 2, Dimention + 20, Dimention + 20), string.Empty, "Box");
        col = GUIControls.RGBCircle(col, "sadfjaskdfnsadj", colorCircle);
        GUILayout.EndArea();
    }
    public void OkBtn()
    {
        GlobalValues.currentColor = col;
        ColorDial.SetActive(false);
    }
    public void CancelBtn()
    {
        ColorDial.SetActive(false);
    }
}
