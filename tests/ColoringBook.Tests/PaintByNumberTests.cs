// Paint by number (PaintScene, default composition): the sample picture's 5 numbers hold 3, 2, 2, 2, 3 labels.
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintByNumberTests
{
    /// <summary>
    /// Gallery tile for picture 222, in row 139, Slot1.
    /// </summary>
    const string Cell = "Canvas/ScrollPanel/Scroller/Container/Cell 139/Slot1/222";
    /// <summary>
    /// HintCount shows the hints left. Percentage shows painted labels out of the picture's 12 (3 +
    /// 2 + 2 + 2 + 3), so 1 gives 8%, 3 gives 25%, 4 gives 33% and 6 gives 50%.
    /// </summary>
    const string Hints = "Canvas/Header/Hint/HintCount", Percent = "Canvas/Header/Percentage";
    // The tutorial's way out: the chosen number again opens the colour panel, whose Default enables painting.
    static string[] Close => new[] { "click Canvas/ColorsPanel/Content/" + ButtonListener.SelectedButton.transform.GetSiblingIndex(), "click Canvas/ColorSelectionPanel/Default" };
    // Each number's label pixels on the 1000 x 1000 canvas.
    static readonly int[][][] Labels =
    {
        new[] { new[] { 168, 168 }, new[] { 500, 500 }, new[] { 831, 831 } },
        new[] { new[] { 500, 168 }, new[] { 168, 831 } },
        new[] { new[] { 831, 168 }, new[] { 168, 500 } },
        new[] { new[] { 831, 500 }, new[] { 500, 831 } },
        new[] { new[] { 283, 283 }, new[] { 615, 615 }, new[] { 946, 946 } },
    };

    // As the gallery's FadingController.OnPaintScene does before loading the scene.
    static void Open(System.Action before = null)
    {
        // before runs after Game.Start and before the scene loads, so PlayerPrefs it sets are in
        // place when PaintScene starts.
        Game.Start();
        before?.Invoke();
        GlobalValues.LoadedSpriteName = "7";
        // Hands picture 7's prefab to PointInitializer, as the gallery does.
        PointInitializer.ReferencePrefabGameObject = Resources.Load("PrefabsData/7", typeof(GameObject)) as GameObject;
        Game.Run("scene PaintScene", "frames 5");
    }

    // The default view maps texture pixel (x, y) to this screen point.
    static string Tap(int x, int y) => $"tap {((x - 500) / 1125f + 0.5f) * 1080f:0} {((y - 500) / 2000f + 0.5f) * 1920f:0}";

    /// <summary>
    /// Close is a property, so it reads ButtonListener.SelectedButton each time and reopens
    /// whichever number is chosen then. Tap(168, 168) gives ((168 - 500) / 1125 + 0.5) × 1080 ≈ 221
    /// and ((168 - 500) / 2000 + 0.5) × 1920 ≈ 641.
    /// </summary>
    static void Choose(int number) { Game.Run("click Canvas/ColorsPanel/Content/" + number); Game.Run(Close); }

    /// <summary>
    /// Taps every label of the number with 5 frames between taps, then waits 5 more frames.
    /// </summary>
    static void PaintAll(int number)
    {
        foreach (int[] p in Labels[number]) Game.Run(Tap(p[0], p[1]), "frames 5");
        Game.Run("frames 5");
    }

    /// <summary>
    /// Color32 compares exact bytes, which is why the asserts use it.
    /// </summary>
    static Color32 Pixel(int x, int y) => (Color32)((Texture2D)Game.Find("Drawing").GetComponent<MeshRenderer>().material.mainTexture).GetPixel(x, y);
    /// <summary>
    /// The Drawing's first child, the picture clone, holds one group per number, and each group's
    /// first child is the label text.
    /// </summary>
    static Transform Group(int i) => Game.Find("Drawing").transform.GetChild(0).GetChild(i);
    static GameObject Button(int i) => Game.Find("Canvas/ColorsPanel/Content/" + i);
    static Button DefaultPos => Game.Find<Button>("Canvas/Header/DefaultPosition");
    static string Text(string path) => Game.Find<Text>(path).text;

    [Fact]
    public void OpeningAPictureMakesItsPaletteAndShowsNumbersByZoom()
    {
        // A custom colour for number 3 of picture 7 is stored before the scene loads, and its
        // button must take it.
        Open(() => PlayerPrefs.SetString("CustomColor,7,3", "0.1,0.2,0.3"));
        Assert.Equal("Picture(Clone)", Group(0).parent.name);
        Assert.Equal(5, Game.Find("Canvas/ColorsPanel/Content").transform.childCount);
        Assert.Equal(Color.white, Game.Find<Text>("Canvas/ColorsPanel/Content/2/Number").color); // blue
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f), Button(3).GetComponent<Image>().color);
        // A fresh start shows 5 hints.
        Assert.Equal("5", Text(Hints));
        // At the starting zoom, number 0's labels show and number 4's do not; a 600 pinch zooms in
        // far enough to show them.
        Assert.True(Group(0).GetChild(0).GetComponent<Text>().enabled);
        Assert.False(Group(4).GetChild(0).GetComponent<Text>().enabled);
        Game.Run("pinch 600", "frames 5");
        Assert.True(Group(4).GetChild(0).GetComponent<Text>().enabled);
    }

    [Fact]
    public void ChoosingANumberGreysItsRegionsAndShowsTheTutorial()
    {
        Open();
        Game.Run("click Canvas/ColorsPanel/Content/0", "frames 20");
        // The chosen button shrinks to 0.6 and the others stay 0.7.
        Assert.Equal(0.6f, Button(0).transform.localScale.x);
        Assert.Equal(0.7f, Button(1).transform.localScale.x);
        // (500, 500) is a label of number 0, so choosing 0 turns its region HintGrey.
        Assert.Equal(Grey, Pixel(500, 500));
        GameObject tutorial = Game.Find("Canvas/ColorSelectionTutorialPanel");
        Assert.True(tutorial.activeSelf);
        Assert.Equal("HandDown", Game.Find<Image>("Canvas/ColorSelectionTutorialPanel/Hand").sprite.name);
        // DontShowAgain stores CustomColorTutorial = 1, so choosing number 1 brings no tutorial
        // back.
        Game.Run("click Canvas/ColorSelectionTutorialPanel/DontShowAgain");
        Game.Run(Close);
        Game.Run("click Canvas/ColorsPanel/Content/1", "frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("CustomColorTutorial", 0));
        Assert.False(tutorial.activeSelf);
        // Choosing 1 turns 0's region white again and greys (500, 168), a label of 1.
        Assert.Equal(new Color32(255, 255, 255, 255), Pixel(500, 500));
        Assert.Equal(Grey, Pixel(500, 168));
    }

    /// <summary>
    /// Grey used for the chosen number's unpainted regions.
    /// </summary>
    static readonly Color32 Grey = unitycoder_MobilePaint.MobilePaint.HintGrey;

    [Fact]
    public void PaintingEveryRegionCompletesAndSavesThePicture()
    {
        Open();
        Choose(0);
        Game.Run(Tap(168, 168), "frames 5");
        // Number 0's colour is (232, 66, 54).
        Assert.Equal(new Color32(232, 66, 54, 255), Pixel(168, 168));
        // Painting a label hides its text and sets key "7,0,0" to Destroyed. The group's name
        // counts labels left, 3 down to 2, and 1 of 12 shows 8%.
        Assert.False(Group(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal("Destroyed", PlayerPrefs.GetString("7,0,0"));
        Assert.Equal("2", Group(0).name);
        Assert.Equal("8%", Text(Percent));
        Game.Run(Tap(500, 500), "frames 5", Tap(831, 831), "frames 10");
        // With all three labels of 0 painted, its tick shows, number 1 is chosen on its own and 3
        // of 12 gives 25%.
        Assert.True(Game.Find("Canvas/ColorsPanel/Content/0/Tick").activeSelf);
        Assert.Equal(0.6f, Button(1).transform.localScale.x); // the next number is chosen
        Assert.Equal("25%", Text(Percent));
        // Close comes before each number to leave the tutorial that the automatic choice brings
        // up.
        for (int n = 1; n < 5; n++) { Game.Run(Close); PaintAll(n); }
        Game.Run("frames 60");
        Assert.Equal("Completed", PlayerPrefs.GetString("Image7IsCompleted?="));
        // On completion the panel moves to CompletionShowPosition.
        Assert.Equal(Game.Find("Canvas/CompletionShowPosition").transform.position, Game.Find("Canvas/CompletionPanel").transform.position);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ImageName=7")));
        // The 2 x 2 size is replaced by LoadImage, and both the small file and AllImages.tex[7]
        // are 256 wide.
        var small = new Texture2D(2, 2);
        small.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "SmallImages", "ImageName=7")));
        Assert.Equal(256, small.width);
        Assert.Equal(256, GameObject.FindGameObjectWithTag("IMAGES").GetComponent<AllImages>().tex[7].width);
        // EditedImage keeps the black lines drawn over the colours, and (333, 100) reads black.
        Assert.Equal(new Color32(0, 0, 0, 255), (Color32)GlobalValues.EditedImage.GetPixel(333, 100)); // the lines over the colours
    }

    [Fact]
    public void LeavingSavesAndResumingShowsTheColours()
    {
        Game.Start();
        // 600 frames let the gallery load before picture 222 is opened from its tile.
        Game.Run("scene Gallery", "frames 600", "click " + Cell, "frames 100");
        Choose(0);
        PaintAll(0);
        Game.Run(Close);
        // (500, 168) is one of number 1's two labels, painted before Back saves.
        Game.Run(Tap(500, 168), "frames 10", "click Canvas/Header/Back", "frames 200");
        Assert.True(Game.Printed("SCENE Gallery"));
        // The new thumbnail from the saved picture has an empty name, unlike the bundled "222".
        Assert.Equal("", Game.Find<RawImage>(Cell).texture.name); // the new thumbnail
        Game.Run("click " + Cell, "frames 5");
        Assert.Equal("Continue your picture?", Text("Canvas/Loading/Decision/Question"));
        Game.Run("click Canvas/Loading/Decision/Yes", "frames 150");
        // After Yes, group 1 has 1 label left, the pixel has number 1's colour (255, 214, 51), and
        // 4 of 12 gives 33%.
        Assert.Equal("1", Group(1).name);
        Assert.False(Group(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal(new Color32(255, 214, 51, 255), Pixel(500, 168));
        Assert.Equal("33%", Text(Percent));
        Assert.True(Game.Find("Canvas/ColorsPanel/Content/0/Tick").activeSelf);
        Assert.False(Game.Find("Canvas/ColorSelectionTutorialPanel").activeSelf); // no number chosen on resume
    }

    [Fact]
    public void TheNextNumberWrapsPastFinishedOnesAndChoosingKeepsThePercentage()
    {
        Open();
        Choose(0);
        PaintAll(0);
        Game.Run(Close);
        Choose(4);
        // Choosing 4 with 3 of 12 painted still shows 25%.
        Assert.Equal("25%", Text(Percent)); // a recount on choosing does not flip it
        PaintAll(4);
        // All of 4 painted adds 3, so 6 of 12 shows 50%.
        Assert.Equal("50%", Text(Percent));
        // From 4 the next choice wraps to 0, skips it as finished and lands on 1, whose region
        // greys.
        Assert.Equal(0.6f, Button(1).transform.localScale.x); // from 4 past the finished 0 to 1
        Assert.Equal(Grey, Pixel(500, 168));
    }

    [Fact]
    public void CustomColourRecoloursTheNumberAndDefaultBringsItBack()
    {
        // Keeps the thread's culture so it can be restored in finally.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma changes nothing
        try
        {
            Open();
            Choose(0);
            // Pick0 on the picker sets (0.95, 0.5, 0.1) as the new colour.
            Game.Run(Tap(168, 168), "frames 5", "click Canvas/ColorsPanel/Content/0", "click Canvas/ColorSelectionPanel/ColorPicker/Pick0");
            Assert.Equal(new Color(0.95f, 0.5f, 0.1f), Game.Find<Image>("Canvas/ColorSelectionPanel/NewColor").color);
            Game.Run("click Canvas/ColorSelectionPanel/Apply", "frames 3");
            // Stored with dots despite the decimal-comma culture. The pixel is 0.95 × 255 ≈ 242,
            // 0.5 × 255 ≈ 128, 0.1 × 255 ≈ 26.
            Assert.Equal("0.95,0.5,0.1", PlayerPrefs.GetString("CustomColor,7,0"));
            Assert.Equal(new Color32(242, 128, 26, 255), Pixel(168, 168));
            Game.Run("click Canvas/ColorsPanel/Content/0", "click Canvas/ColorSelectionPanel/ColorPicker/Pick4", "click Canvas/ColorSelectionPanel/Apply", "frames 3");
            Assert.Equal("0.5,0.5,0.48", PlayerPrefs.GetString("CustomColor,7,0"));
            Game.Run("click Canvas/ColorsPanel/Content/0");
            // Reopening the panel loads the stored custom colour into the picker.
            Assert.Equal(new Color(0.5f, 0.5f, 0.48f), Game.Find<uCPf.ColorPicker>("Canvas/ColorSelectionPanel/ColorPicker").color);
            Game.Run("click Canvas/ColorSelectionPanel/Default", "frames 3");
            // "" and not the "x" default: Default stores an empty string instead of deleting the
            // key, and the pixel goes back to (232, 66, 54).
            Assert.Equal("", PlayerPrefs.GetString("CustomColor,7,0", "x"));
            Assert.Equal(new Color32(232, 66, 54, 255), Pixel(168, 168));
            // Applies Pick4 again and reloads the scene, to check that the stored colour reaches
            // the button.
            Game.Run("click Canvas/ColorsPanel/Content/0", "click Canvas/ColorSelectionPanel/ColorPicker/Pick4", "click Canvas/ColorSelectionPanel/Apply", "scene PaintScene");
            Assert.Equal(new Color(0.5f, 0.5f, 0.48f), Button(0).GetComponent<Image>().color); // reopened, the number keeps its colour
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void HintMovesToAnUnpaintedRegionAndCountsDown()
    {
        Open();
        // With no number chosen, Hint only shows a toast.
        Game.Run("click Canvas/Header/Hint");
        Assert.Equal("Selected Number", Text("Toast(Clone)/Message"));
        Choose(4);
        // A hint spends one (5 to 4) and centres the camera on an unpainted label of 4.
        Game.Run("click Canvas/Header/Hint", "frames 10");
        Assert.Equal("4", Text(Hints));
        Assert.Equal((Vector2)Group(4).GetChild(0).position, (Vector2)Camera.main.transform.position);
        // DefaultPosition is enabled after the move and disables itself once it has reset the
        // view.
        Assert.True(DefaultPos.interactable);
        Game.Run("click Canvas/Header/DefaultPosition", "frames 20");
        Assert.False(DefaultPos.interactable);
        // With all of 4 painted, a hint finds no region and says so.
        PaintAll(4);
        Choose(4);
        Game.Run("click Canvas/Header/Hint");
        Assert.Equal("No Selected Number found", Text("Toast(Clone)/Message"));
    }

    [Fact]
    public void AtNoHintsAReadyAdGivesTwoElseAToastSaysNoAd()
    {
        // Starts with 0 hints, so the first Hint press goes to the ad path.
        Open(() => PlayerPrefs.SetInt("Hints", 0));
        Choose(0);
        // Clears the recorded lines before the hint clicks.
        Host.Lines.Clear();
        try
        {
            GoogleMobileAdsDemoScript.Offline = true; // the loaded ad still shows; the next request does not fill
            Game.Run("click Canvas/Header/Hint");
            // The ready interstitial grants 2 and the press spends one: 0 + 2 - 1 = 1.
            Assert.True(Game.Printed("interstitial"));
            Assert.Equal("1", Text(Hints));
            // One press spends the last hint; the next finds no ad filled and shows the toast.
            Game.Run("click Canvas/Header/Hint", "click Canvas/Header/Hint");
            Assert.Equal("0", Text(Hints));
            Assert.Equal("No Ad Available.Check Internet Connection", Text("Toast(Clone)/Message"));
        }
        finally { GoogleMobileAdsDemoScript.Offline = false; }
    }

    [Fact]
    public void SaveAndShareWriteThePictureAndPrintTheIntent()
    {
        Open();
        Game.Run("click Canvas/Header/SaveToGallery", "frames 60");
        // Saved pictures go to Gallery/GlitterColoring under persistentDataPath.
        string album = Path.Combine(Application.persistentDataPath, "Gallery", "GlitterColoring");
        Assert.Single(Directory.GetFiles(album, "My img _*.png"));
        Game.Run("click Canvas/Header/Share", "frames 100");
        // One SEND intent with an image type, and the scene stays on the picture.
        Assert.Single(Host.Intents);
        Assert.Contains("android.intent.action.SEND typ=image/*", Host.Intents[0]);
        Assert.False(Game.Printed("SCENE Gallery")); // sharing stays on the picture
        Choose(0);
        for (int n = 0; n < 5; n++) { Game.Run(Close); PaintAll(n); } // each finished number chooses the next
        // ShareCompleted adds the second intent.
        Game.Run("frames 60", "click Canvas/CompletionPanel/ShareCompleted", "frames 5");
        Assert.Equal(2, Host.Intents.Count);
        // ShareMerged's intent carries its text; SaveCompleted adds a second file to the album.
        Game.Run("click Canvas/CompletionPanel/ShareMerged", "click Canvas/CompletionPanel/SaveCompleted", "frames 60");
        Assert.Contains("Play It You will Love This", Host.Intents[2]);
        Assert.Equal(2, Directory.GetFiles(album).Length);
        // Menu toggles the completion panel: y scale 0 after one press, 1 after the next.
        Game.Run("click Canvas/CompletionPanel/Menu", "frames 30");
        Assert.Equal(0f, Game.Find("Canvas/CompletionPanel").transform.localScale.y);
        Game.Run("click Canvas/CompletionPanel/Menu", "frames 30");
        Assert.Equal(1f, Game.Find("Canvas/CompletionPanel").transform.localScale.y);
    }

    [Fact]
    public void MovingAroundStaysInBoundsAndResets()
    {
        Open();
        Camera cam = Camera.main;
        Transform drawing = Game.Find("Drawing").transform;
        // Dragging from (540, 960) to (300, 700) moves nothing at the starting zoom.
        Game.Run("drag 540 960 300 700", "frames 5");
        Assert.Equal(Vector3.zero, drawing.position); // zoomed out, the picture already fills the bounds
        // A 600 pinch brings orthographicSize to about 400.
        Game.Run("pinch 600", "frames 20");
        Assert.InRange(cam.orthographicSize, 390f, 410f);
        Game.Run("click Canvas/ColorsPanel/Content/0", "drag 540 960 300 700", "frames 5"); // the press clears the selection
        // Once zoomed, the same drag moves the drawing negative on both axes.
        Assert.True(drawing.position.x < 0 && drawing.position.y < 0);
        Assert.True(DefaultPos.interactable);
        Game.Run("click Canvas/Header/DefaultPosition", "frames 30");
        Assert.Equal(Vector3.zero, drawing.position);
        Assert.False(DefaultPos.interactable);
        // ZoomMode and then Brush turn the brush on with sprite BrushOn.
        Game.Run("click Canvas/Header/ZoomMode", "click Canvas/Header/Brush");
        Assert.Equal("BrushOn", Game.Find<Image>("Canvas/Header/Brush").sprite.name);
        Assert.True(GlobalValues.BrushIsSelected);
        // ResetZoom disables itself, and a second Brush press turns the brush off.
        Game.Run("click Canvas/Header/ResetZoom", "click Canvas/Header/Brush");
        Assert.False(Game.Find<Button>("Canvas/Header/ResetZoom").interactable);
        Assert.False(GlobalValues.BrushIsSelected);
        // A drawing placed off the origin in the scene goes back to its own place.
        UnityEngine.SceneManagement.SceneManager.LoadScene("PaintScene");
        // One frame lets the scene build before the drawing is moved to (100, 50).
        Host.RunFrames(1);
        Game.Find("Drawing").transform.position = new Vector3(100, 50, 0);
        Game.Run("frames 5", "pinch 600", "frames 20", "click Canvas/Header/DefaultPosition", "frames 5");
        // The reset after pinching returns the drawing to (100, 50), where it stood when the view
        // was set up, and not to the origin.
        Assert.Equal(new Vector3(100, 50, 0), Game.Find("Drawing").transform.position);
        Assert.False(DefaultPos.interactable);
    }
}
