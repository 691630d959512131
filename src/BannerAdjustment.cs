/*
 * Resizes this element's RectTransform height every frame: 310 in PaintScene or 275 elsewhere
 * while Ads_Script reports a loaded banner, otherwise the height it had at Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BannerAdjustment : MonoBehaviour
{
    public RectTransform rect;
    public float defaultHeight;
    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        // Cached before Update changes it, so the original height can be restored.
        defaultHeight = rect.sizeDelta.y;
    }
    private void Update()
    {
        if (Ads_Script.IsBanner_Loaded)
        {
            if (SceneManager.GetActiveScene().name.Equals("PaintScene"))
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, 310);
            }
            else
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, 275);
            }
        }
        else
        {
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, defaultHeight);
        }
    }
}
