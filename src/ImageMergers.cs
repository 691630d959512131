/*
 * Alpha-composites a top texture over an equal-sized bottom one, keeps the result in GlobalValues,
 * writes it as a PNG plus a 256×256 copy, and stores the copy in the AllImages list. It then
 * records the active grandchildren of the first child in PlayerPrefs. Each merge also starts a
 * sharing coroutine that waits for ShareEnable, shares the saved PNG and then waits again.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ImageMergers : MonoBehaviour
{
    public MeshRenderer box;
    public bool IsCompleted;
    public Test shareTest;
    private bool share;

    public void Save(Texture2D aBottom, Texture2D aTop)
    {
        StartCoroutine(AlphaBlend(aBottom, aTop));
    }

    public IEnumerator AlphaBlend(Texture2D aBottom, Texture2D aTop)
    {
        // The size check comes after this one-second wait, so a size mismatch throws inside the
        // coroutine a second after Save.
        yield return new WaitForSeconds(1f);
        if (aBottom.width != aTop.width || aBottom.height != aTop.height)
            throw new System.InvalidOperationException("AlphaBlend only works with two equal sized images");
        var bData = aBottom.GetPixels();
        var tData = aTop.GetPixels();
        int count = bData.Length;
        var rData = new Color[count];
        for (int i = 0; i < count; i++)
        {
            var B = bData[i];
            var T = tData[i];
            float srcF = T.a;
            float destF = 1f - T.a;
            float alpha = srcF + destF * B.a;
            // Standard "over" blend with straight alpha: the top pixel covers the base by T.a. For
            // example, T.a = 0.5 over B.a = 1 gives alpha = 0.5 + 0.5 × 1 = 1. Where both are fully
            // transparent, so is the result.
            var R = alpha > 0 ? (T * srcF + B * B.a * destF) / alpha : Color.clear;
            // Dividing the whole Color also scaled its alpha channel, so the composite alpha must
            // be set again here.
            R.a = alpha;
            rData[i] = R;
        }

        var res = new Texture2D(aTop.width, aTop.height);
        res.SetPixels(rData);
        res.Apply();
        GlobalValues.EditedImage = res;
        // The coroutine runs at once up to its wait, so the beep plays before SaveImage writes the
        // file it later reads.
        StartCoroutine(ShareCompletedImage(res));
        SaveImage(res);
    }

    public void SaveImage(Texture2D tex)
    {
        // The name has no extension, and ShareCompletedImage reads back this same path.
        string finalFilePath = Path.Combine(Application.persistentDataPath, "ImageName=" + GlobalValues.LoadedSpriteName);
        byte[] finalbytes = tex.EncodeToPNG();
        File.WriteAllBytes(finalFilePath, finalbytes);
        if (!Directory.Exists(Path.Combine(Application.persistentDataPath, "SmallImages")))
        {
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "SmallImages"));
        }

        finalFilePath = Path.Combine(Path.Combine(Application.persistentDataPath, "SmallImages"),
            "ImageName=" + GlobalValues.LoadedSpriteName);
        finalbytes = TextureScale.Point(tex, 256, 256).EncodeToPNG();
        File.WriteAllBytes(finalFilePath, finalbytes);

        var texture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
        texture.LoadImage(finalbytes);
        // LoadedSpriteName must parse as an integer index into tex, or Convert.ToInt32 throws.
        GameObject.FindGameObjectWithTag("IMAGES").GetComponent<AllImages>().tex[System.Convert.ToInt32(GlobalValues.LoadedSpriteName)] = texture;
        SettingPlayerPrefs(transform.GetChild(0).transform);
    }

    public void SettingPlayerPrefs(Transform Image)
    {
        // Keys take the form sprite,sibling index,name with an empty value: sprite "3", child
        // index 2 and grandchild "A" give "3,2,A". Inactive grandchildren get no key.
        for (int i = 0; i < Image.childCount; i++)
        {
            for (int j = 0; j < Image.GetChild(i).childCount; j++)
            {
                if (Image.GetChild(i).GetChild(j).gameObject.activeInHierarchy == false)
                    continue;
                PlayerPrefs.SetString(
                    GlobalValues.LoadedSpriteName + "," +
                    Image.GetChild(i).GetSiblingIndex() + "," +
                    Image.GetChild(i).GetChild(j).gameObject.name,
                    string.Empty);
            }
        }

        // SharePartially clears BackToGallery, so a partial share stays in this scene.
        if (!IsCompleted && PointInitializer.BackToGallery)
            Application.LoadLevel("Gallery");
    }

    public void ShareEnable()
    {
        share = true;
    }

    public IEnumerator ShareCompletedImage(Texture2D tex)
    {
        SoundSettings.BeepSound.Play();
        yield return new WaitWhile(() => !share);
        if (File.Exists(Path.Combine(Application.persistentDataPath, "ImageName=" + GlobalValues.LoadedSpriteName)))
        {
            var Bytes = File.ReadAllBytes(Path.Combine(Application.persistentDataPath,
                "ImageName=" + GlobalValues.LoadedSpriteName));
            // LoadImage resizes the texture to the PNG's own size, so 1000×1000 is only the
            // starting size.
            var savedTexture = new Texture2D(1000, 1000, TextureFormat.ARGB32, false);
            savedTexture.LoadImage(Bytes);

            shareTest.ShareScreenshotWithText(savedTexture);
            // Resetting the flag and restarting lets each later ShareEnable share once more. If
            // the file is missing, the coroutine ends without restarting.
            share = false;
            StartCoroutine(ShareCompletedImage(savedTexture));
        }
    }

    public void SharePartially()
    {
        SoundSettings.BeepSound.Play();
        PointInitializer.BackToGallery = false;
        StartCoroutine(InstantShare());
    }

    private IEnumerator InstantShare()
    {
        Save(GetComponent<MeshRenderer>().material.GetTexture("_MainTex") as Texture2D,
            GetComponent<MeshRenderer>().material.GetTexture("_MaskTex") as Texture2D);
        // This wait is longer than AlphaBlend's one-second delay, so the merged file exists before
        // sharing is enabled.
        yield return new WaitForSeconds(1.5f);
        ShareEnable();
    }
}
