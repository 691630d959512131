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
            GameObject indexButton = Instantiate(Reference, transform, false);
            indexButton.transform.SetParent(transform, false); //just to make it certain on how it should be set
            indexButton.transform.GetChild(0).GetComponent<Text>().text = indexButton.transform.GetSiblingIndex().ToString();
            indexButton.GetComponent<Image>().color = ParentReference.transform.GetChild(i).GetComponent<myColor>().ThisColor;
            indexButton.GetComponent<Button>().onClick.AddListener(ParentReference.transform.GetChild(i).GetComponent<myColor>().Set_On);
        }
    }
    public void OnFooterButtonClick()
    {
        Debug.Log("hello i am delegate");
    }
}
