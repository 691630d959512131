// Sample content of the start (input, not game data): the prefabs of the home screen and the gallery that the
// scenes' inspector fields point at, and the placeholder thumbnails, registered as the asset database would hold them.
using EnhancedScrollerDemos.SuperSimpleDemo;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SamplePrefabs
{
    /// <summary>HomeScene.add_Banner_Prefab: the ad manager the home screen creates once per run.</summary>
    public static GameObject Banner { get; private set; }
    /// <summary>ContentLoader.AdReference: a promotion tile, its RawImage in child 0.</summary>
    public static GameObject HomeAdTile { get; private set; }
    /// <summary>SimpleDemo.cellViewPrefab: a row of two slots, each a picture tile with its lock in child 0.</summary>
    public static CellView Cell { get; private set; }
    /// <summary>GalleryScene.list_child_Prefab (classic): a tile Image with a Button, the picture Image in its child.</summary>
    public static GameObject ListTile { get; private set; }

    public static void Register()
    {
        Banner = Host.NewPrefab("add_Banner_Prefab");
        Banner.AddComponent<GoogleMobileAdsDemoScript>();
        Banner.AddComponent<Ads_Script>();

        HomeAdTile = Prefab("Ad", 300, 300);
        Ui<RawImage>("Promotion", HomeAdTile);

        GameObject cell = Prefab("CellView", 1080, 300);
        GameObject[] pictures = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject slot = Panel("Slot" + (i + 1), cell, 500, 300, i == 0 ? -270 : 270, 0);
            GameObject picture = Panel("Picture", slot, 480, 280);
            Img("Lock", picture, Color.white, Blank("Lock"), false);
            Add<RawImage>(picture);
            Button button = Add<Button>(picture);
            // The tile's button hands the tile itself to its buttonListening.
            Call(button, Add<buttonListening>(picture), "OnSelectionClick", picture);
            pictures[i] = picture;
        }
        Cell = Add<CellView>(cell);
        Cell.Image1 = pictures[0];
        Cell.Image2 = pictures[1];

        ListTile = Prefab("ListTile", 300, 300);
        Img("Picture", ListTile, Color.white);
        Add<Image>(ListTile);
        Add<Button>(ListTile);

        // The bundled thumbnails "SmallImages/<i>": blank placeholders.
        for (int i = 0; i < PictureCount; i++)
            Host.RegisterAsset("SmallImages/" + i, BlankTex(i.ToString(), new Color(0.9f, 0.9f, 0.9f)));
    }
}
