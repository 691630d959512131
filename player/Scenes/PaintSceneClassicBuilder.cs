// The start's PaintScene, classic composition (free paint): what the scene file would hold, written in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the free-paint scene in code around one picture. The camera is sized to the picture, and
/// buttons are bound to PaintSceneUIScript and ItemsLocker methods as they are made. The fields are
/// filled at the end, and press hooks for painting are registered with Commands.
/// </summary>
public static class PaintSceneClassicBuilder
{
    public static void Build()
    {
        // The picture (GlobalValues.currentImage, else the first sample) fills the screen's width.
        Sprite picture = GlobalValues.currentImage ? GlobalValues.currentImage : SamplePictures.ClassicPictures[0];
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        Camera cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        // orthographicSize is half the view's height in units, and this value makes the view
        // exactly as wide as the picture. For a 1000 px sprite at 100 pixels per unit on a 1080 by
        // 1920 screen: 10 * 1920 / 2160 ≈ 8.89, giving a view 17.78 units tall and 10 units wide.
        cam.orthographicSize = picture.rect.width / picture.pixelsPerUnit * Screen.height / (2f * Screen.width);

        // The canvas sprite (made by PaintingScript.Awake) under the border, the picture's outline.
        var painting = new GameObject("Painting");
        SpriteRenderer canvas = PaintKit.Obj("PaintCanvas", painting.transform, Vector3.zero).AddComponent<SpriteRenderer>();
        // The border sits 0.1 nearer the camera at z -10, in front of the canvas sprite.
        SpriteRenderer border = PaintKit.Obj("Border", painting.transform, new Vector3(0, 0, -0.1f)).AddComponent<SpriteRenderer>();
        border.sprite = picture;
        PaintingScript paintingScript = painting.AddComponent<PaintingScript>();
        DesolveSpriteTest desolve = painting.AddComponent<DesolveSpriteTest>();
        desolve.ImageToFill = canvas;
        desolve.Border = border;

        new GameObject("EventSystem").AddComponent<EventSystem>();
        var fading = new GameObject("FadingController") { tag = "FadingController" };
        FadingController fc = fading.AddComponent<FadingController>();
        // The UI script and the items locker each get their own object, outside the canvas.
        PaintSceneUIScript ui = new GameObject("PaintSceneUI").AddComponent<PaintSceneUIScript>();
        ItemsLocker locker = new GameObject("ItemsLocker").AddComponent<ItemsLocker>();

        Transform root = PaintKit.Ui("Canvas", null, 540, 960, 1080, 1920).transform;

        // Colour options behind the picture: ChildIndexController numbers one button per option, Set_On shows one.
        Transform backdrops = PaintKit.Ui("Backdrops", root, 0, 0, 1080, 1920).transform;
        Color[] backdropColors = { Color.white, new Color(1f, 0.97f, 0.88f), new Color(0.88f, 0.95f, 1f) };
        for (int i = 0; i < backdropColors.Length; i++)
        {
            Image backdrop = PaintKit.Img("Backdrop" + i, backdrops, 0, 0, 1080, 1920, backdropColors[i]);
            backdrop.gameObject.AddComponent<myColor>().ThisColor = backdropColors[i];
            backdrop.gameObject.SetActive(i == 0);
        }

        Transform header = PaintKit.Ui("Header", root, 0, 860, 1080, 200).transform;
        Animator headerAnimator = header.gameObject.AddComponent<Animator>();
        PaintKit.Btn("Back", header, -460, 0, 120, 120, ui.GoBack, "<");
        PaintKit.Btn("Undo", header, -280, 0, 120, 120, ui.UndoPaint, "Undo");
        PaintKit.Btn("Redo", header, -130, 0, 120, 120, ui.ReDoPaint, "Redo");
        // The Erase button, captioned New, opens the dialog, and that dialog's No button calls the
        // same method.
        PaintKit.Btn("Erase", header, 20, 0, 120, 120, ui.ShowEraseDialog, "New");
        PaintKit.Btn("SaveMenu", header, 170, 0, 120, 120, ui.OPenSavePanel, "Save");
        PaintKit.Btn("HideShow", header, 460, 0, 120, 120, ui.HideShowButtons, "^");

        // The footer: the tools (MyController marks the chosen one), the colour wheel, the swatches and the options.
        Transform footer = PaintKit.Ui("Footer", root, 0, -800, 1080, 320).transform;
        Animator footerAnimator = footer.gameObject.AddComponent<Animator>();
        MyController marks = footer.gameObject.AddComponent<MyController>();
        var tools = new List<Image>();
        // Each tool sits at x -460 plus 150 per tool already made: Eraser at -460, Brush at -310,
        // FloodFill at -160. Only FloodFill's marker starts shown, since tools.Count is 2 only for
        // it.
        foreach (var tool in new (string, System.Action)[] { ("Eraser", ui.Eraser), ("Brush", ui.showBrushPanel), ("FloodFill", ui.FlootFillType) })
        {
            Button b = PaintKit.Btn(tool.Item1, footer, -460 + 150 * tools.Count, 100, 120, 120, null);
            PaintKit.Img("Marker", b.transform, 0, -70, 100, 10, Color.black).gameObject.SetActive(tools.Count == 2);
            System.Action act = tool.Item2;
            GameObject go = b.gameObject;
            // A click runs the tool's own action first, then tells MyController which button is
            // chosen.
            b.onClick.AddListener(() => { act(); marks.OnComponentSelection(go); });
            tools.Add(b.GetComponent<Image>());
        }
        // outliners and buttonsImage keep the order Eraser, Brush, FloodFill. The locker below
        // relies on this order, taking tools[1] as Brush and tools[2] as FloodFill.
        marks.outliners = tools.ToArray();

        // The dial is made before the Wheel button so the button's lambda can capture it. It is a
        // child of the canvas, not of the footer.
        GameObject colorDial = PaintKit.Img("ColorDial", root, 0, 0, 800, 800, new Color(1, 1, 1, 0.95f)).gameObject;
        PaintKit.Btn("Wheel", footer, 0, 100, 120, 120, () => colorDial.SetActive(true), "Wheel");

        Transform colorList = PaintKit.Ui("ColorList", footer, 0, -20, 1000, 110).transform;
        GridLayoutGroup grid = colorList.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(100, 100);
        grid.spacing = new Vector2(10, 0);
        colorList.gameObject.AddComponent<ContentFitter>();
        Color[] swatches = { Color.red, new Color(1f, 0.55f, 0f), new Color(1f, 0.9f, 0.1f), new Color(0.2f, 0.7f, 0.2f),
            new Color(0.1f, 0.4f, 0.9f), new Color(0.55f, 0.25f, 0.75f), new Color(0.95f, 0.5f, 0.7f),
            new Color(0.55f, 0.35f, 0.15f), new Color(0.1f, 0.75f, 0.75f) };
        for (int i = 0; i < swatches.Length; i++)
        {
            // Swatches step 110 px, the grid's 100 px cell plus 10 px of spacing, from -440 up to
            // 440 for i = 8.
            Button swatch = PaintKit.Btn("Color" + i, colorList, -440 + 110 * i, 0, 100, 100, null);
            swatch.GetComponent<Image>().color = swatches[i];
            swatch.gameObject.AddComponent<SelectedColor>().CurrentColor = swatches[i];
            GameObject go = swatch.gameObject;
            swatch.onClick.AddListener(() => ui.SelectColor(go));
            // The last three swatches (6 to 8) get a hidden Lock image.
            if (i >= 6)
                PaintKit.Img("Lock", swatch.transform, 0, 0, 60, 60, Color.gray).gameObject.SetActive(false);
        }

        GameObject options = PaintKit.Ui("Options", footer, 0, -130, 1000, 90).gameObject;
        ChildIndexController indexer = options.AddComponent<ChildIndexController>();
        indexer.Reference = SamplePictures.OptionButton;
        indexer.ParentReference = backdrops.gameObject;

        // The brush panel: the brush numbers (7 is the texture brush), and four sizes (an icon in a highlight).
        GameObject brushPanel = PaintKit.Img("BrushPanel", root, 0, -480, 1080, 300, new Color(1, 1, 1, 0.95f)).gameObject;
        var brushImages = new List<Image>();
        for (int n = 1; n <= 7; n++)
        {
            // number is copied because a for loop's n is one variable shared by all passes. A
            // lambda capturing n would read 8 for every button once the loop ends.
            int number = n;
            Button b = PaintKit.Btn(n == 7 ? "TextureBrush" : "Brush" + n, brushPanel.transform, -450 + 150 * (n - 1), 70, 120, 120, null, n.ToString());
            // The texture brush, number 7, gets two listeners that run in the order added:
            // SelectBrush with the brush path, then brushIndex(7).
            if (n == 7)
                b.onClick.AddListener(() => ui.SelectBrush(SamplePictures.BrushPath));
            b.onClick.AddListener(() => ui.brushIndex(number));
            brushImages.Add(b.GetComponent<Image>());
        }
        var sizeImages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // index is copied for the same reason as number. Each size button has a clear
            // background with the BrushDot icon inside.
            int index = i;
            Button b = PaintKit.Btn("Size" + i, brushPanel.transform, -225 + 150 * i, -70, 120, 120, null);
            b.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Image icon = PaintKit.Img("Icon", b.transform, 0, 0, 80, 80, Color.white, SamplePictures.BrushDot);
            sizeImages[i] = icon;
            b.onClick.AddListener(() => { ui.BrushSelected_BGChange(index); ui.SelectBrusSize(icon); });
        }

