// The start's Gallery, classic composition (GalleryScene's list of free-paint pictures): what the scene file would hold.
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Creates the Gallery's objects in code through Build's static helpers, then points the
/// GalleryScene component at the list, the tile prefab and the classic sample set.
/// </summary>
public static class GalleryClassicBuilder
{
    public static void Build()
    {
        MainCamera();
        Events();
        Sounds();
        FadingController fc = Fading();
        GalleryScene gallery = Add<GalleryScene>(Obj("GalleryScene"));

        GameObject canvas = UiCanvas();
        Add<BackGroundEffect>(Panel("Background", canvas, 1080, 1920));
        Add<BannerAdjustment>(Panel("BannerSpace", canvas, 1080, 150, 0, 885));
        GameObject header = Panel("Header", canvas, 1080, 150, 0, 735);
        Txt("Title", header, "Gallery");
        // BackButton is bound on the gallery component made above, so that component must exist
        // before the header's button.
        Button back = Btn("BackButton", header, gallery.BackButton, "Back");
        GameObject list = Panel("List", canvas, 1080, 1500, 0, -150);
        // The list lays out its tiles in 300 by 300 cells.
        Add<GridLayoutGroup>(list).cellSize = new Vector2(300, 300);

        gallery.list_Parrent = list;
        gallery.list_child_Prefab = SamplePrefabs.ListTile;
        gallery.totalSprites = SamplePictures.ClassicCount;
        gallery.resourcePath = SamplePictures.ClassicResourcePath;
        FadingPanel(canvas, fc, back);
    }
}
