// The home screen, run through the start's builders and commands.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// The intro is judged by which animators are enabled.
    /// </summary>
    static bool AnimatorOn(string path) { return Game.Find<Animator>(path).enabled; }

    static Vector2 Pos(string path) { return Game.Find<RectTransform>(path).anchoredPosition; }

    // The fade clears, the intro starts after 0.5 s, Play sends it back and brings in the menu.
    [Fact]
    public void OpeningFadesInTheIntroAndPlayBringsTheMenu()
    {
        Game.Start();
        // The logo animator is off after 20 frames and on after 30, which brackets the intro's
        // delay.
        Game.Run("frames 20");
        Assert.False(AnimatorOn("Canvas/Logo"));
        Game.Run("frames 10");
        // By then the fading panel is at most half opaque.
        Assert.True(Game.Find<Image>("Canvas/FadingPanel").color.a <= 0.5f);
        Assert.True(AnimatorOn("Canvas/Logo") && AnimatorOn("Canvas/PlayButton") && AnimatorOn("Canvas/Title"));
        Assert.False(AnimatorOn("Canvas/Menu"));

        Game.Run("click Canvas/PlayButton", "frames 30");
        // Play sets GoBack on the animators that take it.
        Assert.True(Game.Find<Animator>("Canvas/Logo").GetBool("GoBack"));
        Assert.False(Game.Find<Animator>("Canvas/Title").GetBool("GoBack"));   // tagged NotGoBack
        Assert.True(AnimatorOn("Canvas/Menu"));
        // 30 frames after Play the fade is fully clear.
        Assert.True(Game.Find<Image>("Canvas/FadingPanel").color.a <= 0f);
        Assert.Equal("Rate Us", Game.Find<Text>("Canvas/Menu/RateButton/Rate").text);

        // The background's colours move, the sun turns, the decor is placed at the screen's corner.
        Assert.NotEqual(Color.white, Game.Find<Image>("Canvas/Background").color);
        // The sun has turned away from the identity rotation.
        Assert.NotEqual(Quaternion.identity, Game.Find("Canvas/Sun").transform.localRotation);
        // (-540, -960) is half of the 1080 x 1920 screen that the tests tap on, with the sign
        // reversed.
        Assert.Equal(new Vector2(-540, -960), Pos("Canvas/Decor"));
        // The decor's child Star2 stays at its parent's origin.
        Assert.Equal(Vector2.zero, Pos("Canvas/Decor/Star2"));
    }

    // The banner: one per run, kept with one Links holder across scenes; the panels follow its flags.
    [Fact]
    public void BannerIsCreatedOncePerRunAndPanelsMakeRoomForIt()
    {
        Game.Start();
        Game.Run("frames 5");
        // Five frames are enough for the banner to load and show.
        Assert.True(Ads_Script.IsBanner_Loaded && Ads_Script.Banner_Shown);
        // With the banner: BannerSpace 275 high, TopPanel at TopPanelAdPosition's place, HomeGrid
        // at y -350. Without it (below): 150 and -200.
        Assert.Equal(275f, Game.Find<RectTransform>("Canvas/BannerSpace").sizeDelta.y);
        Assert.Equal(Game.Find("Canvas/TopPanelAdPosition").transform.localPosition, Game.Find("Canvas/TopPanel").transform.localPosition);
        Assert.Equal(new Vector2(0, -350), (Vector2)Game.Find("Canvas/HomeGrid").transform.localPosition);

        // Goes to the gallery and back home, and HomeScene must exist again.
        Game.Run("click Canvas/HomeGrid/Pictures", "frames 5", "click Canvas/Header/HomeButton", "frames 5");
        Assert.True(Game.Printed("SCENE Gallery") && Game.Find("HomeScene") != null);
        // One Ads_Script, one Links-tagged object and one banner log line show that the return
        // duplicated nothing.
        Assert.Single(Object.FindObjectsOfType<Ads_Script>());
        Assert.Single(GameObject.FindGameObjectsWithTag("Links"));
        Assert.Single(Host.Lines, l => l.StartsWith("Ad: banner"));

        // Ads removed: the banner goes and the panels go back.
        GlobalValues.removeAds = 1;
        // removeAds is set while running; within 3 frames the banner is reported hidden and the
        // layout returns.
        Game.Run("frames 3");
        Assert.True(Game.Printed("hidden"));
        Assert.Equal(150f, Game.Find<RectTransform>("Canvas/BannerSpace").sizeDelta.y);
        Assert.Equal(new Vector2(0, -200), (Vector2)Game.Find("Canvas/HomeGrid").transform.localPosition);
    }

    [Theory]
    [InlineData(SystemLanguage.Russian, "Играть", "Оценить")]
    [InlineData(SystemLanguage.Portuguese, "Jogar", "Avaliar")]
    [InlineData(SystemLanguage.German, "Play", "Rate Us")]
    public void TextsFollowTheDeviceLanguageWithEnglishForOthers(SystemLanguage language, string play, string rate)
    {
        Game.Start();
        // German has no text of its own, so it expects English. The language is set after
        // Game.Start, and the scene is loaded again so that it applies.
        Host.Language = language;
        Game.Run("scene HomeScene");
        Assert.Equal(play, Game.Find<Text>("Canvas/PlayButton/Play").text);
        Assert.Equal(rate, Game.Find<Text>("Canvas/Menu/RateButton/Rate").text);
    }

    [Fact]
    public void SoundToggleFlipsVolumeBetweenHalfAndZero()
    {
        Game.Start();
        // The 0.5 default in GetFloat applies only to a missing key, so the 0 it returns must have
        // been stored.
        Game.Run("click Canvas/TopPanel/SoundButton", "scene HomeScene"); // off, then the home screen anew
        Assert.Equal(0f, PlayerPrefs.GetFloat("Volume", 0.5f));
        Assert.Equal(0f, SoundSettings.BGSound.volume);
        Assert.Equal(0f, SoundSettings.SuccessSound.volume);
        Assert.Equal("VolumeOff", Game.Find<Image>("Canvas/TopPanel/SoundButton").sprite.name);
        Game.Run("click Canvas/TopPanel/SoundButton");
        // Turning sound on again sets the sounds to 0.5 and the button sprite to VolumeOn.
        Assert.Equal(0.5f, SoundSettings.BeepSound.volume);
        Assert.Equal(0.5f, SoundSettings.SuccessSound.volume);
        Assert.Equal("VolumeOn", Game.Find<Image>("Canvas/TopPanel/SoundButton").sprite.name);

        // Any other stored volume counts as off: the toggle turns it on.
        PlayerPrefs.SetFloat("Volume", 0.3f);
        // 0.3 is neither 0.5 nor 0, so the toggle takes it as off and stores 0.5.
        Game.Run("click Canvas/TopPanel/SoundButton");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume"));
    }

    // Each way to the gallery.
    [Theory]
    [InlineData("Canvas/Menu/GalleryButton")]
    [InlineData("Canvas/HomeGrid/AllPictures")]
    [InlineData("Canvas/HomeGrid/Continue")]
    [InlineData("Canvas/HomeGrid/Explore")]
    [InlineData("Canvas/HomeGrid/Pictures")]
    public void EachWayToTheGalleryLoadsIt(string button)
    {
        Game.Start();
        // Play comes first, and the menu and grid come in before the gallery button is clicked.
        Game.Run("frames 30", "click Canvas/PlayButton", "frames 30", "click " + button, "frames 3");
        Assert.True(Game.Printed("SCENE Gallery"));
        // PrefabReference is present in the non-classic gallery.
        Assert.NotNull(Game.Find("PrefabReference"));
    }

    // HomeScene.LoadScene sends the menu and the logo off and starts the fade.
    [Fact]
    public void GalleryButtonSendsTheMenuBackAndFades()
    {
        Game.Start();
        var menu = Game.Find<Animator>("Canvas/Menu");
        var logo = Game.Find<Animator>("Canvas/Logo");
        var fc = Game.Find<FadingController>("FadingController");
        // Calls LoadScene directly, with no click and no frame run, so the asserts see its
        // immediate effects.
        Game.Find<HomeScene>("HomeScene").LoadScene("Gallery");
        Assert.True(menu.GetBool("GoBack2") && logo.GetBool("GoBack2") && fc.FadeIn);
        // It also disables the gallery button.
        Assert.False(Game.Find<Button>("Canvas/Menu/GalleryButton").interactable);
    }

    // The URL that reaches the phone.
    [Fact]
    public void OutLinksOpenTheirUrls()
    {
        Game.Start();
        // Five of the six buttons open URLs; ShareButton sends an intent.
        Game.Run("frames 30", "click Canvas/PlayButton", "frames 30", "click Canvas/Menu/LikeButton", "click Canvas/Menu/RateButton",
            "click Canvas/Menu/MoreAppsButton", "click Canvas/Menu/FacebookButton", "click Canvas/TopPanel/Privacy", "click Canvas/Menu/ShareButton");
        // OpenedUrls keeps click order: Like, Rate, More Apps, Facebook, Privacy.
        Assert.Equal(new[] {
            "https://social.example/studio-page",
            "https://play.google.com/store/apps/details?id=com.example.coloringbook",
            "http://play.google.com/store/search?q=pub:Example+Games",
            "https://www.facebook.com/example-page-000000000000000/",
            "https://example.com/privacy" }, Host.OpenedUrls);
        // The share text holds a literal backslash-n (the C# "\\n") before the store link.
        Assert.Contains("This Game is Awsome Play it.\\nhttps://play.google.com/store/apps/details?id=com.example.coloringbook", Host.Intents.Single());
    }

    // The rate prompt: after more than five plays, until rated.
    [Theory]
    [InlineData(5, 0, false)]
    [InlineData(6, 0, true)]
    [InlineData(6, 1, false)]
    public void RatePromptShowsAfterFivePlaysUntilRated(int plays, int rated, bool shows)
    {
        // The panel needs gpcount above 5 and israted1 at 0: 5 plays, or 1 for rated, keep it
        // hidden.
        Game.Start();
        PlayerPrefs.SetInt("gpcount", plays);
        PlayerPrefs.SetInt("israted1", rated);
        Game.Run("scene HomeScene");
        Assert.Equal(shows, Game.Find("Canvas/RatePanel").activeSelf);
        if (!shows) return;
        // Yes opens the store page once, stores israted1 = 1 and closes the panel.
        Game.Run("click Canvas/RatePanel/Yes");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.coloringbook", Host.OpenedUrls.Single());
        Assert.Equal(1, PlayerPrefs.GetInt("israted1"));
        Assert.False(Game.Find("Canvas/RatePanel").activeSelf);
    }

    // The grid, its locks and promotions, the saved thumbnail with its badge, and Reset.
    [Fact]
    public void HomeGridShowsTilesPromotionsLocksAndSavedThumbnails()
    {
        Game.Start();
        byte[] png = Build.BlankTex("saved", Color.red).EncodeToPNG();
        // Picture 5 gets a red small image and a red full image, and is marked completed; 50 is
        // unlocked by its key.
        Directory.CreateDirectory(Path.Combine(Host.DataPath, "SmallImages"));
        File.WriteAllBytes(Path.Combine(Host.DataPath, "SmallImages", "ImageName=5"), png);
        File.WriteAllBytes(Path.Combine(Host.DataPath, "ImageName=5"), png);
        PlayerPrefs.SetString("Image5IsCompleted?=", "Completed");
        PlayerPrefs.SetInt("Unlocked50", 1);
        // Reloads HomeScene so the saved files and keys are read, then gives the grid 120 frames
        // to fill.
        Game.Run("scene HomeScene", "frames 120");

        Transform content = Game.Find("Canvas/HomeGrid/Content").transform;
        string[] names = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).name).ToArray();
        // 108 children: 88 pictures and 20 promotions.
        Assert.Equal(108, names.Length);
        int[] adPlaces = Enumerable.Range(0, 108).Where(i => names[i] == "Ad").ToArray();
        // Promotions take the last two places in every ten: 8, 9, 18, 19 and so on up to 98, 99.
        Assert.Equal(Enumerable.Range(0, 10).SelectMany(p => new[] { p * 10 + 8, p * 10 + 9 }), adPlaces);
        // 20 promotions counted, and their textures are named "1" to "20" in place order.
        Assert.Equal(20, GlobalValues.lastLoadedAd);
        Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), adPlaces.Select(i => content.GetChild(i).GetChild(0).GetComponent<RawImage>().texture?.name));

        // Reads the Lock child of the grid item named i.
        bool Locked(int i) { return Game.Find("Canvas/HomeGrid/Content/" + i + "/Image/Lock").activeSelf; }
        // 47 is open and 50 is open through its key; 48 and 87 are locked.
        Assert.False(Locked(47) || Locked(50));
        Assert.True(Locked(48) && Locked(87));
        // Item 5 shows its saved red image and its Completed badge; item 6, never saved, shows its
        // bundled texture "6" and no badge.
        Assert.Equal(Color.red, ((Texture2D)Game.Find<RawImage>("Canvas/HomeGrid/Content/5/Image").texture).GetPixel(0, 0));
        Assert.True(Game.Find("Canvas/HomeGrid/Content/5/Image/Completed").activeSelf);
        Assert.Equal("6", Game.Find<RawImage>("Canvas/HomeGrid/Content/6/Image").texture.name);
        Assert.False(Game.Find("Canvas/HomeGrid/Content/6/Image/Completed").activeSelf);

        // Reset deletes the full saved image and empties the completed flag.
        Game.Run("click Canvas/HomeGrid/Content/5/Reset");
        Assert.False(File.Exists(Path.Combine(Host.DataPath, "ImageName=5")));
        Assert.Equal("", PlayerPrefs.GetString("Image5IsCompleted?="));
    }

    // A tile hands its number on and opens the picture.
    [Fact]
    public void TileOpensItsPicture()
    {
        Game.Start();
        // 20 frames let the grid exist before tile 3's image is clicked.
        Game.Run("frames 20", "click Canvas/HomeGrid/Content/3/Image", "frames 60");
        Assert.Equal("3", GlobalValues.LoadedSpriteName);
        Assert.True(Game.Printed("SCENE PaintScene"));
    }

    // The back key quits.
    [Theory]
    [InlineData(false, "HomeScene")]
    [InlineData(false, "Gallery")]   // PrefabReference
    [InlineData(true, "Gallery")]    // GalleryScene
    public void EscapeQuits(bool classic, string scene)
    {
        // Game.Start takes the classic flag and the starting scene.
        Game.Start(classic, scene);
        Assert.False(Host.QuitRequested);
        // In each of the three setups, Escape requests a quit and logs QUIT.
        Game.Run("key Escape");
        Assert.True(Host.QuitRequested && Game.Printed("QUIT"));
    }
}
