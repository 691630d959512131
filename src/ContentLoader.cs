/*
 * Fills this object's children with 88 numbered item tiles and then 20 promotion entries, creating
 * one object per frame so the work is spread over many frames. Tiles 48 onward that are not marked
 * unlocked in PlayerPrefs show an extra child. The ads are slotted in among the tiles by sibling
 * index, and the number taken from the last promotion texture's name is stored in
 * GlobalValues.lastLoadedAd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class ContentLoader : MonoBehaviour
{
    public GameObject[] objects;
    public GameObject PrefabReference;
    public GameObject AdReference;

    // Use this for initialization
    void Start()
    {
        // Reset to 0 here so it stays 0 until the last ad is built at the very end of LoadContent.
        GlobalValues.lastLoadedAd = 0;
        StartCoroutine(LoadContent());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadContent()
    {
        for (int i = 0; i < 88; i++)
        {
            yield return new WaitForEndOfFrame();
            GameObject obj = Instantiate(PrefabReference);
            obj.name = i.ToString();
            obj.transform.SetParent(transform);
            // SetParent keeps the world transform by default, which can change the local scale
            // under a scaled parent, so the scale is set back to one.
            obj.transform.localScale = Vector3.one;
            // Only tiles 48 to 87 can be locked, and a missing "Unlocked"+i key reads as 0, so
            // such a tile counts as locked until a non-zero value is saved under its key.
            if (i > 47 && PlayerPrefs.GetInt("Unlocked" + i, 0) == 0)
            {
                Debug.Log("Unlocked" + i.ToString() + "===" + PlayerPrefs.GetInt("Unlocked" + i));
                obj.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }

        }

        yield return new WaitForEndOfFrame();
        int randomStart = UnityEngine.Random.Range(0,15);

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForEndOfFrame();
            GameObject obj = Instantiate(AdReference);
            obj.name = "Ad";
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;
            // Ad pair k goes at 10k+8 and 10k+9, and because earlier ads are already in the list,
            // each block of ten children is eight tiles then two ads: after the first pair,
            // indices 10 to 17 hold tiles 8 to 15, so the pair at 18 and 19 follows tile 15. Ten
            // pairs cover tiles 0 to 79, leaving tiles 80 to 87 after the last ad.
            if (i == 0)
            {
                obj.transform.SetSiblingIndex(8);
            }
            else if (i == 1)
            {
                obj.transform.SetSiblingIndex(8 + 1);
            }
            else if (i == 2)
            {
                obj.transform.SetSiblingIndex(18);
            }
            else if (i == 3)
            {
                obj.transform.SetSiblingIndex(18 + 1);
            }
            else if (i == 4)
            {
                obj.transform.SetSiblingIndex(28);
            }
            else if (i == 5)
            {
                obj.transform.SetSiblingIndex(28 + 1);
            }
            else if (i == 6)
            {
                obj.transform.SetSiblingIndex(38);
            }
            else if (i == 7)
            {
                obj.transform.SetSiblingIndex(38 + 1);
            }
            else if (i == 8)
            {
                obj.transform.SetSiblingIndex(48);
            }
            else if (i == 9)
            {
                obj.transform.SetSiblingIndex(48 + 1);
            }
            else if (i == 10)
            {
                obj.transform.SetSiblingIndex(58);
            }
            else if (i == 11)
            {
                obj.transform.SetSiblingIndex(58 + 1);
            }
            else if (i == 12)
            {
                obj.transform.SetSiblingIndex(68);
            }
            else if (i == 13)
            {
                obj.transform.SetSiblingIndex(68 + 1);
            }
            else if (i == 14)
            {
                obj.transform.SetSiblingIndex(78);
            }
            else if (i == 15)
            {
                obj.transform.SetSiblingIndex(78 + 1);
            }
            else if (i == 16)
            {
                obj.transform.SetSiblingIndex(88);
            }
            else if (i == 17)
            {
                obj.transform.SetSiblingIndex(88 + 1);
            }
            else if (i == 18)
            {
                obj.transform.SetSiblingIndex(98);
            }
            else if (i == 19)
            {
                obj.transform.SetSiblingIndex(99);
            }
            // Ad i uses the texture at Resources/Promotion/(i+1), so the ads show Promotion/1 to
            // Promotion/20 in order.
            obj.transform.GetChild(0).GetComponent<RawImage>().texture = Resources.Load("Promotion/" + (i+1).ToString(), typeof(Texture2D)) as Texture2D;
            if (i == 19)
            {
                // A loaded asset's name is its file name, so lastLoadedAd becomes 20 when
                // Promotion/20 loads; Convert.ToInt16 throws FormatException for a name that is
                // not a whole number.
                GlobalValues.lastLoadedAd = Convert.ToInt16(obj.transform.GetChild(0).GetComponent<RawImage>().texture.name);
            }
        }
    }
}
