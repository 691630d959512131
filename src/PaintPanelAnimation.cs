/*
 * Every frame snaps the panel's local position to one of two set positions, following the ad
 * banner flag.
 */
using UnityEngine;

public class PaintPanelAnimation : MonoBehaviour {

	public Vector2 NormalPosition;
	public Vector2 AnimationVisiblePosition;
	public bool isBannerVisible;

	void Update () {
		if( Ads_Script.Banner_Shown ){
			this.transform.localPosition = AnimationVisiblePosition;
		}else{
			this.transform.localPosition = NormalPosition;
		}

	}
}
