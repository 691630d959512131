/*
 * Holds the paintable texture and turns touches into edits: on release in fill mode it flood-fills
 * the region under the pointer, otherwise it stamps brush strokes along the dragged path. Each
 * edit first pushes a whole-texture snapshot onto GlobalValues.UndoBrushHistory and clears redo,
 * and UndoSizeCheck caps both lists. LateUpdate is the gate: while
 * GlobalValues.BtnDownPaintDisable is true it only resets stroke state, and it is cleared by the
 * UI script's pointer-down handler. Awake must run before the UI script's Start, which reads the
 * static current instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PaintingScript : MonoBehaviour
{

    #region Variables

    public Sprite defaultBrushTexture;

    /// <summary>
    /// Shared with the UI script: 1 means flood fill, any other value means brush painting.
    /// </summary>
    public static int BrushType = 0 ;

    public Drawing.Samples AntiAlias = Drawing.Samples.Samples4;
    public Color col = Color.white;
    public static int brushIndex = 0;

    private Vector2 preDrag = Vector2.zero;
    private BrushProperties brush = BrushProperties.current;

    private BrushType brushType = new BrushType();
    public static PaintingScript current;

    /// <summary>
    /// Marks that the current stroke has taken its snapshot and cleared its point list; reset
    /// whenever painting is disabled.
    /// </summary>
    private bool _firstClickDone;
    public Image sharePanelSpriteRendrer;

    public int totalBrushes;



    public List<Color> colors = new List<Color>();

    public Texture2D texture;

    /// <summary>
    /// Set after the near-white cleanup pass in LateUpdate, so the pass runs once per pause, not
    /// every frame.
    /// </summary>
    private bool resetTextureColors;

    /// <summary>
    /// Stroke points in screen space waiting to be drawn; DrawSmoothLine consumes them from the
    /// front.
    /// </summary>
    public List<Vector3> positionsList = new List<Vector3>();
    private Sprite ImageSprite;
    public SpriteRenderer spriteRenderer;
    public SpriteRenderer borderImage;
    public DesolveSpriteTest desolvescript;

    [SerializeField]
    private Text textAdd;
    /// <summary>
    /// While true, the next stroke records an undo snapshot and sets it false.
    /// </summary>
    public static bool paintedcomplete = true;

    #endregion -> VARIABLES

    private IEnumerator loadImage(WWW www, string spriteName)
    {
        yield return www;
        if (www.text != null && !www.text.Equals(string.Empty))
        {

            // The loaded image only supplies a size: its pixels are whitened and copied into
            // texture, which needs matching dimensions.
            Sprite loadedSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.one);

            Color[] pixels = loadedSprite.texture.GetPixels();
            for (int j = 0; j < pixels.Length; j++)
            {
                pixels[j] = Color.white;
            }
            loadedSprite.texture.SetPixels(pixels);
            loadedSprite.texture.Apply();
            texture.SetPixels32(loadedSprite.texture.GetPixels32());
            texture.Apply();
        }
        else
        {
            Debug.LogError("Error image not found");
        }
    }

    void FloodFilling()
    {
        Color col;
        Vector2 pos = Input.mousePosition;
        GlobalValues.BtnDownPaintDisable = true;

        Vector2 cursourPos = Input.mousePosition;
        Vector2 screenPos = Camera.main.ScreenToViewportPoint(cursourPos);
        Ray ray = Camera.main.ViewportPointToRay(screenPos);

        if (SpriteProperties.GetSpritePixelColorUnderMousePointer(spriteRenderer, out col, out pos, gameObject)
            && SpriteProperties.PixelColorIsGrey(spriteRenderer, ray, out col, out pos, gameObject))
        {
            Debug.Log(col);
            Debug.Log(Color.black);
            // A black pixel under the pointer still fills, but records no undo snapshot and leaves
            // redo as it was.
            if (col.r == Color.black.r && col.g == Color.black.g && col.b == Color.black.b) {
                Debug.Log("Color Match");
            }

            else
            {

                GlobalValues.RedoBrushHistory.Clear();
                GlobalValues.UndoBrushHistory.Add(texture.GetPixels32());
            }
            // Coordinates are truncated to whole pixels before filling with the current colour.
            TextureExtension.FloodFillArea(texture, (int)pos.x, (int)pos.y, GlobalValues.currentColor);
            texture.Apply();
        }
        else
        {
            MonoBehaviour.print("Error getting color.");
        }
        UndoSizeCheck();
    }

    public void FloodFilling(float x, float y, Color color)
    {
        Color col;

        Vector2 pos = new Vector2(x, y);
        GlobalValues.BtnDownPaintDisable = true;
        // Same as the pointer version but for a given screen point and colour, and without the
        // second grey check.
        if (SpriteProperties.GetSpritePixelColorUnderObject(spriteRenderer, out col, out pos, gameObject, new Vector2(x, y)))
        {
            Debug.Log(col);
            Debug.Log(Color.black);
            if (col.r == Color.black.r && col.g == Color.black.g && col.b == Color.black.b)
            {
                Debug.Log("Color Match");
            }
            else
            {
                GlobalValues.RedoBrushHistory.Clear();
                GlobalValues.UndoBrushHistory.Add(texture.GetPixels32());
            }
            TextureExtension.FloodFillArea(texture, (int)pos.x, (int)pos.y, color);
            texture.Apply();
        }
        else
        {
            MonoBehaviour.print("Error getting color.");
        }
        UndoSizeCheck();
    }

    private void Awake()
    {
        GlobalValues.brushSelectedTexture = defaultBrushTexture.texture;
        if (GlobalValues.currentImage && borderImage)
        {
            borderImage.sprite = GlobalValues.currentImage;
        }
        current = this;
        Drawing.monobehaviour = this;
        // Blank canvas sized to the border image, taken after any image chosen in a previous scene
        // replaces it.
        Texture2D paintTexture = new Texture2D(borderImage.sprite.texture.width, borderImage.sprite.texture.height, TextureFormat.ARGB32, false);

        ImageSprite = Sprite.Create(paintTexture, new Rect(0.0f, 0.0f, borderImage.sprite.texture.width, borderImage.sprite.texture.height), Vector2.one * .5f, 100.0f, 0, SpriteMeshType.FullRect);
        spriteRenderer.sprite = ImageSprite;
        // texture is the sprite's own texture, so writes to it show on the canvas once applied.
        texture = spriteRenderer.sprite.texture;
        if (sharePanelSpriteRendrer)
        {
            sharePanelSpriteRendrer.sprite = spriteRenderer.sprite;
        }
    }

    private void Start()
    {
        Color[] pixels = texture.GetPixels();
        // Coming from MyWork restores the saved pixels, which must have the canvas's pixel count;
        // otherwise the canvas starts white.
        if (GlobalValues.previousScene.Equals("MyWork"))
            pixels = GlobalValues.myWorkPixels;
        else
        {
            for (int j = 0; j < pixels.Length; j++)
            {
                pixels[j] = Color.white;
            }
        }
        texture.SetPixels(pixels);
        brushIndex = 0;
        brush.SetTexture(texture);
        GlobalValues.UndoBrushHistory.Clear();
        GlobalValues.RedoBrushHistory.Clear();
        // Three brush widths are set by slot: 3 for slot 0, 7 for slot 1, 4.5 for slot 2.
        brush.SetBrushWidth(3, 0);
        brush.SetBrushWidth(7, 1);
        brush.SetBrushWidth(4.5f, 2);
        brush.SetBrushHardnes(10);
        Drawing.NumSamples = AntiAlias;
        desolvescript.MergeImages();
    }

    private void Update()
    {
        brush.SetBrushHardnes(10);
        brush.SetBrushColor(col);

    }
   
    private void LateUpdate()
    {
        if (GlobalValues.BtnDownPaintDisable)
        {
            if (!resetTextureColors)
            {
                Color32[] pixels = texture.GetPixels32();
                for (int i = 0; i < pixels.Length; i++)
                {
                    // Pixels of exactly 254 grey are turned to pure white once painting pauses.
                    if (pixels[i].r == 254 && pixels[i].g == 254 && pixels[i].b == 254)
                    {
                        pixels[i] = new Color32(255, 255, 255, 255);
                    }
                }
                resetTextureColors = true;
                texture.SetPixels32(pixels);
                texture.Apply();
            }
            positionsList.Clear();
            preDrag = Vector3.zero;
            _firstClickDone = false;
        }
        else if (!GlobalValues.is_Moving && Input.touchCount != 2)
        {
            if (Input.GetMouseButtonUp(0) && BrushType == 1)
            {
                FloodFilling();
                 GlobalValues.BtnDownPaintDisable = true;
                Debug.LogWarning("Painting");
            }
            else if (Input.GetMouseButton(0) && BrushType != 1)
            {
                // A new brush coroutine starts every frame the button is held, each adding one
                // point.
                StartCoroutine(Brush_PaintType());
                resetTextureColors = false;
            }
        }
    }

    private IEnumerator Brush_PaintType()
    {
        Debug.Log("Painting start");
        Vector2 pos = Input.mousePosition;
        Color cols;
        bool isPointInSprite = SpriteProperties.GetSpritePixelColorUnderMousePointer(spriteRenderer,
            out cols, out pos, gameObject);
        // Yielding a bool just waits one frame before using the result.
        yield return isPointInSprite;
        if (isPointInSprite)// get position of the sprite on touch.
        {
            
            if (!_firstClickDone)
            {
                positionsList.Clear();
                Drawing.positionsList.Clear();
                if (paintedcomplete)
                {
                    GlobalValues.RedoBrushHistory.Clear();
                    GlobalValues.UndoBrushHistory.Add(texture.GetPixels32());
                    paintedcomplete = false;
                }
                _firstClickDone = true;
            }
            if(positionsList.Count >0)
            {
                Vector2 previousPos = positionsList[positionsList.Count - 1];
                float distance = Vector3.Distance(pos, previousPos);
                if (distance > 10f)
                {
                    // Only brushes 5 and 6 fill gaps: a 35-pixel jump gives ceil(3.5) = 4 steps,
                    // adding points at 1/4, 2/4 and 3/4 of the way before the touch point itself.
                    if (GlobalValues.BrushNo == 5 ||
                        GlobalValues.BrushNo == 6)
                    {
                        distance = Mathf.CeilToInt(distance / 10f);
                        Vector2 point = (pos - previousPos) / distance;
                        for (int i = 1; i < distance; i++)
                        {
                            Vector2 newPos = (point * i) + previousPos;
                            positionsList.Add(newPos);
                        }
                    }
                }
            }
            positionsList.Add(pos);
            StartCoroutine(DrawSmoothLine());
            UndoSizeCheck();
        }
        else
        {
            preDrag = Vector3.zero;
            positionsList.Clear();
            MonoBehaviour.print("Error getting color.");
        }
    }

    private IEnumerator DrawSmoothLine()
    {
        yield return positionsList;
        if (positionsList.Count > 1)
        {
            // Example with totalBrushes 4: BrushNo 7 gives brushIndex 3 and brush 4 is drawn;
            // BrushNo 2 gives 0 and brush 2 is drawn.
            brushIndex = Mathf.Clamp(GlobalValues.BrushNo - totalBrushes, 0, totalBrushes);
            Debug.Log(brushIndex + "      " + GlobalValues.BrushNo + "     " + totalBrushes);
            // Draws from the oldest queued point to preDrag, the last point drawn.
            brushType.Brush(positionsList[0], preDrag, GlobalValues.BrushNo - brushIndex, texture, colors, GlobalValues.brushSelectedTexture);
            preDrag = positionsList[0];
            positionsList.RemoveAt(0);
            // Keeps draining while more than two points remain, leaving the newest for later
            // frames.
            if(positionsList.Count > 2)
            StartCoroutine(DrawSmoothLine());
        }
    }
    

    private void UndoSizeCheck()
    {
        // Drops only the oldest entry per call, so calling it after every push holds each list at
        // 15.
        if (GlobalValues.UndoBrushHistory.Count > 15)
        {
            GlobalValues.UndoBrushHistory.RemoveAt(0);
        }
        if (GlobalValues.RedoBrushHistory.Count > 15)
        {
            GlobalValues.RedoBrushHistory.RemoveAt(0);
        }
    }
}
