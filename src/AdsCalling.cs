using UnityEngine;

/// <summary>
/// Base class of the scripts whose buttons show ads (FadingController, ButtonListener,
/// PaintSceneUIScript); the ads themselves go through Ads_Script.current.
/// </summary>
public class AdsCalling : MonoBehaviour {

}
