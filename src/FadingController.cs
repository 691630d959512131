/*
 * Fades a full-screen panel's alpha over about one second in Update and, when a fade ends, calls
 * the method named in CalledFunction through Invoke, so a button can chain a fade into a scene
 * change. Start always fades out from opaque, and on HomeScene or the first scene since launch it
 * plays the s1 intro animations, waits for OnPlay, sends s1 back and then starts s2. The other
 * public methods load scenes, share images, open web pages and show full-screen ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class FadingController : AdsCalling {

    public GameObject FadingPanel;
    /// <summary>
    /// Name of the method invoked on this component when either fade finishes; an empty string
    /// skips the call.
    /// </summary>
    public string CalledFunction;

    public bool FadeIn;
    public bool FadeOut;

    [Space]
    public GameObject[] s1;
    public GameObject[] s2;

    public Button[] interactionOffUI;

    bool playIsClicked;
    bool nextIsClicked;

    /// <summary>
    /// The panel's alpha, going from 0 to 1 on fade in and from 1 to 0 on fade out.
    /// </summary>
    float fadeAlpha;

    /// <summary>
    /// Static, so it survives scene loads: the first Start after launch plays the intro in any
    /// scene, and later ones only in HomeScene.
    /// </summary>
    public static bool NewUse = false;

    void Start()
    {
        Fade_Out();
        if (SceneManager.GetActiveScene().name == "HomeScene" || !NewUse)
        {
            Invoke("ViewScene1", .5f);
            NewUse = true;
        }
        if (SceneManager.GetActiveScene().name == "Gallery")
        {
            // Range with integer bounds excludes the top value, giving 0 to 17.
            GlobalValues.random = UnityEngine.Random.Range(0, 18);
        }
    }

    void Update()
    {
        if (FadeIn)
        {
            // Adding the elapsed seconds makes a fade last about one second at any frame rate; on
            // the last frame alpha can pass 1 slightly.
            fadeAlpha += Time.deltaTime;
            FadingPanel.GetComponent<Image>().color = new Color(FadingPanel.GetComponent<Image>().color.r, FadingPanel.GetComponent<Image>().color.g, FadingPanel.GetComponent<Image>().color.b, fadeAlpha);

            if (fadeAlpha >= 1)
            {
                FadeIn = false;
                if (CalledFunction != string.Empty)
                    Invoke(CalledFunction, 0f);
            }

        }
        if (FadeOut)
        {
            fadeAlpha -= Time.deltaTime;
            FadingPanel.GetComponent<Image>().color = new Color(FadingPanel.GetComponent<Image>().color.r, FadingPanel.GetComponent<Image>().color.g, FadingPanel.GetComponent<Image>().color.b, fadeAlpha);

            if (fadeAlpha <= 0)
            {
                FadeOut = false;
                if (CalledFunction != string.Empty)
                    Invoke(CalledFunction, 0f);
            }
        }
    }

    /// <summary>
    /// Buttons switched off here are not switched back on by this class; null entries are skipped.
    /// </summary>
    public void Fade_In(GameObject BackButton)
    {
        if (BackButton)
            BackButton.GetComponent<Button>().interactable = false;

        foreach (Button x in interactionOffUI)
        {
            if (x)
                x.interactable = false;
        }

        FadingPanel.SetActive(true);
        fadeAlpha = 0;
        FadeIn = true;
    }

    public void Fade_Out()
    {
        FadingPanel.SetActive(true);
        fadeAlpha = 1;
        FadeOut = true;
        // Because Start calls Fade_Out, every scene start with this component clears any brush
        // selection.
        GlobalValues.BrushIsSelected = false;
    }

    public void ViewScene1()
    {
        for (int i = 0; i < s1.Length; i++)
        {
            s1[i].GetComponent<Animator>().enabled = true;
        }
        StartCoroutine(Waiting());
    }

    public void ViewScene2()
    {
        s2[0].GetComponent<Animator>().SetBool("GoBack2", true);
        s1[0].GetComponent<Animator>().SetBool("GoBack2", true);
        Fade_In(null);
    }

    IEnumerator Waiting()
    {
        // WaitWhile checks the flag each frame, so the s1 intro holds until OnPlay is called.
        yield return new WaitWhile(() => playIsClicked == false);
        for (int i = 0; i < s1.Length; i++)
        {
            // Objects tagged NotGoBack stay in place; the half-second wait that follows lets the
            // others start leaving before s2 animates.
            if (s1[i].tag != "NotGoBack")
                s1[i].GetComponent<Animator>().SetBool("GoBack", true);
        }

        yield return new WaitForSeconds(.5f);

        for (int i = 0; i < s2.Length; i++)
        {
            s2[i].GetComponent<Animator>().enabled = true;
        }
    }

    public void OnPlay()
    {
        playIsClicked = true;
    }

    public void OnPaintScene()
    {
        // The prefab is looked up by LoadedSpriteName, so tile 12 from SettingLoadedSpriteName
        // loads PrefabsData/12, and it is kept in a static field so PaintScene can read it after
        // the load.
        PointInitializer.ReferencePrefabGameObject = Resources.Load("PrefabsData/" + GlobalValues.LoadedSpriteName, typeof(GameObject)) as GameObject;
        Ads_Script.current.ShowFullScreenAd();
        Application.LoadLevel("PaintScene");
    }

    public void OnGallery()
    {
        SoundSettings.BeepSound.Play();
        Application.LoadLevel("Gallery");
    }

    public void OnHomeScene()
    {
        SoundSettings.BeepSound.Play();
        Application.LoadLevel("HomeScene"); 
    }

    public void OnCalledFunctionSet(string functionName)
    {
        CalledFunction = functionName;
    }

    public void SettingLoadedSpriteName(int tileNumber)
    {
        GlobalValues.LoadedSpriteName = tileNumber.ToString();
    }

    public void Sharing(Texture2D tex)
    {
        Share.ShareImageToSocialMedia(tex, string.Empty, "Play It You will Love This ... ", string.Empty);
    }

    public void Sharing(Image image)
    {
        Share.ShareImageToSocialMedia(image.sprite.texture, string.Empty, "I made it ... ", string.Empty);
    }

    public void Like()
    {
        SoundSettings.BeepSound.Play();
        Application.OpenURL("https://social.example/studio-page");
    }

    public void Rate()
    {
        SoundSettings.BeepSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void showAd()
    {
        Ads_Script.current.ShowFullScreenAd();
    }
}
