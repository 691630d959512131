/*
 * Drives the gallery through Game.Start and scripted Game.Run commands, then checks the result
 * through scene lookups, PlayerPrefs, GlobalValues, saved files and the Host's recorded output.
 * Most tests start with ToGallery. ScrollTo then moves the scroller so that the cells they need,
 * named "Cell N", exist before they are looked up by path. PlayerPrefs, GlobalValues fields and
 * files under persistentDataPath are shared by every step, so each test sets what it needs after
 * Game.Start and before the click that reads it.
 */
using System.IO;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GalleryTests
{
    /// <summary>
    /// Path prefix of the list's cells; a tile path adds "Cell &lt;row&gt;/Slot&lt;1 or
    /// 2&gt;/&lt;number&gt;", so row 137 holds pictures 218 in Slot1 and 219 in Slot2.
    /// </summary>
    const string List = "Canvas/ScrollPanel/Scroller/Container/";

    // Home -> Gallery, with every thumbnail loaded (one a frame); the list jumps to row 137 on a first run.
    static void ToGallery(bool classic = false)
    {
        Game.Start(classic);
        // The thumbnail test finds loading still running after 100 frames and finished after 100 +
        // 230, so 330 frames leaves the list ready.
        Game.Run("click Canvas/Menu/GalleryButton", "frames 330");
    }

    /// <summary>
    /// Assumes every row is 300 units tall, so ScrollTo(137) sets 41100; a large row such as 1000
    /// is used to bring the last rows, 196 to 199, into view.
    /// </summary>
    static void ScrollTo(int row) { Game.Find<EnhancedScroller>("Canvas/ScrollPanel/Scroller").ScrollPosition = row * 300f; }

    static void SavePng(string file, Color color)
    {
        // Makes the parent folder first, because WriteAllBytes throws when it is missing; this
        // matters for the SmallImages subfolder.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The PNG comes from a Build.BlankTex texture in the given colour, which the thumbnail
        // test reads back at pixel (0, 0).
        File.WriteAllBytes(file, Build.BlankTex("x", color).EncodeToPNG());
    }

    /// <summary>
    /// The cast expects a Texture2D on the tile's RawImage; tests compare its name with a picture
    /// number or with "&lt;n&gt;Ad".
    /// </summary>
    static Texture2D Tex(string path) { return (Texture2D)Game.Find<RawImage>(path).texture; }

    // Picture 218 opened from the list, one region painted, Back: saved; the gallery then shows row 137 again.
    static void PaintPicture218()
    {
        ToGallery();
        // Clicking number 0 twice and then Default enables painting, and tap 540 960 is the screen
        // centre, which Tap(500, 500) in PaintByNumberTests also gives.
        Game.Run("click " + List + "Cell 137/Slot1/218", "frames 100", "click Canvas/ColorsPanel/Content/0",
            "click Canvas/ColorsPanel/Content/0", "click Canvas/ColorSelectionPanel/Default", "tap 540 960", "click Canvas/Header/Back", "frames 100");
        // Puts row 137 in view so that callers can click Cell 137 again, wherever the list came
        // back to.
        ScrollTo(137);
    }

    /// <summary>
    /// Reads texture pixel (500, 500), the pixel under the central tap in the default view, so a
    /// caller can see whether that paint survived.
    /// </summary>
    static Color DrawingCentre() { return ((Texture2D)Game.Find<Renderer>("Drawing").material.mainTexture).GetPixel(500, 500); }

    [Fact]
    public void ThumbnailsLoadOncePerRunFromSmallThenFullThenBundled()
    {
        Game.Start();
        string data = Application.persistentDataPath;
        // Picture 200 gets a red small image and a green full image, 201 only a blue full image,
        // and 319 nothing, so the three sources can be told apart.
        SavePng(Path.Combine(data, "SmallImages", "ImageName=200"), Color.red);
        SavePng(Path.Combine(data, "ImageName=200"), Color.green);
        SavePng(Path.Combine(data, "ImageName=201"), Color.blue);
        Game.Run("click Canvas/Menu/GalleryButton", "frames 100");
        // After 100 frames the loader still covers the list, with a partial fill.
        Assert.True(Game.Find("Canvas/Loader").activeSelf);
        float fill = Game.Find<Image>("Canvas/Loader/Progress").fillAmount;
        Assert.InRange(fill, 0.3f, 0.7f);
        Assert.False(Game.Find("Canvas/ScrollPanel").activeSelf);
        Game.Run("frames 230");
        Assert.False(Game.Find("Canvas/Loader").activeSelf);
        Assert.True(Game.Find("Canvas/ScrollPanel").activeSelf && Game.Find("Canvas/Featured").activeSelf);
        // AllImages.tex is indexed by picture number: 200 reads red (small wins over full), 201
        // blue (full), 319 is the bundled texture named "319".
        Texture2D[] tex = Object.FindObjectOfType<AllImages>().tex;
        Assert.Equal(Color.red, tex[200].GetPixel(0, 0));
        Assert.Equal(Color.blue, tex[201].GetPixel(0, 0));
        Assert.Equal("319", tex[319].name);
        // A second visit shows the panels at once.
        Game.Run("click Canvas/Header/HomeButton", "frames 60", "click Canvas/Menu/GalleryButton", "frames 1");
        // After a single frame the loader is already off, so the thumbnails are not loaded a
        // second time.
        Assert.False(Game.Find("Canvas/Loader").activeSelf);
        Assert.True(Game.Find("Canvas/ScrollPanel").activeSelf);
    }

    [Fact]
    public void ListShowsPicturesAdRowsAndJumpsToRow137ThenToTheLastScrollIndex()
    {
        ToGallery();
        // The first visit is expected to leave JumpToComplex at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("JumpToComplex"));
        GameObject first = Game.Find(List + "Cell 137/Slot1/218");
        Assert.Equal("NormalCell", first.tag);
        // Two pictures per row: 218/219 in row 137 up to 222/223 in row 139. Row 140 is a
        // promotion row, so row 141 starts at 224 and not at 226.
        Assert.Equal("218", Tex(List + "Cell 137/Slot1/218").name);
        Assert.Equal("219", Tex(List + "Cell 137/Slot2/219").name);
        Assert.Equal("224", Tex(List + "Cell 141/Slot1/224").name);
        // Row 140 holds slots 280 and 281: promotions, each keeping what it first showed.
        string ad = Tex(List + "Cell 140/Slot1/280").name;
        Assert.Equal("Ad", Game.Find(List + "Cell 140/Slot1/280").tag);
        // A promotion's texture is named as one digit from 0 to 4 followed by "Ad".
        Assert.Matches("^[0-4]Ad$", ad);
        // Scrolling to row 0 and back rebuilds the cell, and the same name must come back.
        ScrollTo(0);
        ScrollTo(137);
        Assert.Equal(ad, Tex(List + "Cell 140/Slot1/280").name);
        Assert.False(Game.Find(List + "Cell 137/Slot1/218/Lock").activeSelf);

        // A stored LastScrollIndex takes the place of the first-run jump, so the return visit
        // builds Cell 60 and not Cell 137.
        GlobalValues.LastScrollIndex = 60;
        Game.Run("click Canvas/Header/HomeButton", "frames 60", "click Canvas/Menu/GalleryButton", "frames 3");
        Assert.NotNull(Game.Find(List + "Cell 60"));
        Assert.Null(Game.Find(List + "Cell 137"));
    }

    [Theory]
    [InlineData(0, new[] { 312, 314, 316, 317, 318, 319 })]
    [InlineData(1, new int[0])]
    public void PicturesPast310AreLockedUnlessUnlockedOrAdsRemoved(int removeAds, int[] locked)
    {
        ToGallery();
        // 313 and 315 are unlocked by their keys, which leaves 312, 314, 316, 317, 318 and 319
        // locked when removeAds is 0, and none locked when it is 1.
        PlayerPrefs.SetInt("Unlocked313", 1);
        PlayerPrefs.SetInt("Unlocked315", 1);
        GlobalValues.removeAds = removeAds;
        // Sets removeAds before scrolling, so the cells built by the scroll show the new state.
        ScrollTo(1000);
        for (int p = 312; p <= 319; p++)
        {
            // Rows hold two pictures from 312 in row 196: picture 317 gives row 196 + 5 / 2 = 198
            // and Slot 317 % 2 + 1 = 2.
            int row = 196 + (p - 312) / 2;
            string lockPath = List + "Cell " + row + "/Slot" + (p % 2 + 1) + "/" + p + "/Lock";
            // A Lock child is active exactly when its picture is in the expected list.
            Assert.Equal(System.Array.IndexOf(locked, p) >= 0, Game.Find(lockPath).activeSelf);
        }
        // Picture 310, in row 194 Slot1, shows no lock even with ads on.
        ScrollTo(194);
        Assert.False(Game.Find(List + "Cell 194/Slot1/310/Lock").activeSelf);
    }

    [Fact]
    public void TapOnPromotionOpensStoreAndSwitchesIt()
    {
        ToGallery();
        string tile = List + "Cell 140/Slot2/281";
        for (int i = 0; i < 3; i++)
        {
            string shown = Tex(tile).name;
            // Strips "Ad" to get the shown index n; the tap must log a store URL that ends in n +
            // 1, so "2Ad" gives 3.
            int n = int.Parse(shown.Replace("Ad", ""));
            Game.Run("click " + tile);
            // FindLast picks the URL line logged by this tap, not one from an earlier pass of the
            // loop.
            Assert.Equal("URL market://details?id=com.example.app" + (n + 1), Host.Lines.FindLast(l => l.StartsWith("URL")));
            Assert.NotEqual(shown, Tex(tile).name);
            // CustomAds.DisplayAdsIndex holds, per slot number (here 281), the index that the tile
            // now shows.
            Assert.Equal(Tex(tile).name, Object.FindObjectOfType<CustomAds>().DisplayAdsIndex[281] + "Ad");
        }
    }

    [Fact]
    public void TapOnPictureNeverEditedOpensItInThePaintScene()
    {
        ToGallery();
        // Picture 221 sits in row 138 Slot2; 60 frames cover the scene change.
        Game.Run("click " + List + "Cell 138/Slot2/221", "frames 60");
        Assert.Equal("221", GlobalValues.LoadedSpriteName);
        Assert.Equal(221, GlobalValues.SelectedImage);
        Assert.Equal("PaintScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Game.Find("Drawing"));
        // The next gallery visit jumps to the recorded row.
        int row = GlobalValues.LastScrollIndex;
        Assert.InRange(row, 125, 138);
        // Coming back with the scene command must build that row's cell.
        Game.Run("scene Gallery");
        Assert.NotNull(Game.Find(List + "Cell " + row));
    }

    [Theory]
    [InlineData("Completed", "CompletedDecision")]
    [InlineData("", "Decision")]
    public void TapOnEditedPictureAsksWhichPanelByCompletion(string completed, string panel)
    {
        ToGallery();
        // The edited flag sends the tap to a decision panel; the completed flag's value picks
        // which one: "Completed" gives CompletedDecision, an empty string gives Decision.
        PlayerPrefs.SetString("219IsEdited?", "Yes");
        PlayerPrefs.SetString("Image219IsCompleted?=", completed);
        Game.Run("click " + List + "Cell 137/Slot2/219", "frames 60");
        // The panel opens under Canvas/Loading while the gallery scene stays active.
        Assert.True(Game.Find("Canvas/Loading/" + panel).activeSelf);
        Assert.Equal("Gallery", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TapOnLockedPictureUnlocksOnRewardElseShowsMessageForOneSecond(bool offline)
    {
        ToGallery();
        // Offline, the ads the service had filled are gone and new requests do not fill.
        GoogleMobileAdsDemoScript.Offline = offline;
        // Requests both ad types after setting Offline, so whether they fill follows the flag.
        Ads_Script.current.ads.RequestRewardedVideo(MostUsedMethod.Instance.getAdmobVideoId());
        Ads_Script.current.ads.RequestInterstitial(MostUsedMethod.Instance.getAdmobInterId());
        ScrollTo(1000);
        // Picture 314 is row 196 + 2 / 2 = 197, Slot 314 % 2 + 1 = 1, locked because ads are on.
        string tile = List + "Cell 197/Slot1/314";
        Game.Run("click " + tile);
        // Online the rewarded video plays and unlocks 314; offline the key stays 0, the lock stays
        // and the message box shows.
        Assert.Equal(offline ? 0 : 1, PlayerPrefs.GetInt("Unlocked314"));
        Assert.Equal(offline, Game.Find(tile + "/Lock").activeSelf);
        Assert.Equal(offline, Game.Find<Image>("Canvas/MessageBox").enabled);
        Assert.Equal(offline, Game.Find<Text>("Canvas/MessageBox/Message").enabled);
        Assert.Equal(!offline, Game.Printed("Ad: rewarded video"));
        // After 50 more frames the message box is off again and the gallery is still active.
        Game.Run("frames 50");
        Assert.False(Game.Find<Image>("Canvas/MessageBox").enabled);
        Assert.Equal("Gallery", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("Yes")]
    [InlineData("No")]
    [InlineData("Share")]
    public void EditedPictureContinuesRestartsOrShares(string choice)
    {
        PaintPicture218();
        // PaintPicture218 must leave the full picture saved under this name.
        string saved = Path.Combine(Application.persistentDataPath, "ImageName=218");
        Assert.True(File.Exists(saved));
        // The edited tile opens the Decision panel, where Yes, No or Share is clicked.
        Game.Run("click " + List + "Cell 137/Slot1/218", "click Canvas/Loading/Decision/" + choice, "frames 100");
        // Share must log an intent naming ScreenShoot.png and write that file to the data folder;
        // the paint checks below do not apply to it.
        if (choice == "Share")
        {
            Assert.True(Game.Printed("INTENT") && Game.Printed("ScreenShoot.png"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ScreenShoot.png")));
            return;
        }
        Assert.Equal("PaintScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Color centre = DrawingCentre();
        // Red is judged loosely, r above 0.8 and g below 0.4, and not by exact value.
        bool red = centre.r > 0.8f && centre.g < 0.4f;
        // Yes keeps the paint, the saved file and the edited flag "Yes"; No starts again: the
        // centre is not red, the file is gone and the flag reads "No".
        Assert.Equal(choice == "Yes", red);
        Assert.Equal(choice == "Yes", File.Exists(saved));
        Assert.Equal(choice == "Yes" ? "Yes" : "No", PlayerPrefs.GetString("218IsEdited?"));
    }

    [Fact]
    public void ShareAndNoWithoutSavedPictureChangeNothing()
    {
        ToGallery();
        // The edited flag is set without any saved picture behind it.
        PlayerPrefs.SetString("219IsEdited?", "Yes");
        Game.Run("click " + List + "Cell 137/Slot2/219", "click Canvas/Loading/Decision/Share");
        // With nothing saved, Share logs no intent.
        Assert.False(Game.Printed("INTENT"));
        // No still opens the paint scene but leaves the flag at "Yes".
        Game.Run("click Canvas/Loading/Decision/No", "frames 100");
        Assert.Equal("PaintScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("Yes", PlayerPrefs.GetString("219IsEdited?"));
    }

    [Fact]
    public void ClassicGalleryListsNineTilesThenMoreAndOpensTheFreePaintScene()
    {
        Game.Start(true);
        Game.Run("click Canvas/Menu/GalleryButton", "frames 2");
        // After 2 frames only 9 children exist; 10 more frames fill the list up to
        // SamplePictures.ClassicCount.
        Assert.Equal(9, Game.Find("Canvas/List").transform.childCount);
        Game.Run("frames 10");
        Transform list = Game.Find("Canvas/List").transform;
        Assert.Equal(SamplePictures.ClassicCount, list.childCount);
        // Children are named by index, and Child11 shows sprite "Picture (11)".
        Assert.Equal("Picture (11)", Game.Find<Image>("Canvas/List/Child11/Picture").sprite.name);
        Game.Run("click Canvas/List/Child10");
        Assert.Equal("Picture (10)", GlobalValues.LoadedSpriteName);
        Assert.Equal("Picture (10)", GlobalValues.currentImage.name);
        Assert.True(Game.Printed("SCENE PaintScene"));
        // The classic paint scene shows the chosen sprite on Painting/Border.
        Assert.Equal("Picture (10)", Game.Find<SpriteRenderer>("Painting/Border").sprite.name);
        // In the classic gallery, BackButton leads to HomeScene.
        Game.Run("scene Gallery", "click Canvas/Header/BackButton");
        Assert.Equal("HomeScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GridTileOpensItsPictureUnlessItsColumnIsAMultipleOf5()
    {
        ToGallery();
        // The tile in column 5 shows no interstitial and stays in the gallery.
        Game.Run("click Canvas/Featured/5/Tile1", "frames 60");
        Assert.Equal("Gallery", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Game.Printed("interstitial"));
        // The tile in column 6 shows an interstitial first and after 60 frames opens picture "13".
        Game.Run("click Canvas/Featured/6/Tile1");
        Assert.True(Game.Printed("Ad: interstitial"));
        Game.Run("frames 60");
        Assert.Equal("13", GlobalValues.LoadedSpriteName);
        Assert.Equal("PaintScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Game.Find("Drawing"));
    }
}
