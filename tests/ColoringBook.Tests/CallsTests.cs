// Public calls of the game that no scene starts: SqliteManager, LitJson, sharing and the picture helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using LitJson.Extensions;
using UnityEngine;
using Xunit;

public class CallsTests
{
    /// <summary>
    /// Builds a one-colour texture through SetPixels, so every pixel replaces the grey a new
    /// Texture2D starts with; the two-argument constructor makes it RGBA32, so alpha is kept.
    /// </summary>
    static Texture2D Tex(int w, int h, Color c)
    {
        var t = new Texture2D(w, h);
        var px = new Color[w * h];
        Array.Fill(px, c);
        t.SetPixels(px);
        return t;
    }

    /// <summary>
    /// Reads storedImage straight from the database file, bypassing SqliteManager, so a test can
    /// check the Index column the manager assigns as well as the names; there is no ORDER BY, and
    /// the assertions take the rows in the order the query returns them.
    /// </summary>
    static List<(long index, string name)> Rows()
    {
        return new SqliteDatabase("ColoringBook.sqlite").ExecuteQuery("SELECT * FROM storedImage").Rows
            .Select(r => ((long)r["Index"], (string)r["Name"])).ToList();
    }

    [Fact]
    public void SqliteStoresListsAndDeletesNames()
    {
        Game.Start();
        var db = new SqliteManager();
        // The table is expected to be empty right after Game.Start.
        Assert.Empty(db.GetSqliteString());
        db.SetSqliteString("Cat");
        // A name with an apostrophe must be stored and read back unchanged, so the quote cannot
        // cut the statement short.
        db.SetSqliteString("O'Neil");
        db.SetSqliteString("Dog");
        Assert.Equal(new[] { "Cat", "O'Neil", "Dog" }, db.GetSqliteString());
        // Index counts up from 0 in the order the names were added.
        Assert.Equal(new[] { (0L, "Cat"), (1L, "O'Neil"), (2L, "Dog") }, Rows());
        db.DeleteRow("storedImage", "Name", "O'Neil");
        Assert.Equal(new[] { "Cat", "Dog" }, db.GetSqliteString());
    }

    [Fact]
    public void SqliteIndexIsRowCountAndDeleteTakesEveryMatchOnly()
    {
        Game.Start();
        var db = new SqliteManager();
        foreach (string n in new[] { "A", "B", "A", "A'; DROP TABLE storedImage; --" }) db.SetSqliteString(n);
        // Both rows named A (Index 0 and 2) are removed; the longer name that only begins with A
        // and carries SQL is stored as plain text, so it stays and the table survives.
        db.DeleteRow("storedImage", "Name", "A");
        db.DeleteRow("storedImage", "Name", "a");          // no match: nothing goes
        db.SetSqliteString("C");                           // two rows left, so Index 2, though 3 is taken
        Assert.Equal(new[] { (1L, "B"), (3L, "A'; DROP TABLE storedImage; --"), (2L, "C") }, Rows());
        db.DeleteRow("noSuchTable", "Name", "B");          // the error is logged, nothing thrown
        Assert.True(Game.Printed("ERROR: ") && Game.Printed("no such table"));
        // B, the quoted name and C remain.
        Assert.Equal(3, db.GetSqliteString().Count);
    }

    [Fact]
    public void LitJsonWritePropertyWritesPairsInsideAnObject()
    {
        Game.Start();
        var w = new JsonWriter();
        w.WriteObjectStart();
        w.WriteProperty("id", 7);
        w.WriteProperty("big", 1L << 40);
        w.WriteProperty("name", "O\"Neil");
        w.WriteProperty("done", true);
        w.WriteProperty("ratio", 0.5);
        w.WriteObjectEnd();
        // The 2^40 value keeps every digit (1099511627776), the inner quote is escaped, and no
        // spaces are written between tokens.
        Assert.Equal("{\"id\":7,\"big\":1099511627776,\"name\":\"O\\\"Neil\",\"done\":true,\"ratio\":0.5}", w.ToString());
        Assert.Throws<JsonException>(() => new JsonWriter().WriteProperty("id", 7));   // no object open
    }

