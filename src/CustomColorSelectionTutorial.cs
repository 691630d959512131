/*
 * Each time it is enabled, a hand image slides to the target button over 1.6 seconds while a
 * coroutine flips its sprite between hands[1] and hands[0] every quarter second. A toggle saves 1
 * or 0 under CustomColorTutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomColorSelectionTutorial : MonoBehaviour
{
    public GameObject TargetButton;
    public GameObject Hand;
    public Sprite[] hands;
    int handIndex = 1;
    void OnEnable()
    {
        MoveToColorButton();
    }
    void MoveToColorButton()
    {
        iTween.MoveTo(Hand, iTween.Hash("position", TargetButton.transform.position, "time", 1.6f, "easetype", iTween.EaseType.linear));
        StartCoroutine(AnimateHands());
    }
    IEnumerator AnimateHands()
    {
        yield return new WaitForSeconds(.25f);
        Hand.GetComponent<Image>().sprite = hands[handIndex];
        if (handIndex == 1)
        {
            handIndex = 0;
        }
        else
        {
            handIndex = 1;
        }
        // Restarting itself keeps the flip going for as long as coroutines on this object keep
        // running; hands needs at least two sprites.
        StartCoroutine(AnimateHands());
    }
    public void CustomTutorialToggleAction(Toggle toggle)
    {
        if (toggle.isOn)
        {
            PlayerPrefs.SetInt("CustomColorTutorial", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CustomColorTutorial", 0);
        }
    }
}