        GameObject savePanel = PaintKit.Img("SavePanel", root, 0, 0, 900, 1100, Color.white).gameObject;
        // The preview also becomes PaintingScript's sharePanelSpriteRendrer and the UI's
        // ShareImagePanelImage.
        Image preview = PaintKit.Img("Preview", savePanel.transform, 0, 150, 700, 700, Color.white);
        PaintKit.Btn("Save", savePanel.transform, -300, -420, 250, 100, ui.SaveImage, "Save");
        PaintKit.Btn("Share", savePanel.transform, 0, -420, 250, 100, ui.ShareImage, "Share");
        PaintKit.Btn("Close", savePanel.transform, 300, -420, 250, 100, ui.HideSavePanel, "Close");

        GameObject eraseDialog = PaintKit.Img("EraseDialog", root, 0, 0, 800, 400, Color.white).gameObject;
        PaintKit.Btn("Yes", eraseDialog.transform, -150, -100, 250, 100, ui.NewImgae, "Yes");
        PaintKit.Btn("No", eraseDialog.transform, 150, -100, 250, 100, ui.ShowEraseDialog, "No");

        // The rate / like prompt that unlocks the locked swatches.
        GameObject likeRate = PaintKit.Img("LikeRate", root, 0, 0, 900, 700, Color.white).gameObject;
        GameObject rateImage = PaintKit.Ui("RateImage", likeRate.transform, 0, 100, 800, 300).gameObject;
        PaintKit.Btn("Rate", rateImage.transform, 0, 0, 300, 100, locker.RateClicked, "Rate");
        GameObject likeImage = PaintKit.Ui("LikeImage", likeRate.transform, 0, 100, 800, 300).gameObject;
        PaintKit.Btn("Like", likeImage.transform, 0, 0, 300, 100, locker.LikeClicked, "Like");
        PaintKit.Btn("Cancel", likeRate.transform, 0, -250, 300, 100, locker.CancelClicked, "Cancel");
        rateImage.SetActive(false);
        likeImage.SetActive(false);
        likeRate.SetActive(false);

