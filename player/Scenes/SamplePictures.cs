// Sample content of the start (input, not game data): the pictures and the paint scenes' prefabs that the host
// registers as the asset database would, all drawn in code.
using UnityEngine;
using UnityEngine.UI;

public static class SamplePictures
{
    /// <summary>"PrefabsData/0" .. "PrefabsData/(Count-1)": one numbered layout serves every gallery picture.</summary>
    public const int Count = Build.PictureCount;
    /// <summary>GalleryScene.resourcePath of the classic composition: the sprites are "Pictures/Picture (i)".</summary>
    public const string ClassicResourcePath = "Pictures/Picture (";
    /// <summary>GalleryScene starts nine tiles at once, then one more per finished tile: more than nine show both.</summary>
    public const int ClassicCount = 12;
    /// <summary>"Brushes/Brush0..3": the four sizes SelectBrush("Brushes") loads for the texture brush.</summary>
    public const string BrushPath = "Brushes";
    /// <summary>The layer of the drawing quad; the paint masks hold only this layer.</summary>
    public const int PaintLayer = 8;

    public static Texture2D LineArt { get; private set; }          // 1000 x 1000, the numbered layout's "_MaskTex"
    public static GameObject PaletteButton { get; private set; }   // PointInitializer.ReferencePrefabImage
    public static GameObject ToastPrefab { get; private set; }     // PointInitializer.ToastPrefab
    public static GameObject OptionButton { get; private set; }    // ChildIndexController.Reference
    public static Sprite[] ClassicPictures { get; private set; }   // 256 x 256 line art of the free-paint gallery
    public static Sprite BrushDot { get; private set; }            // PaintingScript.defaultBrushTexture
    public static Texture2D ColorWheel { get; private set; }       // Painter.colorCircle

    // The numbered layout: a framed 3 x 3 grid of cells, a circle in each diagonal cell (12 regions).
    static readonly int[] Centres = { 168, 500, 831 };
    const int Radius = 110;
    static readonly Color[] GroupColors =
    {
        new Color(0.91f, 0.26f, 0.21f), new Color(1f, 0.84f, 0.2f), new Color(0.2f, 0.45f, 0.9f),
        new Color(0.3f, 0.75f, 0.35f), new Color(0.75f, 0.6f, 0.95f),
    };
    // Each label: colour group, pixel x, pixel y on the line art, font size (numbers show as the zoom allows).
    static readonly int[,] Labels =
    {
        { 0, 168, 168, 90 }, { 0, 500, 500, 90 }, { 0, 831, 831, 90 },   // the three discs
        { 1, 500, 168, 100 }, { 1, 168, 831, 100 },
        { 2, 831, 168, 100 }, { 2, 168, 500, 100 },
        { 3, 831, 500, 100 }, { 3, 500, 831, 100 },
        { 4, 283, 283, 40 }, { 4, 615, 615, 40 }, { 4, 946, 946, 40 },   // the cells around the discs
    };

    public static void Register(bool classic)
    {
        ToastPrefab = MakeToast();
        if (classic)
            RegisterClassic();
        else
            RegisterNumbered();
    }

    // ---- paint by number ----

    static void RegisterNumbered()
    {
        LineArt = DrawLineArt();
        LineArt.name = "LineArt";
        GameObject picture = MakePicturePrefab();
        for (int n = 0; n < Count; n++)
            Host.RegisterPrefab("PrefabsData/" + n, picture);

        // A palette button: its number (child 0) and its tick (child 1, shown when the number is finished).
        GameObject button = Host.NewPrefab("ColorButton");
        button.AddComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
        button.AddComponent<Image>();
        ButtonListener listener = button.AddComponent<ButtonListener>();
        button.AddComponent<Button>().onClick.AddListener(listener.OnColorClick);
        PaintKit.Label("Number", button.transform, "0", 50, Color.black);
        PaintKit.Img("Tick", button.transform, 30, -30, 50, 50, Color.white, Build.Blank("Tick", Color.green)).gameObject.SetActive(false);
        PaletteButton = button;
    }

    // Groups named by their label count, each with myColor and TextController; the labels are Text children on the
    // regions. The root's scale 0.001 under the 1000-unit drawing quad makes a label's local x and y its pixel - 500.
    static GameObject MakePicturePrefab()
    {
        GameObject root = Host.NewPrefab("Picture");
        root.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        for (int g = 0; g < GroupColors.Length; g++)
        {
            var group = new GameObject("0");
            group.transform.SetParent(root.transform, false);
            int count = 0;
            for (int i = 0; i < Labels.GetLength(0); i++)
            {
                if (Labels[i, 0] != g) continue;
                Text label = PaintKit.Label(count.ToString(), group.transform, g.ToString(), Labels[i, 3], Color.black);
                label.transform.localPosition = new Vector3(Labels[i, 1] - 500, Labels[i, 2] - 500, -1f);
                count++;
            }
            group.name = count.ToString();
            myColor colour = group.AddComponent<myColor>();
            colour.ThisColor = GroupColors[g];
            colour.CustomColor = GroupColors[g];
            group.AddComponent<TextController>().paintLayerMask = 1 << PaintLayer;
        }
        return root;
    }

