using UnityEngine;
using UnityEngine.UI;
public class ChildIndexController : MonoBehaviour
{
    public GameObject Reference;           //Gameobject that holds the textfield
    public GameObject ParentReference;     //and every object that we need to read its children
    void Start()
    {
        // One button per child of ParentReference, coloured and wired from that child's myColor.
        // The label is the sibling index under this transform, so children already there shift the
        // numbering.
        for (int i = 0; i < ParentReference.transform.childCount; i++)
        {
            //Basically creating an indexer
            GameObject gg = Instantiate(Reference, transform, false);
            gg.transform.SetParent(transform, false); //just to make it certain on how it should be set
            (gg.transform.GetChild(0)).GetComponent<Text>().text = gg.transform.GetSiblingIndex().ToString();
            gg.GetComponent<Image>().color = ParentReference.transform.GetChild(i).GetComponent<myColor>().ThisColor;
            gg.GetComponent<Button>().onClick.AddListener(ParentReference.transform.GetChild(i).GetComponent<myColor>().Set_On);
        }
    }
    public void OnFooterButtonClick()
    {
        Debug.Log("hello i am delegate");
    }
}