        // The colour wheel dialog (Painter.OnGUI draws it while open).
        Painter painter = colorDial.AddComponent<Painter>();
        painter.ColorDial = colorDial;
        painter.colorCircle = SamplePictures.ColorWheel;
        // The wheel's GUI skin is a fresh GUISkin that has only a name.
        painter.gskin = new GUISkin { name = "PaintSkin" };
        PaintKit.Btn("WheelOk", colorDial.transform, -150, -330, 250, 100, painter.OkBtn, "OK");
        PaintKit.Btn("WheelCancel", colorDial.transform, 150, -330, 250, 100, painter.CancelBtn, "Cancel");
        colorDial.SetActive(false);

        Image fadingPanel = PaintKit.Img("FadingPanel", root, 0, 0, 1080, 1920, Color.black);
        fc.FadingPanel = fadingPanel.gameObject;
        fc.CalledFunction = string.Empty;
        fc.s1 = new GameObject[0];
        fc.s2 = new GameObject[0];
        // Unlike the paint-by-number scene, no button is listed in interactionOffUI here.
        fc.interactionOffUI = new Button[0];

        paintingScript.defaultBrushTexture = SamplePictures.BrushDot;
        paintingScript.spriteRenderer = canvas;
        paintingScript.borderImage = border;
        paintingScript.desolvescript = desolve;
        // totalBrushes matches the seven brush buttons made above, and colors is a new list
        // holding the nine swatch colours.
        paintingScript.totalBrushes = 7;
        paintingScript.colors = new List<Color>(swatches);
        paintingScript.sharePanelSpriteRendrer = preview;

        locker.ColorList = colorList.gameObject;
        locker.Brush = tools[1].gameObject;
        locker.FloodFill = tools[2].gameObject;
        locker.LikeImage = likeImage;
        locker.RateImage = rateImage;
        locker.LikeRate = likeRate;

        ui.back_LevelName = "Gallery";
        ui.FooterAnimator = footerAnimator;
        ui.HeaderAnimator = headerAnimator;
        ui.LikeRate = likeRate;
        ui.LikeImage = likeImage;
        ui.RateImage = rateImage;
        ui.eraseDialog = eraseDialog;
        ui.SavePanel = savePanel;
        // The UI script receives the brush panel itself as anim.
        ui.anim = brushPanel;
        ui.BackgroundColors = backdropColors;
        ui.buttonsImage = tools.ToArray();
        global::Build.SetField(ui, "FillImageSprite", canvas);
        ui.PaintTextureSprite = canvas;
        ui.brush_Size_Images = sizeImages;
        ui.BrushImages = brushImages.ToArray();
        ui.desolvesprite = desolve;
        ui.ShareImagePanelImage = preview;

        // The paint panel's event trigger: a press on the picture calls these around it (the open wheel dialog covers it).
        Commands.PressHooks.Add((() => { if (!colorDial.activeSelf) ui.PointerDownPaintEnable(); }, ui.PointerUPPaintDisable));
    }
}
