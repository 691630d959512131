/*
 * Drives an EnhancedScroller grid in which each row holds two image slots. Some rows show two
 * promotional ad textures and the rest show two textures from the AllImages array. SimpleDemo
 * serves as the scroller's delegate: it sizes the list from the texture count and the ad spacing,
 * then fills each row it is asked for. Rows are recycled, so every fill resets the slot's texture,
 * tag, name and overlay.
 */
namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    using UnityEngine;
    using UnityEngine.UI;
    using EnhancedUI.EnhancedScroller;
    using EnhancedUI;

    /// <summary>
    /// Row prefab component whose two fields point at the objects whose Button listeners are
    /// cleared on ad rows.
    /// </summary>
    public class CellView : EnhancedScrollerCellView
    {
        public GameObject Image1;
        public GameObject Image2;
        public void SetData(Data data)
        {

        }
    }
    public class Data
    {
        public string someText;
    }

    public class SimpleDemo : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private AllImages script;
        private SmallList<Data> _data;
        public EnhancedScroller scroller;
        public EnhancedScrollerCellView cellViewPrefab;
        CustomAds ads_script;

        int ImagesCount;
        private int tempIndex;
        private int adIndex;
        private int newindex;

        /// <summary>
        /// Runs before the scroller requests any rows, so `script` and `ads_script` are set by the
        /// time GetNumberOfCells and GetCellView use them.
        /// </summary>
        void Start()
        {
            script = GameObject.FindGameObjectWithTag("IMAGES").GetComponent<AllImages>();
            scroller.Delegate = this;


            ads_script = FindObjectOfType<CustomAds>();
        }

        /// <summary>
        /// Rebuilds the rows from the delegate methods below; LoadSmallData does the same.
        /// </summary>
        void LoadLargeData()
        {
            scroller.ReloadData();
        }

        void LoadSmallData()
        {
            scroller.ReloadData();
        }

        public void LoadLargeDataButton_OnClick()
        {
            LoadLargeData();
        }

        public void LoadSmallDataButton_OnClick()
        {
            LoadSmallData();
        }

        /// <summary>
        /// Counts two textures per row, then adds ad rows and one more row. For example, with 20
        /// textures and adOffset 6 the result is 10 + 10 / 2 + 1 = 16 rows.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            ImagesCount = script.tex.Length;
            return ImagesCount / 2 + (ImagesCount / 2) / ((ads_script.adOffset / 2) - 1) + 1;
        }

        /// <summary>
        /// Every row has the same fixed height.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 300f;
        }

        /// <summary>
        /// Takes a recycled or new view from the scroller's pool. The row's kind is chosen from
        /// cellIndex, but its content comes from dataIndex.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {

            var cellView = scroller.GetCellView(cellViewPrefab) as CellView;
            cellView.name = "Cell " + dataIndex.ToString();

            tempIndex = cellIndex * 2;

            // With adOffset 6, cellIndex 0, 3, 6 and so on give tempIndex 0, 6, 12, which makes
            // those rows ads.
            if (tempIndex % ads_script.adOffset == 0)
            {
                setAppData(dataIndex, cellView);
            }
            else
            {
                LoadImages(dataIndex, cellView);
            }


            return cellView;
        }

        /// <summary>
        /// Fills the first child's image with one texture and the second child's image with the
        /// next. Each slot's overlay, tag and name are reset because the view may last have shown
        /// an ad.
        /// </summary>
        void LoadImages(int index, CellView cell)
        {
            index *= 2;


            // Moves back two slots for each ad row passed, counting the ad at row 0. With adOffset
            // 6, dataIndex 1 gives slot 2 and texture 0, and dataIndex 4 gives slot 8 and texture
            // 8 - 4 = 4.
            newindex = index + ((index / ads_script.adOffset) + 1) * -2;
            // The lock overlay is shown only when removeAds is 0, the texture index is above 310,
            // and no "Unlocked" flag set to 1 is stored for that index.
            if (GlobalValues.removeAds == 0)
            {
                if (newindex > 310 && PlayerPrefs.GetInt("Unlocked" + newindex.ToString()) != 1)
                {
                    cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
            else
            {
                cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }

            cell.transform.GetChild(0).GetChild(0).gameObject.tag = "NormalCell";
            cell.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RawImage>().texture = script.tex[newindex];
            cell.transform.GetChild(0).GetChild(0).name = newindex.ToString();

            index++;
            // The second slot uses the same mapping with the next slot index, so slot 3 gives
            // texture 1.
            newindex = index + ((index / ads_script.adOffset) + 1) * -2;
            if (GlobalValues.removeAds == 0)
            {
                if (newindex > 310 && PlayerPrefs.GetInt("Unlocked" + newindex.ToString()) != 1)
                {

                    cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
            else
            {
                cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }

            cell.transform.GetChild(1).GetChild(0).gameObject.tag = "NormalCell";
            cell.transform.GetChild(1).GetChild(0).gameObject.GetComponent<RawImage>().texture = script.tex[newindex];
            cell.transform.GetChild(1).GetChild(0).name = newindex.ToString();

        }


        /// <summary>
        /// Gives each of the two slots an ad number, loads that ad's texture from Resources, hides
        /// the overlay, tags the slot "Ad" and clears its button listeners.
        /// </summary>
        void setAppData(int index, CellView cell)
        {
            index *= 2;

            // Stores the ad chosen for each slot index in DisplayAdsIndex, so a recycled row shows
            // the same ad again instead of drawing a new random one.
            if (ads_script.DisplayAdsIndex.ContainsKey(index))
            {
                adIndex = ads_script.DisplayAdsIndex[index];
            }
            else
            {

                adIndex=ads_script.RandomAdsIndex();
                ads_script.DisplayAdsIndex.Add(index, adIndex);
            }

            cell.transform.GetChild(0).GetChild(0).name = index.ToString();
            cell.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RawImage>().texture = Resources.Load("Promotion/" + adIndex +"Ad", typeof(Texture2D)) as Texture2D;
            cell.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
            cell.transform.GetChild(0).GetChild(0).gameObject.tag = "Ad";
            cell.Image1.GetComponent<Button>().onClick.RemoveAllListeners();


            index++;

            if (ads_script.DisplayAdsIndex.ContainsKey(index))
            {
                adIndex = ads_script.DisplayAdsIndex[index];
            }
            else
            {

                adIndex = ads_script.RandomAdsIndex();
                ads_script.DisplayAdsIndex.Add(index, adIndex);
            }

            cell.transform.GetChild(1).GetChild(0).name = index.ToString();
            cell.transform.GetChild(1).GetChild(0).gameObject.GetComponent<RawImage>().texture = Resources.Load("Promotion/" + adIndex + "Ad", typeof(Texture2D)) as Texture2D;
            cell.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            cell.transform.GetChild(1).GetChild(0).gameObject.tag = "Ad";
            cell.Image2.GetComponent<Button>().onClick.RemoveAllListeners();
        }

    }
}
