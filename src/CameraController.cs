using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Pans by moving DrawingCanvas and zooms by easing the camera's orthographic size; touch input is
/// ignored while ColorSelectionPanel is active.
/// </summary>
public class CameraController : MonoBehaviour
{
    public bool Moving;
    private bool firsttime;
    public Button defaultPosButton;
    public Transform DrawingCanvas;           //Here we do the zooming and panning
    public Transform ScaleAble;               //We get the screen points to match camera coners using this object
    private Vector3 CamDefaultPos;            //Here the default pos is cached so anything that want to have a control on camera can refer to this default property
    //convert to UI overlay able to animate the screen movements
    public RectTransform ScreenBottomLeft;
    public RectTransform ScreenUpperLeft;
    public RectTransform ScreenUpperRight;
    public RectTransform ScreenBottomRight;
    //the vector 3 correspond moved camera corners
    public Vector3 CamLowerLeft;
    public Vector3 CamUpperLeft;
    public Vector3 CamUpperRight;
    public Vector3 CamLowerRight;
    //Animatable properties
    public float lerpZoom;
    public Vector3 lerpPan;
    public Vector3 LastPos;
    public GameObject ColorSelectionPanel;
    public static int cameraSize;
    void Start()
    {
        GlobalValues.CameraDefaultPosition = DrawingCanvas.position;
        lerpPan = DrawingCanvas.position;
        lerpZoom = 1000f;
        CamDefaultPos = DrawingCanvas.position;
        //set the postion
        ScreenBottomLeft.position = Camera.main.WorldToScreenPoint(ScaleAble.GetChild(0).transform.position);
        ScreenUpperLeft.position = Camera.main.WorldToScreenPoint(ScaleAble.GetChild(1).transform.position);
        ScreenUpperRight.position = Camera.main.WorldToScreenPoint(ScaleAble.GetChild(2).transform.position);
        ScreenBottomRight.position = Camera.main.WorldToScreenPoint(ScaleAble.GetChild(3).transform.position);
    }
    void Update()
    {
        if (!ColorSelectionPanel.activeInHierarchy)
        {
            //this values are the value at the current camera settings
            Camera main = Camera.main;
            // Converted back every frame so the world corners follow the current orthographic
            // size.
            CamLowerLeft = main.ScreenToWorldPoint(ScreenBottomLeft.position);
            CamUpperLeft = main.ScreenToWorldPoint(ScreenUpperLeft.position);
            CamUpperRight = main.ScreenToWorldPoint(ScreenUpperRight.position);
            CamLowerRight = main.ScreenToWorldPoint(ScreenBottomRight.position);
            //end of camera bounding
            if (Input.touchCount == 2 && Input.GetTouch(0).deltaPosition.magnitude > 0 && Input.GetTouch(1).deltaPosition.magnitude > 0)
            {
                // Makes the next single touch re-anchor LastPos instead of panning by the jump
                // from a stale position.
                firsttime = true;
                // Only fingers moving in opposite directions on x or y count as a pinch; a
                // same-direction two-finger drag changes nothing.
                if (Input.touchCount == 2 && ((Input.GetTouch(0).deltaPosition.x > 0 && Input.GetTouch(1).deltaPosition.x < 0) || (Input.GetTouch(0).deltaPosition.x < 0 && Input.GetTouch(1).deltaPosition.x > 0) ||
                    (Input.GetTouch(0).deltaPosition.y > 0 && Input.GetTouch(1).deltaPosition.y < 0) || (Input.GetTouch(0).deltaPosition.y < 0 && Input.GetTouch(1).deltaPosition.y > 0)))
                {
                    Moving = false;
                    Touch touchZeroB = Input.GetTouch(0);
                    Touch touchOneB = Input.GetTouch(1);

                    // Find the position in the previous frame of each touch.
                    Vector2 touchZeroPrevPosB = touchZeroB.position - touchZeroB.deltaPosition;
                    Vector2 touchOnePrevPosB = touchOneB.position - touchOneB.deltaPosition;

                    // Find the magnitude of the vector (the distance) between the touches in each frame.
                    float prevTouchDeltaMag = (touchZeroPrevPosB - touchOnePrevPosB).magnitude;
                    float touchDeltaMag = (touchZeroB.position - touchOneB.position).magnitude;

                    // Find the difference in the distances between each frame.
                    float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
                    lerpZoom += deltaMagnitudeDiff;
                    lerpZoom = Mathf.Clamp(lerpZoom, 100f, 1000f);
                    //xaxis+
                    if ((lerpPan.x + 500f) < CamLowerRight.x)
                    {
                        lerpPan += new Vector3(Mathf.Abs(Mathf.Abs(lerpPan.x + 500f) - Mathf.Abs(CamLowerRight.x)), 0f, 0f);
                    }
                    //xaxis-
                    if ((lerpPan.x - 500f) > CamLowerLeft.x)
                    {
                        lerpPan -= new Vector3(Mathf.Abs(Mathf.Abs(lerpPan.x - 500f) - Mathf.Abs(CamLowerLeft.x)), 0f, 0f);
                    }
                    //y+
                    if ((lerpPan.y + 500f) < CamUpperRight.y)
                    {
                        lerpPan += new Vector3(0f, Mathf.Abs(Mathf.Abs(lerpPan.y + 500f) - Mathf.Abs(CamUpperRight.y)), 0f);
                    }
                    //y-
                    if ((lerpPan.y - 500f) > CamLowerLeft.y)
                    {
                        lerpPan -= new Vector3(0f, Mathf.Abs(Mathf.Abs(lerpPan.y - 500f) - Mathf.Abs(CamLowerLeft.y)), 0f);
                    }
                }
            }
            else if (Input.touchCount == 1 && !GlobalValues.BrushIsSelected && EventSystem.current.currentSelectedGameObject == null)
            {
                if (Input.touchCount == 1 && (firsttime || Input.GetTouch(0).phase == TouchPhase.Began))
                {
                    firsttime = false;
                    LastPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
                else
                {
                    //this line will get the difference distance between the current position and
                    //last position and only moves the difference between each update
                    float xAxisMove = main.ScreenToWorldPoint(Input.GetTouch(0).position).x - LastPos.x;
                    float yAxisMove = main.ScreenToWorldPoint(Input.GetTouch(0).position).y - LastPos.y;
                    // An axis moves only if both canvas edges still reach past the camera corners
                    // afterwards; otherwise it stays put this frame.
                    if ((lerpPan.x + 500f + xAxisMove) >= CamLowerRight.x && (lerpPan.x - 500f + xAxisMove) <= CamLowerLeft.x)
                    {
                        lerpPan += new Vector3(xAxisMove, 0f, 0f);
                    }
                    if ((lerpPan.y + 500f + yAxisMove) >= CamUpperLeft.y && (lerpPan.y - 500f + yAxisMove) <= CamLowerLeft.y)
                    {
                        lerpPan += new Vector3(0f, yAxisMove, 0f);
                    }
                    LastPos = main.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
            }
            else
            {
                firsttime = true;
            }
            //Animating
            main.orthographicSize = Mathf.Lerp(main.orthographicSize, lerpZoom, .5f);
            DrawingCanvas.position = lerpPan;
            // The cast truncates before dividing: 257.8 gives 25.
            cameraSize = ((int)lerpZoom / 10);
            //setting default button enable or interactable
            if (lerpPan != GlobalValues.CameraDefaultPosition || lerpZoom != 1000f)
            {
                defaultPosButton.interactable = true;
            }
            else
            {
                defaultPosButton.interactable = false;
            }
        }
    }
    //For the default button
    public void defaultPosAssigner()
    {
        // Puts the camera at the origin, the pan back to the canvas's starting position and the zoom
        // fully out; the canvas follows on the next Update.
        transform.position = new Vector3(0, 0, -10);
        lerpPan = CamDefaultPos;
        lerpZoom = 1000f;
    }
}