    // Black outlines (opaque) on transparent white, so the saved picture is the colours with the lines over them.
    static Texture2D DrawLineArt()
    {
        return PaintKit.Tex(1000, 1000, (x, y) =>
        {
            bool line = x < 8 || x >= 992 || y < 8 || y >= 992 || Near(x, 333) || Near(x, 666) || Near(y, 333) || Near(y, 666);
            foreach (int c in Centres)
                line |= Mathf.Abs(Mathf.Sqrt((x - c) * (x - c) + (y - c) * (y - c)) - Radius) < 4f;
            return line ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 0);
        });
    }

    static bool Near(int v, int line) { return v >= line - 4 && v < line + 4; }

    // Toast.Awake finds the message as its Text child.
    static GameObject MakeToast()
    {
        GameObject toast = Host.NewPrefab("Toast");
        toast.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
        PaintKit.Label("Message", toast.transform, "", 40, Color.white);
        toast.AddComponent<Toast>();
        return toast;
    }

    // ---- free paint (classic) ----

    static void RegisterClassic()
    {
        ClassicPictures = new Sprite[ClassicCount];
        for (int i = 0; i < ClassicCount; i++)
        {
            int shape = i % 3, stripes = i / 3;
            Texture2D t = PaintKit.Tex(256, 256, (x, y) => ClassicInk(x, y, shape, stripes)
                ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 0));
            string name = "Picture (" + i + ")";
            t.name = name;
            Sprite s = Sprite.Create(t, new Rect(0, 0, 256, 256), new Vector2(0.5f, 0.5f), 100f);
            s.name = name;
            ClassicPictures[i] = s;
            Host.RegisterAsset(ClassicResourcePath + i + ")", s);
        }

        // Soft round dots: white, the alpha falling off to the edge (the texture brush tints them).
        BrushDot = Dot("BrushDot", 16);
        int[] sizes = { 8, 12, 16, 24 };
        for (int i = 0; i < sizes.Length; i++)
            Host.RegisterAsset(BrushPath + "/Brush" + i, Dot("Brush" + i, sizes[i]));

        // Hue around the wheel, saturation out from the centre, transparent outside.
        ColorWheel = PaintKit.Tex(256, 256, (x, y) =>
        {
            float dx = (x - 127.5f) / 127.5f, dy = (y - 127.5f) / 127.5f, r = Mathf.Sqrt(dx * dx + dy * dy);
            if (r > 1f) return new Color32(0, 0, 0, 0);
            float hue = (Mathf.Atan2(dy, dx) / (2f * Mathf.PI) + 1f) % 1f;
            return Hsv(hue, r);
        });
        ColorWheel.name = "ColorWheel";

        // ChildIndexController's numbered button: an Image with a Button and a Text child.
        GameObject option = Host.NewPrefab("OptionButton");
        option.AddComponent<RectTransform>().sizeDelta = new Vector2(90, 90);
        option.AddComponent<Image>();
        option.AddComponent<Button>();
        PaintKit.Label("Number", option.transform, "", 40, Color.black);
        OptionButton = option;
    }

    // A frame, a shape in the middle (circle, triangle or diamond), a bar across the bottom and 0-2 more bars.
    static bool ClassicInk(int x, int y, int shape, int stripes)
    {
        const int w = 3;
        if (x < w || x >= 256 - w || y < w || y >= 256 - w) return true;
        if (y >= 60 && y < 60 + w) return true;
        for (int s = 0; s < stripes; s++)
            if (x >= 60 + 70 * s && x < 60 + 70 * s + w && y < 60) return true;
        float dx = x - 128, dy = y - 150;
        if (shape == 0)
            return Mathf.Abs(Mathf.Sqrt(dx * dx + dy * dy) - 70) < 1.5f;
        if (shape == 1)
        {
            // Triangle with its base at y 90 and its apex at y 220.
            bool inside = y >= 90 && y <= 220 && Mathf.Abs(dx) <= (220 - y) * 0.55f;
            bool core = y >= 90 + w && y <= 220 - 2 * w && Mathf.Abs(dx) <= (220 - y) * 0.55f - 2 * w;
            return inside && !core;
        }
        float d = Mathf.Abs(dx) + Mathf.Abs(dy);
        return d >= 68 && d < 72;
    }

    static Sprite Dot(string name, int size)
    {
        float r = size / 2f;
        Texture2D t = PaintKit.Tex(size, size, (x, y) =>
        {
            float d = Mathf.Sqrt((x + 0.5f - r) * (x + 0.5f - r) + (y + 0.5f - r) * (y + 0.5f - r)) / r;
            return new Color32(255, 255, 255, (byte)(255 * Mathf.Clamp01(1f - d * d)));
        });
        t.name = name;
        Sprite s = Sprite.Create(t, new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f), 100f);
        s.name = name;
        return s;
    }

    static Color32 Hsv(float h, float s)
    {
        float r = Mathf.Clamp01(Mathf.Abs(h * 6f - 3f) - 1f);
        float g = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 2f));
        float b = Mathf.Clamp01(2f - Mathf.Abs(h * 6f - 4f));
        return new Color32((byte)(255 * (1f - s + s * r)), (byte)(255 * (1f - s + s * g)), (byte)(255 * (1f - s + s * b)), 255);
    }
}
