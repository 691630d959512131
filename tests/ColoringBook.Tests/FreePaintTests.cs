// Free paint (the classic composition's PaintScene), opened from the Gallery's list on a drawing of our own: a
// 128 x 128 outline, a 2 px frame and a bar across the middle (rows 63-64), so two areas: top and bottom.
// The picture fills the screen's width: texel (x, y) is at screen (540 + (x - 64) * 8.4375, 960 + (y - 64) * 8.4375).
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreePaintTests
{
    const string Top = "tap 540 1230", Bottom = "tap 540 690", OnBar = "tap 540 960";

    static void Open()
    {
        Game.Start(classic: true);
        var t = new Texture2D(128, 128, TextureFormat.RGBA32, false);
        var px = new Color32[128 * 128];
        for (int y = 0; y < 128; y++)
            for (int x = 0; x < 128; x++)
                px[y * 128 + x] = x < 2 || x >= 126 || y < 2 || y >= 126 || y == 63 || y == 64
                    ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 0);
        t.SetPixels32(px);
        t.Apply();
        Sprite s = Sprite.Create(t, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f), 100f);
        s.name = "Mine";
        Host.RegisterAsset("Pictures/Picture (0)", s);
        Game.Run("click Canvas/Menu/GalleryButton", "frames 20", "click Canvas/List/Child0", "frames 2");
    }

    static Texture2D Canvas => Game.Find<SpriteRenderer>("Painting/PaintCanvas").sprite.texture;
    static Color Px(int x, int y) => Canvas.GetPixel(x, y);
    static bool White(Color c) => c.r == 1f && c.g == 1f && c.b == 1f;
    static bool Same(Color a, Color b) => ((Color32)a).Equals((Color32)b);
    // Some paint across the stroke's row 96 at column x.
    static bool Painted(int x) { for (int y = 84; y <= 108; y++) if (!White(Px(x, y))) return true; return false; }

    [Fact]
    public void OpeningShowsTheChosenPictureOnAWhiteCanvasInFloodFillWithRed()
    {
        Open();
        Assert.Equal("Mine", Game.Find<SpriteRenderer>("Painting/Border").sprite.name);
        Assert.Equal(128, Canvas.width);
        Assert.True(White(Px(64, 96)) && White(Px(64, 32)));
        Assert.Equal(Color.black, Px(64, 63));                       // the outline merged into the canvas
        Assert.True(Game.Find("Canvas/Footer/FloodFill/Marker").activeSelf);
        Assert.False(Game.Find("Canvas/BrushPanel").activeSelf);
        // The first fill, before any swatch is picked, paints red (PaintingScript.Start used to reset it to clear).
        Game.Run(Top);
        Assert.Equal(Color.red, Px(64, 96));
    }

    [Fact]
    public void FloodFillFillsAnUncolouredAreaUpToTheOutlineOnly()
    {
        Open();
        Game.Run("click Canvas/Footer/ColorList/Color4", Top);
        Color blue = Game.Find<SelectedColor>("Canvas/Footer/ColorList/Color4").CurrentColor;
        Assert.True(Same(blue, Px(64, 96)) && Same(blue, Px(3, 125)));
        Assert.True(White(Px(64, 32)));
        Assert.Single(GlobalValues.UndoBrushHistory);
        Game.Run("click Canvas/Footer/ColorList/Color3", OnBar, Top);  // the outline and a coloured area: no change
        Assert.Equal(Color.black, Px(64, 64));
        Assert.True(Same(blue, Px(64, 96)));
        Assert.Single(GlobalValues.UndoBrushHistory);
        PaintingScript.current.FloodFilling(540, 690, Color.magenta);
        Assert.Equal(Color.magenta, Px(64, 32));
        Assert.Equal(2, GlobalValues.UndoBrushHistory.Count);
    }

    [Fact]
    public void BrushesPaintStrokesWithWhiteCoresAndTheEraserPaintsWhite()
    {
        Open();
        Game.Run("click Canvas/Footer/Brush");
        Assert.True(Game.Find("Canvas/BrushPanel").activeSelf);
        Assert.Equal(0, PaintingScript.BrushType);
        for (int n = 1; n <= 6; n++)
        {
            Game.Run("click Canvas/BrushPanel/Brush" + n, "drag 200 1230 880 1230");
            Assert.Equal(n, GlobalValues.BrushNo);
            Assert.True(Painted(50) && Painted(70), "brush " + n + " leaves no colour");
            // Solid cores (254) turn white at the stroke's end; the dotted brushes' last dashes land a frame later.
            if (n <= 2)
                Assert.DoesNotContain(Canvas.GetPixels32(), p => p.r == 254 && p.g == 254 && p.b == 254);
            Game.Run("click Canvas/Header/Erase", "click Canvas/EraseDialog/Yes");
            Assert.False(Painted(50));
        }
        Assert.Equal(6, GlobalValues.UndoBrushHistory.Count);
        // The texture brush: the sprites SelectBrush loads, the size picked, tinted with the current colour.
        Game.Run("click Canvas/Footer/ColorList/Color4", "click Canvas/BrushPanel/TextureBrush", "click Canvas/BrushPanel/Size3");
        Assert.Equal("Brush3", GlobalValues.brushSelectedTexture.name);
        Assert.Equal(new Color(.5f, .5f, .5f, .5f), Game.Find<Image>("Canvas/BrushPanel/Size3").color);
        Game.Run("drag 200 1230 880 1230");
        Color c = Px(64, 96);
        Assert.True(c.b > c.r && c.b > c.g, "texture brush not tinted blue: " + c);
        // A brush taller than it is wide is read row by row at its own width.
        var tall = new Texture2D(8, 16);
        var white = new Color[8 * 16];
        System.Array.Fill(white, Color.white);
        tall.SetPixels(white);
        GlobalValues.brushSelectedTexture = tall;
        Game.Run("click Canvas/Header/Erase", "click Canvas/EraseDialog/Yes", "drag 540 700 540 1230");
        Assert.False(White(Px(64, 80)));
        Game.Run("click Canvas/Footer/Eraser", "drag 200 1230 880 1230");
        Assert.Equal(-1, GlobalValues.BrushNo);
        Assert.True(White(Px(64, 96)));
    }

    [Fact]
    public void UndoAndRedoStepThroughFillsAndNewClearsTheCanvas()
    {
        Open();
        Game.Run(Top, "click Canvas/Footer/ColorList/Color4", Bottom, "click Canvas/Header/Undo");
        Assert.True(White(Px(64, 32)));
        Assert.Equal(Color.red, Px(64, 96));
        Game.Run("click Canvas/Header/Redo");
        Assert.False(White(Px(64, 32)));
        Game.Run("click Canvas/Header/Redo", "click Canvas/Header/Undo", "click Canvas/Header/Undo", "click Canvas/Header/Undo");
        Assert.True(White(Px(64, 96)) && White(Px(64, 32)));         // past the first step: nothing more to undo
        Game.Run("click Canvas/Header/Erase");
        Assert.True(Game.Find("Canvas/EraseDialog").activeSelf);
        Game.Run("click Canvas/EraseDialog/No", Top, "click Canvas/Header/Erase", "click Canvas/EraseDialog/Yes");
        Assert.True(White(Px(64, 96)));
        Assert.Equal(Color.black, Px(64, 63));
        Assert.False(Game.Find("Canvas/EraseDialog").activeSelf);
        // A new picture starts with no redo left from the last one.
        Game.Run(Top, "click Canvas/Header/Undo", "click Canvas/Header/Back", "frames 60", "click Canvas/List/Child0", "frames 2", "click Canvas/Header/Redo");
        Assert.True(White(Px(64, 96)));
    }

    [Fact]
    public void HistoriesKeepAtMostFifteenSteps()
    {
        Open();
        for (int i = 0; i < 9; i++)
            Game.Run(Top, Bottom, "click Canvas/Header/Erase", "click Canvas/EraseDialog/Yes");
        Assert.Equal(15, GlobalValues.UndoBrushHistory.Count);
        for (int i = 0; i < 17; i++) Game.Run("click Canvas/Header/Undo");
        Assert.Empty(GlobalValues.UndoBrushHistory);
        Assert.Equal(15, GlobalValues.RedoBrushHistory.Count);
    }

    [Fact]
    public void SwatchesLocksWheelOptionsAndMarkers()
    {
        Open();
        Game.Run("click Canvas/Footer/ColorList/Color4", "click Canvas/Footer/ColorList/Color5");
        Assert.Equal(Game.Find<SelectedColor>("Canvas/Footer/ColorList/Color5").CurrentColor, GlobalValues.currentColor);
        Assert.Equal(20f, Game.Find("Canvas/Footer/ColorList/Color5").transform.localPosition.y);
        Assert.Equal(0f, Game.Find("Canvas/Footer/ColorList/Color4").transform.localPosition.y);
        // A locked swatch asks for a rating; rating opens the store link and unlocks all three.
        Color before = GlobalValues.currentColor;
        Game.Run("click Canvas/Footer/ColorList/Color7");
        Assert.True(Game.Find("Canvas/LikeRate/RateImage").activeInHierarchy);
        Assert.Equal(before, GlobalValues.currentColor);
        Game.Run("click Canvas/LikeRate/RateImage/Rate", "click Canvas/Footer/ColorList/Color7");
        Assert.True(Game.Printed("URL https://play.google.com/store/apps/details?id=com.example.coloringbook"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Rated"));
        Assert.False(Game.Find("Canvas/LikeRate").activeSelf);
        Assert.False(Game.Find("Canvas/Footer/ColorList/Color8/Lock").activeSelf);
        Assert.Equal(Game.Find<SelectedColor>("Canvas/Footer/ColorList/Color7").CurrentColor, GlobalValues.currentColor);
        Game.Find<ItemsLocker>("ItemsLocker").LikeClicked();
        Assert.True(Game.Printed("URL https://www.facebook.com/example-page-"));   // no Facebook app on the device
        Assert.Equal(1f, PlayerPrefs.GetFloat("Liked"));
        // The wheel: a press on it, then OK publishes its colour (no paint behind the dialog); Cancel keeps it.
        Game.Run("click Canvas/Footer/Wheel", "tap 550 1102", "click Canvas/ColorDial/WheelOk");
        Color picked = GlobalValues.currentColor;
        Assert.True(picked.g > 0.9f && picked.b < 0.3f, "wheel gave " + picked);
        Assert.True(White(Px(64, 96)));
        Game.Run("click Canvas/Footer/Wheel", "tap 700 950", "click Canvas/ColorDial/WheelCancel");
        Assert.Equal(picked, GlobalValues.currentColor);
        // One numbered button per backdrop colour, each showing its own; the tool marker follows the selection.
        Game.Run("frames 30", "click Canvas/Footer/Options/2");
        Assert.Equal("2", Game.Find<Text>("Canvas/Footer/Options/2/Number").text);
        Assert.True(Game.Find("Canvas/Backdrops/Backdrop2").activeSelf);
        Assert.False(Game.Find("Canvas/Backdrops/Backdrop0").activeSelf);
        Assert.Equal(990f, Game.Find<RectTransform>("Canvas/Footer/ColorList").sizeDelta.x);
        Game.Run("click Canvas/Footer/Eraser");
        Assert.True(Game.Find("Canvas/Footer/Eraser/Marker").activeSelf);
        Assert.False(Game.Find("Canvas/Footer/FloodFill/Marker").activeSelf);
    }

    [Fact]
    public void SaveShareBackKeyAndHideShow()
    {
        Open();
        Game.Run(Top, "click Canvas/Header/HideShow");
        Assert.True(Game.Find<Animator>("Canvas/Header").GetBool("State"));
        Assert.True(Game.Find<Animator>("Canvas/Footer").GetBool("State"));
        Game.Run("click Canvas/Header/SaveMenu", "click Canvas/SavePanel/Save");
        string[] saved = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "MyWork"));
        var png = new Texture2D(2, 2);
        png.LoadImage(File.ReadAllBytes(Assert.Single(saved)));
        Assert.Equal(Color.red, png.GetPixel(64, 96));
        Assert.Equal(Color.black, png.GetPixel(64, 63));
        Assert.Equal("Gallery", Application.loadedLevelName);

        Game.Run("frames 5", "click Canvas/List/Child0", "frames 2", "click Canvas/Header/SaveMenu", "click Canvas/SavePanel/Share");
        Assert.Contains(Host.Intents, i => i.Contains("typ=image/png") && i.Contains(".png"));
        Assert.Equal("Gallery", Application.loadedLevelName);

        // Back key: the brush panel closes, then the save panel, then the scene goes back (with an interstitial).
        Game.Run("frames 5", "click Canvas/List/Child0", "frames 2", "click Canvas/Footer/Brush", "click Canvas/Header/SaveMenu", "key Escape");
        Assert.False(Game.Find("Canvas/BrushPanel").activeSelf);
        Assert.True(Game.Find("Canvas/SavePanel").activeSelf);
        Game.Run("key Escape");
        Assert.False(Game.Find("Canvas/SavePanel").activeSelf);
        Game.Run("key Escape", "frames 60");
        Assert.True(Game.Printed("Ad: interstitial"));
        Assert.Equal("Gallery", Application.loadedLevelName);

        // From a blank page the way back is home.
        Game.Run("frames 5", "click Canvas/List/Child0", "frames 2");
        GlobalValues.previousScene = "Blank";
        Game.Run("click Canvas/Header/Back", "frames 60");
        Assert.Equal("HomeScene", Application.loadedLevelName);
    }
}
