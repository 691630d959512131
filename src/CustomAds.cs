using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The gallery's promotions of the publisher's other apps: promotion i shows the texture
/// Resources/Promotion/&lt;i&gt;Ad and opens the store page of appUrls[i].
/// </summary>
public class CustomAds : MonoBehaviour
{
    /// <summary>
    /// A row of promotions every adOffset slots (two slots a row); must not be 2 or 3.
    /// </summary>
    public int adOffset = 10;

    /// <summary>
    /// Store ids of the promoted apps. Placeholders for the publisher's app list.
    /// </summary>
    public string[] appUrls = { "com.example.app1", "com.example.app2", "com.example.app3", "com.example.app4", "com.example.app5" };

    /// <summary>
    /// Slot index -> the promotion shown there, so a slot keeps its promotion when its row is
    /// shown again.
    /// </summary>
    public Dictionary<int, int> DisplayAdsIndex = new Dictionary<int, int>();

    public int RandomAdsIndex()
    {
        return Random.Range(0, appUrls.Length);
    }

    /// <summary>
    /// Shows another promotion on the tile (named by its slot index) and remembers it for the slot.
    /// </summary>
    public void switchAds(GameObject tile)
    {
        RawImage image = tile.GetComponent<RawImage>();
        int shownIndex = int.Parse(image.texture.name.Replace("Ad", string.Empty));
        int adIndex = RandomAdsIndex();
        if (appUrls.Length > 1)
        {
            while (adIndex == shownIndex)
            {
                adIndex = RandomAdsIndex();
            }
        }
        image.texture = Resources.Load("Promotion/" + adIndex + "Ad", typeof(Texture2D)) as Texture2D;
        DisplayAdsIndex[int.Parse(tile.name)] = adIndex;
    }
}
