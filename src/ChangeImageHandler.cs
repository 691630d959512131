/*
 * Shows a thumbnail for the picture named by the parent object, preferring a saved copy under
 * persistentDataPath/SmallImages over the bundled Resources image, and marks it completed from
 * PlayerPrefs. Other methods pass the selection on to the Loading object's LoadingDecision, or
 * delete a saved picture and blank its completion flag and its per-part PlayerPrefs entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using System.Text;
public class ChangeImageHandler : MonoBehaviour
{
    private void Start()
    {
        if (Directory.Exists(Path.Combine(Application.persistentDataPath, "SmallImages")) && File.Exists(Path.Combine(Path.Combine(Application.persistentDataPath, "SmallImages"), "ImageName=" + transform.parent.name)))
        {
            byte[] array = File.ReadAllBytes(Path.Combine(Path.Combine(Application.persistentDataPath, "SmallImages"), "ImageName=" + transform.parent.name));
            // The 1000x1000 size is only a starting size; LoadImage resizes the texture to the
            // decoded image.
            Texture2D texture2D = new Texture2D(1000, 1000, TextureFormat.ARGB32, false);
            texture2D.LoadImage(array);
            GetComponent<RawImage>().texture = texture2D;
            if (PlayerPrefs.GetString("Image" + transform.parent.name + "IsCompleted?=") == "Completed")
                transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GetComponent<RawImage>().texture = Resources.Load("SmallImages/" + transform.parent.name, typeof(Texture2D)) as Texture2D;
        }
    }
    public void PassingValues(int index)
    {
        // Nothing happens if no object is tagged Loading.
        if (GameObject.FindGameObjectWithTag("Loading") != null)
            GameObject.FindGameObjectWithTag("Loading").GetComponent<LoadingDecision>().valueSettings(index, transform.parent.parent.name);
    }
    public void ResetTheFilledImage(int index)
    {
        if (File.Exists(Path.Combine(Application.persistentDataPath, "ImageName=" + index))) //if we saved the image in our phone we need to reset that too not just the TOC
        {
            File.Delete(Path.Combine(Application.persistentDataPath, "ImageName=" + index)); // so we delete the saved file
            PlayerPrefs.SetString("Image" + transform.parent.name + "IsCompleted?=", string.Empty);
            // Keys are cleared using the prefab in Resources/PrefabsData named by index.
            SettingPlayerPrefs((Resources.Load("PrefabsData/" + index, typeof(GameObject)) as GameObject).transform);
        }
    }
    public void SettingPlayerPrefs(Transform Image)
    {
        for (int i = 0; i < Image.childCount; i++)
        {
            for (int g = 0; g < Image.GetChild(i).childCount; g++)
            {
                if (Image.GetChild(i).GetChild(g) == null)
                {
                    break;
                }
                // Each key joins GlobalValues.LoadedSpriteName, the child name and the grandchild
                // name with commas, e.g. sprite,child,grandchild; the entry is set to empty, not
                // deleted.
                PlayerPrefs.SetString(GlobalValues.LoadedSpriteName + "," + Image.GetChild(i).gameObject.name + "," + Image.GetChild(i).GetChild(g).gameObject.name, string.Empty);
            }
        }
    }
}
