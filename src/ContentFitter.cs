using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ContentFitter : MonoBehaviour
{
    //we need to scale up the content fitter
    bool shake;
    //Invoke is called in start and it will resize the color scroll bar
    private void Start()
    {
        // The child count is read when the call runs, so children added in the first half second
        // are counted.
        Invoke("ChangeSize", .5f);
    }
    public void AddingListeners()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Debug.Log("AddingListeners");
            transform.GetChild(i).GetComponent<Button>().onClick.AddListener(ChangeSize);
        }
    }
    public void InvokeChangeSize()
    {
        Invoke("ChangeSize", .5f);
    }
    public void ChangeSize()
    {
        //Just to make sure the scroll view is covering all the colors
        GetComponent<RectTransform>().sizeDelta = new Vector2((GetComponent<GridLayoutGroup>().cellSize.x + GetComponent<GridLayoutGroup>().spacing.x) * transform.childCount, 0);
        StartCoroutine(SetOn());
    }
    public void ChangeSizeByDeleting1Row()
    {
        //this method is for special events
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x - (GetComponent<GridLayoutGroup>().cellSize.x + GetComponent<GridLayoutGroup>().spacing.x), 0);
    }
    /// <summary>
    /// Turns children on one at a time, spread over frames; each ChangeSize call starts another
    /// pass.
    /// </summary>
    IEnumerator SetOn()
    {
        int i = 0;
        while (i < transform.childCount)
        {
            yield return new WaitForEndOfFrame();
            transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
            i++;
        }
    }
}
