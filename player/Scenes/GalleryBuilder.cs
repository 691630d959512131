// The start's Gallery, default composition (SimpleDemo on the EnhancedScroller): what the scene file would hold.
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class GalleryBuilder
{
    public static void Build()
    {
        MainCamera();
        Events();
        Sounds();
        AllImages images = Images();
        Add<CustomAds>(Obj("CustomAds"));
        Add<PrefabReference>(Obj("PrefabReference"));
        FadingController fc = Fading();

        GameObject canvas = UiCanvas();
        Add<BackGroundEffect>(Panel("Background", canvas, 1080, 1920));
        Add<BannerAdjustment>(Panel("BannerSpace", canvas, 1080, 150, 0, 885));
        GameObject header = Panel("Header", canvas, 1080, 150, 0, 735);
        Text title = Txt("Gallery", header, "Gallery");
        Button home = Btn("HomeButton", header, fc.OnHomeScene, "Home");

        // The loader fills AllImages once per run, then shows the activation panels and hides itself.
        GameObject loader = Panel("Loader", canvas, 1080, 1920);
        LoadingContent loading = Add<LoadingContent>(loader);
        Image progress = Img("Progress", loader, Color.green);
        progress.fillAmount = 0;
        Add<IconRotater>(Img("Spinner", loader, Color.white, Blank("Spinner")).gameObject);

        // The list: rows of two pictures with rows of promotions, jumping to the last picture opened.
        GameObject list = Panel("ScrollPanel", canvas, 1080, 1500, 0, -150, false);
        GameObject scrollerObject = Panel("Scroller", list, 1080, 1500);
        EnhancedScroller scroller = Add<EnhancedScroller>(scrollerObject);
        SimpleDemo demo = Add<SimpleDemo>(scrollerObject);
        demo.scroller = scroller;
        demo.cellViewPrefab = SamplePrefabs.Cell;
        Add<ScrollToSpecific>(scrollerObject).vScroller = scroller;

        // A small grid of picture tiles for ButtonListener.clickButton, its columns named by their index. The
        // component is disabled: only the buttons call it (its Start looks for the paint scene's drawing).
        GameObject featured = Panel("Featured", canvas, 1080, 300, 0, -850, false);
        ButtonListener listener = Add<ButtonListener>(featured);
        listener.enabled = false;
        for (int column = 4; column <= 6; column++)
        {
            GameObject col = Panel(column.ToString(), featured, 300, 300, (column - 5) * 320, 0);
            for (int row = 0; row < 2; row++)
            {
                Button tile = Btn("Tile" + row, col, null);
                Image image = tile.GetComponent<Image>();
                image.sprite = Blank((column * 2 + row).ToString());
                tile.onClick.AddListener(() => listener.clickButton(image));
            }
        }

        GameObject message = Panel("MessageBox", canvas, 800, 200);
        message.tag = "MessageBox";
        Add<Image>(message).enabled = false;
        Txt("Message", message, "No video available. Check your connection.").enabled = false;

        LoadingPanel(canvas, fc);
        Add<LocalizationTextUpdate>(Obj("Localization")).allTexts = new[] { title };

        loading.script = images;
        loading.loadingImage = progress;
        loading.ActivationPanel = new[] { list, featured };
        FadingPanel(canvas, fc, home);
    }
}
