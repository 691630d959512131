using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
/// <summary>
/// Works on the camera itself: ZoomORMove true makes two-finger drags pan, false makes pinches
/// zoom.
/// </summary>
public class CameraZoom : MonoBehaviour
{
    [Range(50, 1000)]
    public float MoveLimit;
    private Vector3 DefaultPosition;
    private Vector3 tempPosition;
    private bool ZoomORMove;
    public Sprite move;
    public Sprite zoom;
    private bool positionIsChanged;
    public GameObject ResetButton;
    void Start()
    {
        DefaultPosition = transform.position;
        tempPosition = transform.position;
    }
    private void LateUpdate()
    {
        if (ZoomORMove)
        {
            if (Input.touchCount == 2)
            {
                ResetButton.GetComponent<Button>().interactable = true;
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // The step scales with orthographicSize / 200 so drags cover more world when
                    // zoomed out: at size 900 a 10 px move shifts 45 units, opposite to the
                    // finger. A step is taken only while the absolute position stays under
                    // |CameraDefaultPosition| + MoveLimit on that axis.
                    if ((Mathf.Abs(transform.position.x - Input.GetTouch(0).deltaPosition.x * GetComponent<Camera>().orthographicSize / 200f) < Mathf.Abs(GlobalValues.CameraDefaultPosition.x) + MoveLimit))
                        transform.position -= new Vector3(Input.GetTouch(0).deltaPosition.x * GetComponent<Camera>().orthographicSize / 200f, 0, 0);
                    if ((Mathf.Abs(transform.position.y - Input.GetTouch(0).deltaPosition.y * GetComponent<Camera>().orthographicSize / 200f) < Mathf.Abs(GlobalValues.CameraDefaultPosition.y) + MoveLimit))
                        transform.position -= new Vector3(0, Input.GetTouch(0).deltaPosition.y * GetComponent<Camera>().orthographicSize / 200f, 0);
                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    GlobalValues.is_Moving = false;
                }
            }
        }
        else
        {
            if (!ZoomORMove && Input.touchCount == 2)
            {
                ResetButton.GetComponent<Button>().interactable = true;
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
                // Ten times the pinch change: fingers closing by 5 px grow the size by 50, then it
                // is clamped to 90..900.
                GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * 10f;
                GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, 90, 900); //we dont want to change the orthographic size so much, do we?
            }
        }
    }
    public void MoveToDefault()
    {
        transform.position = GlobalValues.CameraDefaultPosition;
        // 900 matches the upper clamp, the fully zoomed-out view.
        GetComponent<Camera>().orthographicSize = 900f;
        ResetButton.GetComponent<Button>().interactable = false;
    }
    public void ChangeMode(Image image)
    {
        // The image shows the mode just switched to.
        if (ZoomORMove)
        {
            ZoomORMove = !ZoomORMove;
            image.sprite = zoom;
        }
        else
        {
            ZoomORMove = !ZoomORMove;
            image.sprite = move;
        }
    }
}
