/*
 * Every frame, once the banner ad has loaded, the panel takes AdPosition's local position; until
 * then it keeps its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GemsPanelAdjustment : MonoBehaviour
{
    public GameObject AdPosition;
    private void Awake()
    {
    }

    void Update()
    {
        if (Ads_Script.IsBanner_Loaded)
        {
            transform.localPosition = AdPosition.transform.localPosition;
        }
    }
}