    [Fact]
    public void LitJsonAttributesKeepWhatTheyAreGiven()
    {
        // With no argument JsonIgnore covers both directions.
        Assert.Equal(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing, new JsonIgnore().Usage);
        Assert.Equal(JsonIgnoreWhen.Deserializing, new JsonIgnore(JsonIgnoreWhen.Deserializing).Usage);
        // The duplicate "a" collapses to one entry; the order of Members is not relied on, hence
        // the OrderBy.
        Assert.Equal(new[] { "a", "b" }, new JsonIgnoreMember("a", "b", "a").Members.OrderBy(m => m));
        Assert.Empty(new JsonIgnoreMember().Members);
        var alias = new JsonAlias("nm");
        // AcceptOriginal is false unless it is passed.
        Assert.Equal(("nm", false), (alias.Alias, alias.AcceptOriginal));
        Assert.True(new JsonAlias("nm", true).AcceptOriginal);
        Assert.NotNull(new JsonInclude());
    }

    [Fact]
    public void ShareMethodSharesTheScreenshotWithMessageAndStoreLink()
    {
        Game.Start();
        Host.Intents.Clear();
        // An older red 4×3 capture is written under the same name first, so the test can tell
        // whether the share used it or a fresh capture.
        string capture = Path.Combine(Application.persistentDataPath, "screentoshare.png");
        File.WriteAllBytes(capture, Tex(4, 3, Color.red).EncodeToPNG());
        MostUsedMethod.Instance.shareMethod();
        // The capture is written at the end of the frame: the share waits for it, not for the older file.
        Assert.Empty(Host.Intents);
        Host.RunFrames(2);
        Assert.Matches("^Intent \\{ act=android.intent.action.SEND typ=image/png extras=\\{android.intent.extra.STREAM=file://.*png, android.intent.extra.TEXT=This Game is Awsome Play it.\\\\n"
            + "https://play.google.com/store/apps/details\\?id=com.example.coloringbook, android.intent.extra.SUBJECT=SUBJECT} }$", Host.Intents.Single());
        // With isAmazon set, the Amazon Appstore link replaces the Play store link, and the
        // message is the text passed in.
        MostUsedMethod.Instance.isAmazon = true;
        MostUsedMethod.Instance.shareMethod("", "Look", false);
        string intent = Host.Intents.Last();
        Assert.Contains("android.intent.extra.TEXT=Look\\nhttp://www.amazon.com/gp/mas/dl/android?p=com.example.coloringbook", intent);
        string shared = intent.Split("STREAM=file://")[1].Split(", ")[0];
        var tex = new Texture2D(2, 2);
        tex.LoadImage(File.ReadAllBytes(shared));
        // A 1080×1920 white image matches the screen size the tests run at, not the red 4×3 file,
        // so the fresh capture replaced it.
        Assert.Equal((1080, 1920, Color.white), (tex.width, tex.height, tex.GetPixel(500, 900)));
    }

    [Fact]
    public void ShareImageWritesScreenShootAndStartsTheChooser()
    {
        Game.Start();
        Host.Intents.Clear();
        Share.ShareImageToSocialMedia(Tex(4, 3, Color.red), "", "Mine");
        string file = Path.Combine(Application.persistentDataPath, "ScreenShoot.png");
        var back = new Texture2D(2, 2);
        back.LoadImage(File.ReadAllBytes(file));
        // (2, 1) lies inside the 4×3 image, so red shows that the given texture was saved as it
        // was.
        Assert.Equal((4, 3, Color.red), (back.width, back.height, back.GetPixel(2, 1)));
        // With an empty second argument, the message is followed by the http Play store link and a
        // trailing \n; the send is wrapped in a chooser whose title is empty.
        Assert.Equal("Intent { act=android.intent.action.CHOOSER extras={android.intent.extra.INTENT=Intent { act=android.intent.action.SEND typ=image/* "
            + "extras={android.intent.extra.STREAM=file://" + file + ", android.intent.extra.TEXT=Mine\\nhttp://play.google.com/store/apps/details?id=com.example.coloringbook\\n} }, "
            + "android.intent.extra.TITLE=} }", Host.Intents.Single());
    }

