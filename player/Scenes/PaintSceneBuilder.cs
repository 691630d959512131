// The start's PaintScene, default composition (paint by number): what the scene file would hold, written in code.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uCPf;
using unitycoder_MobilePaint;

/// <summary>
/// Builds the paint-by-number scene in code. Components are created first, buttons are bound to
/// their methods as they are made, and reference fields are filled in at the end, once every target
/// exists.
/// </summary>
public static class PaintSceneBuilder
{
    public static void Build()
    {
        // The camera looks along +z at the 1000-unit drawing; CameraController zooms it between 100 and 1000.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        Camera cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        // With size 1000 the view is 2000 units tall, so at this zoom the 1000-unit drawing fills
        // half the screen's height.
        cam.orthographicSize = 1000f;
        // The camera may be moved onto the drawing's plane (hint, MoveToDefault): its view starts well behind it.
        cam.nearClipPlane = -50f;
        CameraController controller = camera.AddComponent<CameraController>();
        CameraZoom zoom = camera.AddComponent<CameraZoom>();

        // The drawing: a quad of 1000 x 1000 units showing the canvas under the line art; the picture goes under it.
        var drawing = new GameObject("Drawing") { tag = "Drawing", layer = SamplePictures.PaintLayer };
        drawing.transform.localScale = new Vector3(1000f, 1000f, 1f);
        MeshRenderer quad = drawing.AddComponent<MeshRenderer>();
        quad.material = new Material(Shader.Find("Unlit/Transparent")) { name = "Drawing" };
        quad.material.SetTexture("_MaskTex", SamplePictures.LineArt);
        MobilePaint paint = drawing.AddComponent<MobilePaint>();
        // Mouse input is on, and Commands drives the mouse with the first touch, so taps and drags
        // reach the painter.
        paint.enableMouse = true;
        paint.paintLayerMask = 1 << SamplePictures.PaintLayer;
        PointInitializer pi = drawing.AddComponent<PointInitializer>();
        ImageMergers mergers = drawing.AddComponent<ImageMergers>();
        mergers.box = quad;
        mergers.shareTest = drawing.AddComponent<Test>();

        // The drawing's corners, which CameraController turns into screen points for its pan and zoom bounds.
        var scaleAble = new GameObject("ScaleAble");
        // The corners sit at plus and minus 500, half the drawing's 1000 units, so they lie on the
        // quad's edges. ScaleAble is not parented to the drawing, so these values are world units.
        foreach (var corner in new[] { ("LowerLeft", -500, -500), ("UpperLeft", -500, 500), ("UpperRight", 500, 500), ("LowerRight", 500, -500) })
            PaintKit.Obj(corner.Item1, scaleAble.transform, new Vector3(corner.Item2, corner.Item3, 0));

        // Commands.Click sets the selection only when an EventSystem exists.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var fading = new GameObject("FadingController") { tag = "FadingController" };
        FadingController fc = fading.AddComponent<FadingController>();

        // The UI, in screen pixels (the canvas's centre is the screen's).
        Transform ui = PaintKit.Ui("Canvas", null, 540, 960, 1080, 1920).transform;

        Transform header = PaintKit.Ui("Header", ui, 0, 850, 1080, 220).transform;
        Button back = PaintKit.Btn("Back", header, -470, 50, 100, 100, pi.saving, "<");
        Button hint = PaintKit.Btn("Hint", header, -340, 50, 120, 100, pi.Takehint, "?");
        Text hintCount = PaintKit.Label("HintCount", hint.transform, "5", 36, Color.white, 45, 35);
        // Brush and ZoomMode get no handler from Btn, because theirs needs the button's own Image,
        // which exists only after Btn returns. The lambdas capture that Image.
        Button brush = PaintKit.Btn("Brush", header, -200, 50, 100, 100, null);
        Image brushIcon = brush.GetComponent<Image>();
        brush.onClick.AddListener(() => pi.ClickOnBrush(brushIcon));
        Button mode = PaintKit.Btn("ZoomMode", header, -80, 50, 100, 100, null);
        Image modeIcon = mode.GetComponent<Image>();
        mode.onClick.AddListener(() => zoom.ChangeMode(modeIcon));
        Button defaultPos = PaintKit.Btn("DefaultPosition", header, 40, 50, 100, 100, controller.defaultPosAssigner);
        Button resetZoom = PaintKit.Btn("ResetZoom", header, 160, 50, 100, 100, zoom.MoveToDefault);
        PaintKit.Btn("SaveToGallery", header, 300, 50, 100, 100, pi.SaveImageToGallery);
        PaintKit.Btn("Share", header, 440, 50, 100, 100, mergers.SharePartially);
        Text percentage = PaintKit.Label("Percentage", header, "0%", 36, Color.black, -400, -60);
        Image fill = PaintKit.Img("PercentageFill", header, 100, -60, 800, 30, new Color(0.3f, 0.75f, 0.35f));
        fill.fillAmount = 0f;

        // The palette: child 0 holds one button per colour, made by PointInitializer.
        GameObject colorsPanel = PaintKit.Img("ColorsPanel", ui, 0, -840, 1080, 240, new Color(1, 1, 1, 0.9f)).gameObject;
        // Content is the first child made under ColorsPanel, which is what makes it child 0.
        Transform content = PaintKit.Ui("Content", colorsPanel.transform, 0, 0, 1080, 240).transform;

        // The custom colour picker: a pick previews on NewColor and reaches PointInitializer.OnColorSelect.
        GameObject picking = PaintKit.Img("ColorSelectionPanel", ui, 0, 0, 900, 1000, Color.white).gameObject;
        UpdateColor update = picking.AddComponent<UpdateColor>();
        Image picker = PaintKit.Img("ColorPicker", picking.transform, 0, 150, 700, 500, Color.white);
        ColorPicker colorPicker = picker.gameObject.AddComponent<ColorPicker>();
        colorPicker.onColorChanged.AddListener(pi.OnColorSelect);
        Color[] picks = { new Color(0.95f, 0.5f, 0.1f), new Color(0.55f, 0.3f, 0.15f), new Color(0.1f, 0.7f, 0.7f),
            new Color(0.9f, 0.4f, 0.7f), new Color(0.5f, 0.5f, 0.5f), new Color(0.15f, 0.2f, 0.5f) };
        // Six preset buttons are spaced 116 px apart, from x -290 up to 290 for i = 5. Each lambda
        // captures c, a fresh local on every pass, so each button picks its own colour.
        for (int i = 0; i < picks.Length; i++)
        {
            Color c = picks[i];
            PaintKit.Btn("Pick" + i, picker.transform, -290 + 116 * i, -180, 100, 100, () => colorPicker.Pick(c)).GetComponent<Image>().color = c;
        }
        update.NewButton = PaintKit.Img("NewColor", picking.transform, 0, -250, 150, 150, Color.white).gameObject;
        PaintKit.Btn("Apply", picking.transform, 200, -420, 250, 100, pi.ApplyCustomColor, "Apply");
        PaintKit.Btn("Default", picking.transform, -200, -420, 250, 100, pi.ApplyDefaultColor, "Default");
        // Hidden at start, with everything inside it already wired.
        picking.SetActive(false);

        // The first-time tutorial: the hand moves to the chosen button; the toggle stores "CustomColorTutorial".
        GameObject tutorialPanel = PaintKit.Ui("ColorSelectionTutorialPanel", ui, 0, 0, 1080, 1920).gameObject;
        CustomColorSelectionTutorial tutorial = tutorialPanel.AddComponent<CustomColorSelectionTutorial>();
        tutorial.Hand = PaintKit.Img("Hand", tutorialPanel.transform, 0, 0, 120, 120, Color.white).gameObject;
        // global:: is needed because inside this class the name Build means the Build method, not
        // the Build helper class.
        tutorial.hands = new[] { global::Build.Blank("HandUp", Color.white), global::Build.Blank("HandDown", new Color(0.9f, 0.9f, 0.9f)) };
        // DontShowAgain is both a Button and a Toggle. A click flips isOn, which raises
        // onValueChanged and hands the toggle to the tutorial.
        Button dontShow = PaintKit.Btn("DontShowAgain", tutorialPanel.transform, 0, -300, 400, 80, null, "Don't show again");
        Toggle toggle = dontShow.gameObject.AddComponent<Toggle>();
        // isOn is set before the listener is added, so building the scene does not call the
        // tutorial.
        toggle.isOn = false;
        toggle.onValueChanged.AddListener(on => tutorial.CustomTutorialToggleAction(toggle));
        dontShow.onClick.AddListener(() => toggle.isOn = !toggle.isOn);
        tutorialPanel.SetActive(false);

        // The screen corners CameraController keeps (positions set in its Start).
        RectTransform[] screenCorners = new RectTransform[4];
        string[] cornerNames = { "ScreenBottomLeft", "ScreenUpperLeft", "ScreenUpperRight", "ScreenBottomRight" };
        // The corners are made in the order of cornerNames, and indexes 0 to 3 are assigned to the
        // controller's matching fields further down.
        for (int i = 0; i < 4; i++)
            screenCorners[i] = (RectTransform)PaintKit.Ui(cornerNames[i], ui, 0, 0, 10, 10).transform;

        // The completion panel waits below the screen until CompleteRegion moves it to CompletionShowPosition.
        GameObject showPosition = PaintKit.Ui("CompletionShowPosition", ui, 0, 0, 10, 10).gameObject;
        // At y -1500 with height 900, its top edge is at -1050, below the screen's bottom edge at
        // -960.
        GameObject completion = PaintKit.Img("CompletionPanel", ui, 0, -1500, 1000, 900, Color.white).gameObject;
        PaintKit.Btn("ShareCompleted", completion.transform, -300, -300, 250, 100, mergers.ShareEnable, "Share");
        // GlobalValues.EditedImage is read when the button is pressed, not when the scene is
        // built.
        PaintKit.Btn("ShareMerged", completion.transform, 0, -300, 250, 100, () => fc.Sharing(GlobalValues.EditedImage), "Share picture");
        PaintKit.Btn("SaveCompleted", completion.transform, 300, -300, 250, 100, pi.SaveImageToGallery, "Save");
        PaintKit.Btn("Gallery", completion.transform, -150, -420, 250, 100, fc.OnGallery, "Gallery");
        PaintKit.Btn("Home", completion.transform, 150, -420, 250, 100, fc.OnHomeScene, "Home");
        Button menu = PaintKit.Btn("Menu", completion.transform, 0, 400, 100, 100, null);
        GameObject menuIcon = PaintKit.Img("Icon", menu.transform, 0, 0, 60, 60, Color.black).gameObject;
        menu.onClick.AddListener(() => pi.ToggleMenu(menuIcon));
        completion.SetActive(false);

        // The fading panel is the last full-screen child made on the canvas, so it draws over
        // everything made before it.
        Image fadingPanel = PaintKit.Img("FadingPanel", ui, 0, 0, 1080, 1920, Color.black);
        fc.FadingPanel = fadingPanel.gameObject;
        fc.CalledFunction = string.Empty;
        fc.s1 = new GameObject[0];
        fc.s2 = new GameObject[0];
        // Only the header's back button is listed in interactionOffUI; s1 and s2 are empty.
        fc.interactionOffUI = new[] { back };

        // The sounds and the thumbnails: a copy made in an earlier scene is kept and these remove themselves.
        var sounds = new GameObject("SoundSettings");
        SoundSettings soundSettings = sounds.AddComponent<SoundSettings>();
        soundSettings.beep = sounds.AddComponent<AudioSource>();
        soundSettings.background = sounds.AddComponent<AudioSource>();
        soundSettings.success = sounds.AddComponent<AudioSource>();
        var images = new GameObject("IMAGES") { tag = "IMAGES" };
        // The thumbnail array has one empty slot per sample picture.
        images.AddComponent<AllImages>().tex = new Texture2D[SamplePictures.Count];

        controller.defaultPosButton = defaultPos;
        controller.DrawingCanvas = drawing.transform;
        controller.ScaleAble = scaleAble.transform;
        controller.ScreenBottomLeft = screenCorners[0];
        controller.ScreenUpperLeft = screenCorners[1];
        controller.ScreenUpperRight = screenCorners[2];
        controller.ScreenBottomRight = screenCorners[3];
        // The colour picker panel is shared: the controller and PointInitializer both get the same
        // object.
        controller.ColorSelectionPanel = picking;
        // The move limit equals the drawing's half-width of 500 units, the same value as the
        // ScaleAble corners.
        zoom.MoveLimit = 500f;
        zoom.move = global::Build.Blank("Move", Color.white);
        zoom.zoom = global::Build.Blank("Zoom", Color.white);
        zoom.ResetButton = resetZoom.gameObject;

        pi.ReferencePrefabImage = SamplePictures.PaletteButton;
        pi.Content = content;
        pi.box = quad;
        pi.completion = completion;
        pi.brushIcons = new[] { global::Build.Blank("BrushOff", Color.white), global::Build.Blank("BrushOn", Color.yellow) };
        // The brush button starts by showing the first icon, BrushOff.
        brushIcon.sprite = pi.brushIcons[0];
        pi.TopBackButton = back.gameObject;
        pi.ColorSelectionPanel = picking;
        pi.ColorSelectionTutorialPanel = tutorialPanel;
        pi._colorPicker = colorPicker;
        pi.ColorsPanel = colorsPanel;
        // PointInitializer gets the camera's GameObject, not its Camera component.
        pi.main_Camera = camera;
        pi.hintCount = hintCount;
        pi.PercentageCount = percentage;
        pi.PercentageFill = fill;
        pi.ToastPrefab = SamplePictures.ToastPrefab;
        pi.CompletionPanelShowPosition = showPosition;
    }
}

