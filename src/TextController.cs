/*
 * Tracks which marker points of one colour region sit on painted pixels, and stores the count of
 * remaining points in the object's own name. Each child is a point: a ray from it along its
 * forward axis hits the paint layer, and the hit texture coordinate times 1000 picks a pixel for
 * UnderLyingColor to classify. Points over coloured pixels are hidden and saved to PlayerPrefs,
 * then updateChildCount renames the object. When the name reaches "0", the region is reported
 * complete and the next unfinished colour may be clicked.
 */
using System.Collections;
using UnityEngine;

public class TextController : MonoBehaviour {

    [SerializeField]
    public GameObject TextReference, Text;
    public LayerMask paintLayerMask;
    public int i = 0;
    public float maxCameraDepth = 5f;
    public bool highlightLock = true;


    private void Awake()
    {
        gameObject.SetActive(true);
        highlightLock = false;
    }
    private void OnEnable()
    {

        if (!highlightLock)
        {
        }
    }
    private void OnDisable()
    {
        if (!highlightLock)
        {
        }
    }

    /// <summary>
    /// A name of "0" means no active points remain, so there is nothing to recheck. An inactive
    /// object cannot start coroutines.
    /// </summary>
    public void DestroyThePaintedPoint()
    {
        if (!transform.name.Equals("0") && gameObject.activeInHierarchy)
            StartCoroutine(CheckWhichPointIsPainted());
    }

    /// <summary>
    /// Waits for the end of three frames before sampling any pixels. A hit at texture coordinate
    /// (0.25, 0.5) samples pixel (250, 500).
    /// </summary>
    public IEnumerator CheckWhichPointIsPainted()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < transform.childCount; i++)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.GetChild(i).transform.position, transform.GetChild(i).transform.forward, out hit, Mathf.Infinity, paintLayerMask))
            {
                if (UnderLyingColor((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000)) == "somecolor")
                {
                    // The key joins the sprite name, this region's sibling index and the point's
                    // name, so each point keeps its own saved state.
                    PlayerPrefs.SetString(GlobalValues.LoadedSpriteName + "," + transform.GetSiblingIndex() + "," + transform.GetChild(i).gameObject.name, "Destroyed");
                    PlayerPrefs.SetString(GlobalValues.LoadedSpriteName + "IsEdited?", "Yes");
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        updateChildCount();
        // updateChildCount has just rewritten the name, so "0" here means every point is now
        // hidden.
        if (transform.name.Equals("0"))
        {
            if (ButtonListener.SelectedButton) // after a paint, not the rescan of a resumed picture
                StartCoroutine(EnableNextColor());
            transform.root.GetComponent<PointInitializer>().CompleteRegion();
        }
    }

    IEnumerator EnableNextColor()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (transform.root.GetComponent<PointInitializer>().ColorsPanel.activeInHierarchy)
        {
            // Searches the sibling regions in a cycle, starting at the next index, for one whose
            // name is not "0". With four regions and this one at index 3, the search starts at 0.
            // If every other region is done, the loop stops back at this index and this region's
            // own button is clicked. The same index is used for the colour panel, so both child
            // lists must share one order.
            int current = transform.GetSiblingIndex() + 1;
            if (current >= transform.parent.childCount)
                current = 0;
            while (current != transform.GetSiblingIndex())
            {
                if (transform.root.GetComponent<PointInitializer>().transform.GetChild(0).GetChild(current).name != "0")
                    break;
                else
                {
                    current++;
                    if (current >= transform.parent.childCount)
                        current = 0;
                }
            }
            GameObject NextColor = transform.root.GetComponent<PointInitializer>().ColorsPanel.transform.GetChild(0).GetChild(current).gameObject;
            ButtonListener.EnableNextColor = true;
            NextColor.GetComponent<ButtonListener>().OnColorClick();
        }
    }

    void updateChildCount()
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                count = count + 1;
        }
        // This string is the completion flag that DestroyThePaintedPoint and
        // CheckWhichPointIsPainted test.
        transform.name = count + "";
        transform.root.GetComponent<PointInitializer>().UpdateColoredAreasCount();
        ButtonListener[] buttons = FindObjectsOfType<ButtonListener>();
        foreach (ButtonListener button in buttons)
        {
            if (button.transform.localScale == new Vector3(0.6f, 0.6f, 0.6f))
                button.GetComponent<ButtonListener>().CheckColorCompletion();
        }
    }

    public void ReturnCoordinates()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.GetChild(i).transform.position, transform.GetChild(i).transform.forward * 10, out hit, Mathf.Infinity, paintLayerMask))
            {
                // Only pixels that are still white get greyed, so running this again leaves grey
                // or coloured pixels unchanged.
                if (UnderLyingColor((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000)) == "white")
                {
                    transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().paintGrey((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000));
                    transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().highlighting = false;
                }
            }
        }
        transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().paintColor = GlobalValues.CurrentlySelectedButtonColor;
        transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().enableMouse = true;
        updateChildCount();
    }
    /// <summary>
    /// Turns grey pixels under the points back to white. It does not reset paintColor or
    /// enableMouse, and it does not recount the points.
    /// </summary>
    public void ReturnCoordinatesUrgently()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.GetChild(i).transform.position, transform.GetChild(i).transform.forward*10 , out hit, Mathf.Infinity, paintLayerMask))
            {
                if (UnderLyingColor((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000)) == "grey")
                {
                    transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().paintWhite((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000));
                    transform.root.GetComponent<unitycoder_MobilePaint.MobilePaint>().highlighting = false;
                }
            }
        }
    }


    public string UnderLyingColor(int x,int y)
    {
        Texture2D texture = GameObject.FindGameObjectWithTag("Drawing").GetComponent<MeshRenderer>().material.mainTexture as Texture2D;
        Color pix = texture.GetPixel(x, y);
        // White and black also have equal channels, so they must be tested before grey. Any pixel
        // with alpha below 1 falls through to "somecolor".
        if (pix.r == 1 && pix.g == 1 && pix.b == 1 && pix.a == 1) return "white";
        if (pix.r == 0 && pix.g == 0 && pix.b == 0 && pix.a == 1) return "black";
        if (pix.r == pix.g && pix.g == pix.b && pix.a == 1) return "grey";
        return "somecolor";
    }


}