    [Fact]
    public void ShareWithoutTextureSharesTheScreenCapturedAtOnce()
    {
        Game.Start();
        Host.Intents.Clear();
        Share.ShareImageToSocialMedia(Tex(4, 3, Color.red), "u", "m");
        // A null texture makes the call save a fresh screen capture, overwriting the red 4×3 file
        // from the call before.
        Share.ShareImageToSocialMedia(null, "u", "m");
        // A non-empty second argument replaces the store link: the message, a newline, the
        // argument, a newline.
        Assert.Contains("android.intent.extra.TEXT=m\\nu\\n", Host.Intents.Last());
        var back = new Texture2D(2, 2);
        back.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ScreenShoot.png")));
        Assert.Equal((1080, Color.white), (back.width, back.GetPixel(2, 1)));
    }

    [Fact]
    public void SmoothCurveFollowsTheBezierAndKeepsTheEnds()
    {
        Game.Start();
        var pts = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(10, 20, 0), new Vector3(20, 0, 0) };
        List<Vector3> curve = SmoothCurve.MakeSmoothCurve(pts, 2f);
        // Three points times smoothness 2 give six samples, with t running from 0 to 1 in steps of
        // 0.2.
        Assert.Equal(6, curve.Count);
        Assert.Equal(pts[0], curve[0]);
        Assert.Equal(pts[2], curve[5]);
        Assert.True(curve[1] == new Vector3(4f, 6.4f, 0), curve[1].ToString());   // t = 0.2: 0.32 * P1 + 0.04 * P2
        // t = 0.6: 0.48 * P1 + 0.36 * P2 = (4.8 + 7.2, 9.6 + 0).
        Assert.True(curve[3] == new Vector3(12f, 9.6f, 0), curve[3].ToString());
        Assert.Equal(3, SmoothCurve.MakeSmoothCurve(pts, 0.2f).Count);   // smoothness below 1 counts as 1
        Assert.Equal(new Vector3(10, 20, 0), pts[1]);                     // the input is left as it was
    }

    [Theory]
    [InlineData(0.29f, "RRR...|R.R...")]   // the grey pixel differs by 0.3 in sum: outside the tolerance
    [InlineData(0.31f, "RRR...|RRR...")]
    public void FloodFillMarksConnectedPixelsWithinTolerance(float tolerance, string rows)
    {
        Game.Start();
        var read = Tex(6, 2, Color.white);
        for (int y = 0; y < 2; y++) read.SetPixel(3, y, Color.black);    // a wall at x = 3
        read.SetPixel(1, 0, new Color(0.9f, 0.9f, 0.9f));
        var write = Tex(6, 2, Color.white);
        // The fill starts at (0, 1). With tolerance 0.29, the grey at (1, 0) is 0.1 off in each of
        // r, g and b, 0.3 in all, so it is left. (2, 0) is still reached around it through row 1,
        // and x = 4 and 5 are never reached past the black wall.
        ImageUtils.FloodFill(read, write, Color.white, tolerance, 0, 1);
        // Marked pixels are expected to be red in the write texture.
        string Row(int y) => string.Concat(Enumerable.Range(0, 6).Select(x => write.GetPixel(x, y) == Color.red ? 'R' : '.'));
        // Row 1 comes first, so the string reads top row, then bottom row.
        Assert.Equal(rows, Row(1) + "|" + Row(0));
        Assert.Equal(Color.white, read.GetPixel(0, 1));                   // only the write texture is marked
    }

    [Fact]
    public void FloodFillBorderFillsWhateverLiesInsideTheBorder()
    {
        Game.Start();
        var tex = Tex(7, 7, Color.white);
        for (int i = 1; i <= 5; i++)
        {
            tex.SetPixel(i, 1, Color.black); tex.SetPixel(i, 5, Color.black);
            tex.SetPixel(1, i, Color.black); tex.SetPixel(5, i, Color.black);
        }
        tex.SetPixel(2, 2, Color.blue);
        tex.SetPixel(4, 4, Color.green);
        tex.SetPixel(3, 3, Color.red);                                    // already the fill colour
        // The seed already holds the fill colour, yet the fill must still spread. It stops only at
        // black, so the blue and green pixels inside turn red too, and nothing outside the border
        // changes.
        tex.FloodFillBorder(3, 3, Color.red, Color.black);
        for (int y = 0; y < 7; y++)
            for (int x = 0; x < 7; x++)
            {
                bool inside = x >= 2 && x <= 4 && y >= 2 && y <= 4, border = !inside && x >= 1 && x <= 5 && y >= 1 && y <= 5;
                Assert.Equal(inside ? Color.red : border ? Color.black : Color.white, tex.GetPixel(x, y));
            }
    }

    [Fact]
    public void PaintPatternsCopiesThePatternAlongTheSegment()
    {
        Game.Start();
        var canvas = Tex(20, 20, Color.white);
        var pattern = Tex(20, 20, Color.blue);
        pattern.SetPixel(10, 9, Color.green);
        Assert.Same(canvas, Drawing.PaintPatterns(new Vector2(5, 10), new Vector2(15, 10), 2f, 1f, pattern, canvas, false));
        Color onLine = canvas.GetPixel(10, 10);
        // A pixel on the segment takes the pattern's blue: b is exactly 1, and r and g are low.
        Assert.True(onLine.b == 1f && onLine.r < 0.3f && onLine.g < 0.3f, onLine.ToString());
        Color texel = canvas.GetPixel(10, 9);                             // the pattern's own texel, not a flat colour
        Assert.True(texel.g == 1f && texel.r < 0.3f && texel.b < 0.3f, texel.ToString());
        // Pixels just past both endpoints are still tinted (r below 1), because the stroke ends
        // are rounded.
        Assert.True(canvas.GetPixel(3, 8).r < 1f && canvas.GetPixel(16, 11).r < 1f);   // the ends, rounded
        // Points two or three pixels off the line or past its ends, and the far corner, must stay
        // white.
        foreach (var (x, y) in new[] { (10, 12), (10, 7), (2, 10), (17, 10), (0, 0) })
            Assert.Equal(Color.white, canvas.GetPixel(x, y));
    }

    [Theory]
    [InlineData(640, 960, "iphone4", 0.8889f)]
    [InlineData(1080, 1920, "iphone5", 0.75f)]
    [InlineData(1536, 2048, "ipad", 1f)]
    [InlineData(1080, 2340, "iphone5", 0.6154f)]
    [InlineData(1920, 1080, "iphone5", 2.3704f)]
    public void ResolutionControllNamesTheDeviceByScreenRatio(int w, int h, string device, float ratio)
    {
        Game.Start();
        Host.SetScreen(w, h);
        try
        {
            // By height over width, 1.5 names iphone4, 4:3 names ipad, and every other case in the
            // data, landscape included, names iphone5.
            Assert.Equal(device, ResolutionControll.getDeviceType());
            // The expected ratio is 4w / 3h, e.g. 4 * 640 / (3 * 960) = 0.8889, and 4 * 1920 / (3
            // * 1080) = 2.3704 in landscape.
            Assert.Equal(ratio, ResolutionControll.ScreenRatioCalculator(), 3);
        }
        finally { Host.SetScreen(1080, 1920); }
    }

    [Fact]
    public void EventManagerSubscribersHearEachEvent()
    {
        Game.Start();
        int correct = 0, ads = 0;
        var keys = new List<string>();
        EventManager.CorrectColor += () => correct++;
        EventManager.AdAppeared += () => ads++;
        EventManager.SingleColorComplete += k => keys.Add(k);
        EventManager.CheckImage();
        EventManager.CheckImage();
        EventManager.adAppearedEvent();
        EventManager.SingleColorCompleteEvent("7");
        // Each raise reaches its handler once: two CheckImage calls give correct = 2, one
        // adAppearedEvent gives ads = 1, and the key "7" is passed through unchanged.
        Assert.Equal((2, 1, "7"), (correct, ads, string.Join(",", keys)));
    }

    [Fact]
    public void RenderColorSetsTheSharedMaterialOrItsOwn()
    {
        Game.Start();
        var mat = new Material((Shader)null) { color = Color.green };
        RenderColor Make(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<MeshRenderer>().sharedMaterial = mat;
            return go.AddComponent<RenderColor>();
        }
        RenderColor a = Make("A"), b = Make("B");
        // One frame runs before any colour is read; afterwards b reports the shared material's
        // green.
        Host.RunFrames(1);
        Assert.Equal(Color.green, b.color);
        a.color = Color.red;                                              // shared: both objects change
        Assert.Equal((Color.red, Color.red), (b.color, mat.color));
        b.useSharedMaterial = false;
        b.color = Color.blue;                                             // its own: the others keep red
        Assert.Equal((Color.blue, Color.red, Color.red), (b.color, a.color, mat.color));
        var bare = new GameObject("C").AddComponent<RenderColor>();
        bare.color = Color.red;                                           // no renderer: the setter does nothing
    }
}
