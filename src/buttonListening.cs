/*
 * Handles taps on main-menu tiles. A tile tagged Ad opens the store page of the app indexed by its
 * texture name and rotates the ad. A picture whose first child is inactive is handed to
 * LoadingDecision and FadingController, shows one of two loading children depending on a saved
 * completion flag, and records a scroll index. Any other picture goes to a rewarded video. On that
 * path, watchVideoAd stores the tile and subscribes rewardedEvent, and RewardVideoAd then saves
 * the unlock and deactivates the tile's first child.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class buttonListening : MonoBehaviour
{
    /*  Called On Main Menu Image Click
     * */
    FadingController FC;
    GameObject LOADING;

    CustomAds custom_ads;
    /// <summary>
    /// Holds the pending Clear coroutine so that a newer message or ad can cancel the delayed hide.
    /// </summary>
    Coroutine clearing;

    void Start()
    {
        FC = GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>();
        LOADING = GameObject.FindGameObjectWithTag("Loading").gameObject;
        custom_ads = FindObjectOfType<CustomAds>();
    }

    public void OnSelectionClick(GameObject CurretlySelected)
    {
        SoundSettings.BeepSound.Play();
        if (CurretlySelected.tag == "Ad")
        {
            Debug.Log("Ad Selected");

            // A texture named like "Ad3" gives index 3; any name that is not "Ad" followed by
            // digits makes int.Parse throw.
            int appIndex = int.Parse(CurretlySelected.GetComponent<RawImage>().texture.name.Replace("Ad", string.Empty));

            openExternalAppsLinks(appIndex);

            custom_ads.switchAds(CurretlySelected);
        }
        else if (CurretlySelected.transform.GetChild(0).gameObject.activeSelf == false)
        {
            LOADING.GetComponent<LoadingDecision>().ShareImage = CurretlySelected.GetComponent<RawImage>().texture as Texture2D;
            LOADING.GetComponent<LoadingDecision>().valueSettings(Convert.ToInt32(CurretlySelected.name), string.Empty);
            FC.SettingLoadedSpriteName(Convert.ToInt32(CurretlySelected.name));
            GlobalValues.SelectedImage = Convert.ToInt32(CurretlySelected.name);
            LOADING.GetComponent<Image>().enabled = true;
            LOADING.GetComponent<LoadingDecision>().enabled = true;


            // If the "Image<name>IsCompleted?=" value equals "Completed", the second loading child
            // is shown; anything else, including a missing key, shows the first.
            if (PlayerPrefs.GetString("Image" + CurretlySelected.name + "IsCompleted?=") == "Completed")
            {
                LOADING.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                LOADING.transform.GetChild(0).gameObject.SetActive(true);
            }

            Debug.Log("Current Image: " + CurretlySelected.name);
            float y = int.Parse(CurretlySelected.name);
            // The math is float. For example, name 10 with adOffset 4 gives 10 + (2.5 + 1) * 2 =
            // 17, so LastScrollIndex becomes Ceil(8.5) = 9.
            y += ((y / custom_ads.adOffset) + 1) * 2;

            GlobalValues.LastScrollIndex = Mathf.CeilToInt(y / 2);
        }
        else
        {
            watchVideoAd(CurretlySelected.gameObject);
        }
    }

    public void rewardedEvent(bool isdone)
    {
        if(isdone == true)
        {
            RewardVideoAd();
        }
        // Unsubscribing inside the handler means each subscription pays out at most once, and only
        // when isdone is true.
        GoogleMobileAdsDemoScript.VideoDone -= rewardedEvent;
    }

    /// <summary>
    /// Set by watchVideoAd and read by RewardVideoAd, so a reward arriving before any watchVideoAd
    /// call finds it null.
    /// </summary>
    GameObject VideoIcon;
    public void watchVideoAd(GameObject ad)
    {
        VideoIcon = ad;
        if (Ads_Script.current.ads.checkIsVideoLoaded() == true || Ads_Script.current.IsInterReady() == true)
        {
            // Subscribed before the ad is shown, so its completion callback reaches rewardedEvent.
            GoogleMobileAdsDemoScript.VideoDone += rewardedEvent;
            Ads_Script.current.ShowRewardedVideoAd();
            GameObject.FindGameObjectWithTag("MessageBox").GetComponent<Image>().enabled = false;
            GameObject.FindGameObjectWithTag("MessageBox").transform.GetChild(0).GetComponent<Text>().enabled = false;
            if (clearing != null) StopCoroutine(clearing);
        }
        else
        {
            // Stopping the earlier Clear keeps it from hiding this new message before the new
            // message's own second has passed.
            if (clearing != null) StopCoroutine(clearing);
            GameObject.FindGameObjectWithTag("MessageBox").GetComponent<Image>().enabled = true;
            GameObject.FindGameObjectWithTag("MessageBox").transform.GetChild(0).GetComponent<Text>().enabled = true;
            clearing = StartCoroutine(Clear());
        }
    }

    IEnumerator Clear()
    {
        yield return new WaitForSeconds(1f);
        GameObject.FindGameObjectWithTag("MessageBox").GetComponent<Image>().enabled = false;
        GameObject.FindGameObjectWithTag("MessageBox").transform.GetChild(0).GetComponent<Text>().enabled = false;
    }

    public void RewardVideoAd()
    {
        // Saves "Unlocked" plus the tile name as 1 and deactivates the first child, which
        // OnSelectionClick then treats as loadable.
        PlayerPrefs.SetInt("Unlocked"+VideoIcon.name, 1);
        VideoIcon.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OnSharing(RawImage image)
    {
        // The as cast gives null for any texture that is not a Texture2D.
        FC.Sharing(image.texture as Texture2D);
    }

    public void openExternalAppsLinks(int appIndex)
    {
        // Builds a store URL from the appUrls entry; an index past the end of appUrls throws.
        Application.OpenURL("market://details?id=" + custom_ads.appUrls[appIndex]);
    }

}