// Small helpers for composing the paint scenes and their sample prefabs.
internal static class PaintKit
{
    internal static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps local values, and localPosition is set afterwards, so
        // the position is always relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    // A UI object: a RectTransform of that size at (x, y) in its parent.
    internal static GameObject Ui(string name, Transform parent, float x, float y, float w, float h)
    {
        var go = new GameObject(name);
        // With the default centred anchors, sizeDelta is the full size and localPosition is the
        // centre relative to the parent's pivot, as the builders' numbers assume.
        RectTransform rt = go.AddComponent<RectTransform>();
        if (parent != null) rt.SetParent(parent, false);
        rt.localPosition = new Vector3(x, y, 0);
        rt.sizeDelta = new Vector2(w, h);
        return go;
    }

    internal static Image Img(string name, Transform parent, float x, float y, float w, float h, Color color, Sprite sprite = null)
    {
        Image image = Ui(name, parent, x, y, w, h).AddComponent<Image>();
        image.color = color;
        // A null sprite leaves a plain rectangle of the given colour.
        image.sprite = sprite;
        return image;
    }

    internal static Text Label(string name, Transform parent, string text, int size, Color color, float x = 0, float y = 0)
    {
        // Every label gets the same 160 by 60 box, whatever its text.
        Text label = Ui(name, parent, x, y, 160, 60).AddComponent<Text>();
        label.text = text;
        label.fontSize = size;
        label.color = color;
        return label;
    }

    // An Image with a Button (and a Text child when a caption is given).
    internal static Button Btn(string name, Transform parent, float x, float y, float w, float h, UnityAction click, string caption = null)
    {
        Image image = Img(name, parent, x, y, w, h, Color.white);
        Button button = image.gameObject.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        // The caption is a centred child named Text, at size 32 in black.
        if (caption != null) Label("Text", image.transform, caption, 32, Color.black);
        return button;
    }

    /// <summary>
    /// Builds a w by h RGBA32 texture without mipmaps from one colour per pixel. Row y starts at
    /// index y * w, so for w = 4 pixel (1, 2) lands at index 9.
    /// </summary>
    internal static Texture2D Tex(int w, int h, Func<int, int, Color32> pixel)
    {
        var pixels = new Color32[w * h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                pixels[y * w + x] = pixel(x, y);
        var t = new Texture2D(w, h, TextureFormat.RGBA32, false);
        t.SetPixels32(pixels);
        // Apply is what makes the pixels set above take effect in the texture.
        t.Apply();
        return t;
    }
}
