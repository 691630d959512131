/*
 * Static events let any script raise or listen for a correct colour, a finished single colour
 * (passed its key) or an ad appearing, each raised through its matching static method.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

    public delegate void EventAction();
    public static event EventAction CorrectColor;

    public delegate void ColorButtonAction(string key);
    public static event ColorButtonAction SingleColorComplete;

    public static event EventAction AdAppeared;

    public static void CheckImage()
    {
        CorrectColor();
    }
    public static void adAppearedEvent()
    {
       AdAppeared();
    }
    public static void SingleColorCompleteEvent(string key)
    {
        SingleColorComplete(key);
    }
}
