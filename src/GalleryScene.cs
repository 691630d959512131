/*
 * Builds a gallery list of totalSprites buttons, each showing a sprite loaded from Resources and
 * opening PaintScene with that sprite when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class GalleryScene : MonoBehaviour
{
    public GameObject list_Parrent;
    public GameObject list_child_Prefab;
    public int totalSprites = 172;
    public string resourcePath;
    int count;

    void Awake()
    {     
        GlobalValues.random = UnityEngine.Random.Range(0, 18);
        Debug.Log("randomization" + GlobalValues.random);

        GlobalValues.LoadingImageIndex = 0;
        GlobalValues.LoadingPromotionIndex = 0;
    }

    void Start()
    {

        // Nine coroutines create items 0 to 8 and leave count at 8; each one then keeps its own
        // chain going through StartCreateList.
        for (int i = 0; i < 9; i++)
        {
            StartCoroutine(CreateImagesList(i));
            count = i;
        }
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    IEnumerator StartCreateList()
    {
        yield return 0;
        // count is shared, so each chain takes the next free index: the nine chains make 9 to 17,
        // then 18 to 26, and so on until count reaches totalSprites - 1, giving indices 0 to 171
        // with the default 172.
        if (count < totalSprites - 1)
        {
            count++;
            StartCoroutine(CreateImagesList(count));
        }
    }

    IEnumerator CreateImagesList(int number)
    {
        GameObject gObject = Instantiate(list_child_Prefab);
        yield return gObject;
        gObject.name = "Child" + number;
        gObject.transform.SetParent(list_Parrent.transform);
        gObject.transform.localScale = Vector3.one;
        StartCoroutine(LoadCategorySprite(gObject, gObject.GetComponentsInChildren<Image>()[1], number));

        if (count >= 8)
        {
            StartCoroutine(StartCreateList());
        }
    }

    IEnumerator LoadCategorySprite(GameObject gObject, Image img, int index)
    {
        // For index 5 this loads resourcePath followed by "5)".
        var spr = Resources.Load<Sprite>(resourcePath + index + ")");
        yield return spr;
        img.sprite = spr;
        gObject.GetComponent<Button>().onClick.AddListener(() => OnButtonClick(spr));
    }

    void OnButtonClick(Sprite sprite)
    {
        // Stores the sprite and its name in GlobalValues for PaintScene to read.
        GlobalValues.currentImage = sprite;

        GlobalValues.LoadedSpriteName = sprite.name;
        Application.LoadLevel("PaintScene");
    }

    public void BackButton()
    {
        Application.LoadLevel("HomeScene");
    }

}
