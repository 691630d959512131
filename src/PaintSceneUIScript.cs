/*
 * Drives the painting screen's buttons and dialogs by writing shared settings into GlobalValues
 * and the static PaintingScript.BrushType, which PaintingScript reads each frame to decide whether
 * a touch flood-fills or brushes. Tool buttons switch between eraser, brush and fill modes, and
 * swatches set the current colour. Undo and redo swap whole-texture pixel snapshots between two
 * shared history lists. Save, share and back each merge the layers through DesolveSpriteTest where
 * they call it, then write a PNG or start an Android share, and load another scene.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class PaintSceneUIScript : AdsCalling
{
    #region Variables

    public string back_LevelName;

    public Animator FooterAnimator;
    public Animator HeaderAnimator;
    /// <summary>
    /// Swatch currently lifted to y = 20, so the next selection can drop it back to y = 0.
    /// </summary>
    private GameObject previousColorSelected;


    public GameObject LikeRate;
    public GameObject LikeImage;
    public GameObject RateImage;

    public GameObject eraseDialog;
    public GameObject SavePanel;
    public GameObject anim;
    /// <summary>
    /// Which tool button is active: 0 eraser, 1 brush, 2 fill; Update recolours buttonsImage from
    /// it every frame.
    /// </summary>
    private int buttonSelected;
    public Color[] BackgroundColors;
    public Image[] buttonsImage;
    [SerializeField]
    private SpriteRenderer FillImageSprite;
    private PaintingScript paintScript;
    public SpriteRenderer PaintTextureSprite;
    /// <summary>
    /// Captured once in Start from PaintTextureSprite, and is the texture SaveImage encodes.
    /// </summary>
    private Texture2D texture;
    public Image[] brush_Size_Images;
    public static int count = 0;
    public Image[] BrushImages;
    public DesolveSpriteTest desolvesprite;
    public Image ShareImagePanelImage;
    #endregion -> Variables

    #region Monobehaviour Functions

    void Awake()
    {
        Debug.Log(Application.loadedLevelName);
        eraseDialog.SetActive(false);

        // Red is the colour in effect until a swatch is tapped.
        GlobalValues.currentColor = Color.red;
    }

    private void Start()
    {
       
		// Starts in fill mode, and BtnDownPaintDisable stays true until a pointer goes down on the
		// canvas, so nothing paints on the first frame.
		FlootFillType();
        buttonSelected = 2;
        GlobalValues.BrushNo = 7;
        PaintingScript.BrushType = 1;
        SavePanel.SetActive(false);
        texture = PaintTextureSprite.sprite.texture;
        paintScript = PaintingScript.current;
        GlobalValues.BtnDownPaintDisable = true ;
    }

    private void Update()
    {
        // Escape closes the innermost open layer first: the brush panel, then the save panel, and
        // only when neither is open does it leave the scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (anim.activeInHierarchy)
            {
                anim.SetActive(false);
            }
            else if (SavePanel.activeSelf)
            {
                HideSavePanel();
            }
            else
            {
                GoBack();
            }
        }

        if (buttonSelected == 0)
        {
            buttonsImage[0].color = Color.white * 1f;
            buttonsImage[1].color = Color.white;
            buttonsImage[2].color = Color.white;
        }
        else if (buttonSelected == 1)
        {
            buttonsImage[1].color = Color.white * 1f;
            buttonsImage[0].color = Color.white;
            buttonsImage[2].color = Color.white;
        }
        else
        {
            buttonsImage[2].color = Color.white * 1f;
            buttonsImage[1].color = Color.white;
            buttonsImage[0].color = Color.white;
        }
    }

    #endregion -> Monobehaviour Functions

    #region Other Business Logic
    public void PointerDownPaintEnable()
    {
        print("Enable");
        // Clearing the flag lets PaintingScript.LateUpdate act on input.
        GlobalValues.BtnDownPaintDisable = false;
    }

    public void PointerUPPaintDisable()
    {
        print("Disable");
        // In fill mode (BrushType 1) the flag stays false so the release can still trigger the
        // fill; PaintingScript sets it back to true after filling.
        if (PaintingScript.BrushType != 1) {
            GlobalValues.BtnDownPaintDisable = true;
        }
    }


    public void SelectColor(GameObject obj)
    {
        Image imageObj = obj.GetComponent<Image>();
        // Swatches with child objects are locked until UnlockSettings.Rated is 1; while it is 0
        // the rate prompt opens instead. Any other Rated value leaves unlocked swatches usable and
        // locked ones doing nothing.
        if(UnlockSettings.Rated == 0.0f && obj.transform.childCount > 0)
        {
            LikeRate.SetActive(true);
            RateImage.SetActive(true);
            LikeImage.SetActive(false);
        }
        else if(UnlockSettings.Rated == 1.0f || obj.transform.childCount < 1)
        {
            GlobalValues.currentColor = imageObj.GetComponent<SelectedColor>().CurrentColor;
           
            // Null only before the first pick, when there is no raised swatch to lower.
            if (previousColorSelected != null)
            {
                Vector3 prev = previousColorSelected.transform.localPosition;
                prev.y = 0f;
                previousColorSelected.transform.localPosition = prev;
            }

            Vector3 pos = imageObj.gameObject.transform.localPosition;
            pos.y = 20f;
            imageObj.transform.localPosition = pos;
            previousColorSelected = imageObj.gameObject;
        }
    }

    public void Eraser()
    {
        buttonSelected = 0;
        PaintingScript.BrushType = 0;
        // -1 is the brush number the eraser runs with.
        GlobalValues.BrushNo = -1;
        anim.SetActive(false);
    }

    public void FlootFillType()
    {
        // Merging before switching tools commits what is on screen so far.
        desolvesprite.MergeImages();
        anim.SetActive(false);
        buttonSelected = 2;
        PaintingScript.BrushType = 1;
    }

    public void showBrushPanel()
    {
        desolvesprite.MergeImages();
        // Tapping the brush button again toggles its panel closed, but the mode stays brush with
        // BrushNo reset to 7.
        anim.SetActive(!anim.activeInHierarchy);
        buttonSelected = 1;
        GlobalValues.BrushNo = 7;
        PaintingScript.BrushType = 0;
    }

    public void OPenSavePanel()
    {
        print("OPenSavePanel");
        desolvesprite.MergeImages();
        SavePanel.SetActive(true);
    }

    public void HideSavePanel()
    {
        SavePanel.SetActive(false);
    }

    public void ShareImage()
    {
        desolvesprite.MergeImages();
        ShareImage(desolvesprite.ImageToFill.sprite.texture);
        // After the share intent is sent the scene is left: blank-canvas sessions go home, others
        // return to MyWork or Gallery depending on where the user came from.
        if (Application.loadedLevelName == "Blank")
        {
            Application.LoadLevel("HomeScene");
        }
        else if (GlobalValues.previousScene.Equals("MyWork"))
        {
            Application.LoadLevel("MyWork");
        }
        else
            Application.LoadLevel("Gallery");
    }

    public void ShareImage(Texture2D texture)
    {
        string Link = MostUsedMethod.Instance.getRateUsLink();
        string DefaultShareText = "This Game is Awsome Play it and show your best art.";
        try
        {
            // The timestamp name is second-precision, for example 2024-01-05-143012.png in
            // persistent data.
            string destination = Path.Combine(Application.persistentDataPath,
                        System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

            File.WriteAllBytes(destination, texture.EncodeToPNG());

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), DefaultShareText +"\n" + Link);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
            // The later setType replaces text/plain, so the intent goes out as image/png, the file's type.
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            //get the current activity
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            //start the activity by sending the intent data
            currentActivity.Call("startActivity", intentObject);
        }
        catch
        {
        }
    }

    public void SaveImage()
    {
        desolvesprite.MergeImages();
        if (!System.IO.Directory.Exists(Path.Combine(Application.persistentDataPath, "MyWork")))
        {
            System.IO.Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "MyWork"));
        }

        string folder = Path.Combine(Application.persistentDataPath, "MyWork");

        // The name has no extension and second precision, so two saves in the same second write to
        // the same file.
        string filePath = Path.Combine(folder, System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        byte[] dataToSave = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(filePath, dataToSave);
        if (GlobalValues.previousScene.Equals("MyWork"))
        {
            Application.LoadLevel("MyWork");
        }
        else
            Application.LoadLevel("Gallery");
    }


    public void SelectBrush(string path)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>(path);

        // A brush folder must hold exactly four sprites, one per size slot; any other count leaves
        // the slots unchanged.
        if (sprites.Length == 4)
        {
            BrushSelected_BGChange(0);
            brush_Size_Images[0].sprite = sprites[0];
            brush_Size_Images[1].sprite = sprites[1];
            brush_Size_Images[2].sprite = sprites[2];
            brush_Size_Images[3].sprite = sprites[3];
        }
    }


    public void BrushSelected_BGChange(int no)
    {
        // Assumes at least four size images; the chosen slot's parent gets a half-grey background,
        // others go clear, and a number outside 0–3 clears all.
        for (int i = 0; i < 4; i++)
        {
            if (i == no)
            {
                brush_Size_Images[i].transform.parent.GetComponent<Image>().color = new Color(.5f, .5f, .5f, .5f);
            }
            else
            {
                brush_Size_Images[i].transform.parent.GetComponent<Image>().color = Color.clear;
            }
        }
    }

    public void brushIndex(int index)
    {
        GlobalValues.BrushNo = index;
    }

    public void SelectBrusSize(Image img)
    {
        GlobalValues.brushSelectedTexture = img.sprite.texture;
    }

    public void SetTextureWidth(float value)
    {
        GlobalValues.brush_Texture_maxDistance = value;
    }

    public void selected_Brush_Width(float value)
    {
        // Scales by the maximum set through SetTextureWidth, for example max 20 and slider 0.5
        // give 10, so that must be set first.
        GlobalValues.textureDistanceCheck = GlobalValues.brush_Texture_maxDistance * value;
    }

    public void UndoPaint()
    {
        // With nothing recorded, undo does nothing.
        if(GlobalValues.UndoBrushHistory.Count <= 0)
        {
            return;
        }
        if (GlobalValues.UndoBrushHistory.Count >= 1)
        {
            Color32[] backUpTexture = (Color32[])GlobalValues.UndoBrushHistory[GlobalValues.UndoBrushHistory.Count - 1];
            // The current pixels go onto redo before the snapshot is restored, so ReDoPaint can
            // return to them.
            GlobalValues.RedoBrushHistory.Add(paintScript.texture.GetPixels32());
            GlobalValues.UndoBrushHistory.RemoveAt(GlobalValues.UndoBrushHistory.Count - 1);
            paintScript.texture.SetPixels32(backUpTexture);
            paintScript.texture.Apply();
        }

    }

    public void HideShowButtons()
    {
        HeaderAnimator.SetBool("State", !HeaderAnimator.GetBool("State"));
        FooterAnimator.SetBool("State", !FooterAnimator.GetBool("State"));
    }

    public void ReDoPaint()
    {
        if (GlobalValues.RedoBrushHistory.Count <= 0 || GlobalValues.RedoBrushHistory == null)
        { return; }
        if (GlobalValues.RedoBrushHistory.Count >= 1)
        {
            Color32[] backUpTexture = (Color32[])GlobalValues.RedoBrushHistory[GlobalValues.RedoBrushHistory.Count - 1];
            // Mirror of UndoPaint: current pixels move to undo and the newest redo snapshot is
            // applied.
            GlobalValues.UndoBrushHistory.Add(paintScript.texture.GetPixels32());
            GlobalValues.RedoBrushHistory.RemoveAt(GlobalValues.RedoBrushHistory.Count - 1);
            paintScript.texture.SetPixels32(backUpTexture);
            paintScript.texture.Apply();
        }
    }

    public void GoBack()
    {
        if (GlobalValues.previousScene.Equals("Blank"))
        {
            GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>().Fade_In(null);
            // Invoke looks the method up by name, so renaming loadHome or loadGallery silently
            // breaks the delayed load; the one-second delay lets the fade play.
            Invoke("loadHome", 1.0f);
        }
        else
        {
            GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>().Fade_In(null);
            Ads_Script.current.ShowFullScreenAd();
            Invoke("loadGallery", 1.0f);
        }
    }
	
    public void ShowEraseDialog()
    {
        eraseDialog.SetActive(!eraseDialog.activeInHierarchy);
    }

    public void NewImgae()
    {
        // Resets the canvas to white and merges it; the undo and redo lists are left as they are.
        Color[] pixels = paintScript.texture.GetPixels();
        for (int j = 0; j < pixels.Length; j++)
        {
            pixels[j] = Color.white;
        }
        paintScript.texture.SetPixels(pixels);
        paintScript.texture.Apply();
        desolvesprite.MergeImages();
        eraseDialog.SetActive(false);
    }

    void loadHome() {
        Application.LoadLevel("HomeScene");
    }

    void loadGallery()
    {
        Application.LoadLevel("Gallery");
    }
   
    #endregion -> Other Business Logic
}
