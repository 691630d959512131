// The start's HomeScene (both compositions): what the scene file would hold, written in code.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class HomeSceneBuilder
{
    public static void Build()
    {
        MainCamera();
        Events();
        Sounds();
        FadingController fc = Fading();

        GameObject links = Obj("Links");
        links.tag = "Links";
        Links linkHolder = Add<Links>(links);
        linkHolder.links = new[] { "https://example.com/privacy" };
        OpenBrowser browser = Add<OpenBrowser>(Obj("Browser"));
        GameObject loaders = Obj("SceneLoader");
        LoadSceneAsynch asynch = Add<LoadSceneAsynch>(loaders);
        LooadSceneAsync looad = Add<LooadSceneAsync>(loaders);
        LevelLoader levelLoader = Add<LevelLoader>(loaders);
        HomeScene home = Add<HomeScene>(Obj("HomeScene"));

        GameObject canvas = UiCanvas();
        GameObject background = Panel("Background", canvas, 1080, 1920);
        Add<Image>(background);   // the graphic GradationUI colours
        Add<BackGroundEffect>(background);
        Add<IconRotater>(Img("Sun", canvas, Color.yellow, Blank("Sun")).gameObject);
        GameObject decor = Panel("Decor", canvas, 1080, 1920);
        Add<ScreenResolutionSetter>(decor);
        Panel("Star1", decor, 40, 40, 200, 300);
        Panel("Star2", decor, 40, 40, 800, 1500);
        Add<BannerAdjustment>(Panel("BannerSpace", canvas, 1080, 150, 0, 885));

        // The top bar moves down to its ad position while a banner shows.
        GameObject adPosition = Panel("TopPanelAdPosition", canvas, 1080, 120, 0, 650);
        GameObject top = Panel("TopPanel", canvas, 1080, 120, 0, 800);
        Add<GemsPanelAdjustment>(top).AdPosition = adPosition;
        Btn("Privacy", top, () => browser.OpenHTML(linkHolder.links[0]), "Privacy");
        Button sound = Btn("SoundButton", top, home.ToggleMusic);

        // The intro (s1: animators turned on after 0.5 s, sent back by Play; the title stays) and the menu (s2).
        GameObject logo = Img("Logo", canvas, Color.white, Blank("Logo")).gameObject;
        Text title = Txt("Title", canvas, "Coloring Book");
        title.tag = "NotGoBack";
        Button play = Btn("PlayButton", canvas, fc.OnPlay, "Play");
        GameObject menu = Panel("Menu", canvas, 1080, 600, 0, -300);
        Button gallery = Btn("GalleryButton", menu, () => home.LoadScene("Gallery"), "Gallery");
        Btn("LikeButton", menu, fc.Like, "Like");
        Btn("RateButton", menu, fc.Rate, "Rate");
        Btn("MoreAppsButton", menu, () => browser.OpenHTML(MostUsedMethod.Instance.getMoreAppLink()), "MoreApps");
        Btn("FacebookButton", menu, () => browser.OpenHTML(MostUsedMethod.Instance.getlikeUsLink()));
        Btn("ShareButton", menu, () => MostUsedMethod.Instance.shareMethod(), "Share");
        GameObject[] s1 = { logo, title.gameObject, play.gameObject };
        foreach (GameObject go in new[] { logo, title.gameObject, play.gameObject, menu })
            go.AddComponent<Animator>().enabled = false;

        // The home grid: ContentLoader's tiles and promotions, and the ways to the gallery.
        GameObject grid = Panel("HomeGrid", canvas, 1080, 1000, 0, -200);
        PaintPanelAnimation gridAnimation = Add<PaintPanelAnimation>(grid);
        gridAnimation.NormalPosition = new Vector2(0, -200);
        gridAnimation.AnimationVisiblePosition = new Vector2(0, -350);
        Btn("AllPictures", grid, fc.OnGallery);
        Btn("Continue", grid, asynch.LoadGallery);
        Btn("Explore", grid, looad.LoadGallery);
        Btn("Pictures", grid, () => levelLoader.LoadLevel("Gallery"));
        GameObject content = Panel("Content", grid, 1080, 900);
        Add<GridLayoutGroup>(content).cellSize = new Vector2(300, 300);
        ContentLoader loader = Add<ContentLoader>(content);
        loader.AdReference = SamplePrefabs.HomeAdTile;

        LoadingDecision decision = LoadingPanel(canvas, fc);
        loader.PrefabReference = Tile(canvas, fc, decision);

        // The rate prompt, up on the home screen after more than five plays until rated.
        GameObject rate = Panel("RatePanel", canvas, 800, 500, 0, 0, MostUsedMethod.Instance.ShouldShowRate());
        Txt("Question", rate, "Enjoying the game? Rate us!");
        Btn("Yes", rate, () => { MostUsedMethod.Instance.YesRateUs(); rate.SetActive(false); }, "Rate");
        Btn("Later", rate, () => rate.SetActive(false), "Later");

        LocalizationTextUpdate localization = Add<LocalizationTextUpdate>(Obj("Localization"));
        // The texts named by their key in the localization files.
        string[] keys = { "Play", "Gallery", "Like", "Rate", "Share", "MoreApps" };
        localization.allTexts = System.Array.FindAll(canvas.GetComponentsInChildren<Text>(true), t => System.Array.IndexOf(keys, t.name) >= 0);

        Image fadingPanel = FadingPanel(canvas, fc, play, gallery);
        fc.s1 = s1;
        fc.s2 = new[] { menu };

        home.Loading_Image = fadingPanel.transform;
        home.blank_sprite = Blank("blank");
        home.add_Banner_Prefab = SamplePrefabs.Banner;
        home.volumeIcons = new[] { Blank("VolumeOff"), Blank("VolumeOn") };
        home.VolumeIcon = sound.GetComponent<Image>();
    }

    /// <summary>
    /// ContentLoader's picture tile, kept inactive in the scene: its button reaches the scene's FadingController and
    /// resume panel, which a prefab could not. Its persistent calls hand the tile's index (the name ContentLoader gives
    /// each copy) to PassingValues and open the picture through LoadingDecision; Reset clears the saved picture.
    /// </summary>
    static GameObject Tile(GameObject canvas, FadingController fc, LoadingDecision decision)
    {
        GameObject templates = Panel("Templates", canvas, 0, 0, 0, 0, false);
        GameObject tile = Panel("Tile", templates, 300, 300);
        RawImage image = Ui<RawImage>("Image", tile);
        Img("Completed", image.gameObject, Color.green, Blank("Completed"), false);
        Img("Lock", image.gameObject, Color.white, Blank("Lock"), false);
        ChangeImageHandler handler = Add<ChangeImageHandler>(image.gameObject);
        Button open = Add<Button>(image.gameObject);
        Call(open, handler, "PassingValues", null, tile);
        Call(open, fc, "SettingLoadedSpriteName", null, tile);
        Call(open, decision.transform.GetChild(0).gameObject, "SetActive", true);
        Call(open, decision.GetComponent<Image>(), "set_enabled", true);
        Call(open, decision, "set_enabled", true);
        Button reset = Btn("Reset", tile, null, "Reset");
        Call(reset, handler, "ResetTheFilledImage", null, tile);
        return tile;
    }
}
