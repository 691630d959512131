// Replacement for the MobilePaint asset (unitycoder_MobilePaint): region fills on a canvas bounded by the line art.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace unitycoder_MobilePaint
{
    /// <summary>
    /// The paint engine on the object tagged "Drawing". Its canvas is a white texture the size of the material's
    /// "_MaskTex" line art, set as the material's "_MainTex". A region is a 4-connected area of pixels that are not
    /// line pixels (a line pixel of the mask has alpha above 0.5 and luminance below 0.5).
    /// </summary>
    public class MobilePaint : MonoBehaviour
    {
        public static readonly Color32 HintGrey = new Color32(200, 200, 200, 255);
        public static readonly Color32 White = new Color32(255, 255, 255, 255);

        public bool enableMouse;
        public Color paintColor = Color.red;
        public RaycastHit hit;
        public LayerMask paintLayerMask = -1;
        // Set by the scripts before a recolour (paintSomeColor); cleared once it is done.
        public bool isColorUpdate;
        // Set when a region turns grey; the scripts clear it.
        public bool highlighting;

        private Texture2D canvas;
        private int width, height;
        private bool[] isLine;
        private int[] mark;
        private int stamp;
        private readonly List<int> stack = new List<int>();

        void Start()
        {
            Material material = GetComponent<MeshRenderer>().material;
            Texture2D mask = material.GetTexture("_MaskTex") as Texture2D;
            width = mask != null ? mask.width : 1000;
            height = mask != null ? mask.height : 1000;
            isLine = new bool[width * height];
            mark = new int[width * height];
            if (mask != null)
            {
                Color32[] m = mask.GetPixels32();
                for (int i = 0; i < m.Length; i++)
                    isLine[i] = m[i].a > 127 && (299 * m[i].r + 587 * m[i].g + 114 * m[i].b) < 127500;
            }

            canvas = new Texture2D(width, height);
            var pixels = new Color32[width * height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = White;

            // A picture coloured before starts from its saved PNG, and every label group rescans it.
            string saved = Path.Combine(Application.persistentDataPath, "ImageName=" + GlobalValues.LoadedSpriteName);
            bool resume = PlayerPrefs.GetString(GlobalValues.LoadedSpriteName + "IsEdited?", "No") == "Yes" && File.Exists(saved);
            if (resume)
            {
                var loaded = new Texture2D(2, 2);
                loaded.LoadImage(File.ReadAllBytes(saved));
                if (loaded.width != width || loaded.height != height)
                    loaded = TextureScale.Point(loaded, width, height);
                pixels = loaded.GetPixels32();
            }
            canvas.SetPixels32(pixels);
            canvas.Apply();
            material.SetTexture("_MainTex", canvas);
            if (resume)
                StartCoroutine(RescanAllLabels());
        }

        // Waits a frame so PointInitializer.Start has put the labels under the drawing.
        IEnumerator RescanAllLabels()
        {
            yield return null;
            if (transform.childCount == 0)
                yield break;
            Transform labels = transform.GetChild(0);
            for (int i = 0; i < labels.childCount; i++)
            {
                TextController group = labels.GetChild(i).GetComponent<TextController>();
                if (group != null)
                    group.DestroyThePaintedPoint();
            }
        }

        void Update()
        {
            if (!enableMouse || canvas == null || !Input.GetMouseButtonUp(0) || Camera.main == null)
                return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (!Physics.Raycast(ray, out hit, Mathf.Infinity, paintLayerMask))
                return;
            int x = (int)(hit.textureCoord.x * width);
            int y = (int)(hit.textureCoord.y * height);
            if (!Inside(ref x, ref y))
                return;
            Color32 under = canvas.GetPixel(x, y);
            // Only a region of the chosen number (hint grey) takes the paint.
            if (under.r != HintGrey.r || under.g != HintGrey.g || under.b != HintGrey.b || under.a != HintGrey.a)
                return;
            Fill(x, y, paintColor);
            if (ButtonListener.SelectedButton != null && transform.childCount > 0)
            {
                int index = ButtonListener.SelectedButton.transform.GetSiblingIndex();
                Transform labels = transform.GetChild(0);
                if (index < labels.childCount)
                    labels.GetChild(index).GetComponent<TextController>().DestroyThePaintedPoint();
            }
        }

        // Fills the region at (x, y) with the hint grey.
        public void paintGrey(int x, int y)
        {
            if (Fill(x, y, HintGrey))
                highlighting = true;
        }

        // Turns the region at (x, y) back to white.
        public void paintWhite(int x, int y)
        {
            Fill(x, y, White);
        }

        // Recolours the region at (x, y).
        public void paintSomeColor(int x, int y, Color col)
        {
            Fill(x, y, col);
            isColorUpdate = false;
        }

        private bool Inside(ref int x, ref int y)
        {
            // textureCoord 1.0 scales to the size itself: that is the last pixel.
            if (x == width) x = width - 1;
            if (y == height) y = height - 1;
            return x >= 0 && y >= 0 && x < width && y < height;
        }

        // Scanline flood fill of the region containing (x, y) on the canvas; false on a line pixel or outside.
        private bool Fill(int x, int y, Color32 color)
        {
            if (canvas == null || !Inside(ref x, ref y) || isLine[y * width + x])
                return false;
            Color32[] pixels = canvas.GetPixels32();
            stamp++;
            stack.Clear();
            stack.Add(y * width + x);
            while (stack.Count > 0)
            {
                int seed = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                if (mark[seed] == stamp)
                    continue;
                int row = seed / width * width;
                int left = seed, right = seed;
                while (left > row && Open(left - 1)) left--;
                while (right < row + width - 1 && Open(right + 1)) right++;
                for (int i = left; i <= right; i++)
                {
                    mark[i] = stamp;
                    pixels[i] = color;
                }
                if (row > 0)
                    PushRuns(left - width, right - width);
                if (row + width < width * height)
                    PushRuns(left + width, right + width);
            }
            canvas.SetPixels32(pixels);
            canvas.Apply();
            return true;
        }

        private bool Open(int i)
        {
            return !isLine[i] && mark[i] != stamp;
        }

        // Pushes one seed for every run of open pixels between from and to (one row).
        private void PushRuns(int from, int to)
        {
            bool inRun = false;
            for (int i = from; i <= to; i++)
            {
                bool open = Open(i);
                if (open && !inRun)
                    stack.Add(i);
                inRun = open;
            }
        }
    }
}
