/*
 * Scrolls the assigned scroller to a data index on start: a fixed index while the JumpToComplex
 * preference is 0 or missing (which then sets it to 1), otherwise the index last stored in
 * GlobalValues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ScrollToSpecific : MonoBehaviour
{
    public EnhancedUI.EnhancedScroller.EnhancedScroller vScroller;

    void Start()
    {
        if (PlayerPrefs.GetInt("JumpToComplex", 0) == 0)
        {
            PlayerPrefs.SetInt("JumpToComplex", 1);
            GlobalValues.LastScrollIndex = (77+60) ;
            StartCoroutine(JumpToSpecificCell( (77+60) ));
        }
        else
        {
            StartCoroutine(JumpToSpecificCell(GlobalValues.LastScrollIndex));
        }

    }
    IEnumerator JumpToSpecificCell(int jumpDataIndex)
    {
        // Waits until a later frame so the jump runs after Start returns.
        yield return new WaitForSeconds(0);
        if (vScroller)
        {
            vScroller.JumpToDataIndex(jumpDataIndex, 0, 0, true, EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType.immediate, 0f, null);
        }
    }
}
