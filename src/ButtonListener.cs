/*
 * Handles taps on palette color buttons and on picture thumbnails. A color tap either selects that
 * button, shrinking it to 0.6 while its siblings return to 0.7, and passes its numeric label to
 * PointInitializer. If the button is already selected, the tap instead opens the color picker,
 * preloaded with any saved custom color. The static SelectedButton and EnableNextColor are shared
 * by every instance. A thumbnail tap stores the sprite in GlobalValues, shows a full-screen ad and
 * starts a fade that names OnPaintScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using unitycoder_MobilePaint;

public class ButtonListener : AdsCalling
{
    
    public int parentIndex;
    [SerializeField]
    private GameObject DrawingCanvas;
    private PointInitializer pointInitialize_script;
    public static bool EnableNextColor = false;
    void Start()
    {
        // Replaces any Inspector-assigned DrawingCanvas with the object tagged Drawing; both
        // pointInitialize_script and CheckColorCompletion depend on this lookup running first.
        DrawingCanvas = GameObject.FindGameObjectWithTag("Drawing");
        pointInitialize_script = DrawingCanvas.GetComponent<PointInitializer>();
    }

    public void OnColorClick()
    {
        SoundSettings.BeepSound.Play();
        SelectedButton = this.gameObject;
        // Scale doubles as selection state: the selected button sits at 0.6 and the rest at 0.7,
        // so a value above 0.6 means this button is not yet selected.
        if (SelectedButton.GetComponent<RectTransform>().localScale.x > 0.6f)
        {

            for (int x = 0; x < transform.parent.childCount; x++)
            {

                transform.parent.GetChild(x).GetComponent<Button>().interactable = true;
                transform.parent.GetChild(x).GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            GetComponent<Button>().interactable = true;
            GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            GlobalValues.CurrentlySelectedButtonColor = GetComponent<Image>().color;
            GameObject.FindGameObjectWithTag("Drawing").GetComponent<MobilePaint>().enableMouse = false;
            // The first child's Text must hold an integer, which is used as the color index; a
            // non-numeric label makes Convert.ToInt32 throw.
            GameObject.FindGameObjectWithTag("Drawing").GetComponent<PointInitializer>().OnColorIsClicked(Convert.ToInt32(transform.GetChild(0).GetComponent<Text>().text));
        }
        else if (!EnableNextColor)
        {
            pointInitialize_script.OpenColorSelectionPanel();
            FindObjectOfType<PointInitializer>().ColorSelectionTutorialPanel.SetActive(false);
            // Saved colors use the key "CustomColor,<sprite name>,<sibling index>" and store three
            // invariant-culture floats, so "0.5,0.2,1" becomes Color(0.5, 0.2, 1) with alpha 1.
            string customColors = PlayerPrefs.GetString("CustomColor," + GlobalValues.LoadedSpriteName + "," + SelectedButton.transform.GetSiblingIndex(), string.Empty);
            Debug.Log(customColors);
            if(customColors != string.Empty)
            {
                string[] rgb = customColors.Split(',');
                Color c = new Color(float.Parse(rgb[0], CultureInfo.InvariantCulture), float.Parse(rgb[1], CultureInfo.InvariantCulture), float.Parse(rgb[2], CultureInfo.InvariantCulture));
                FindObjectOfType<PointInitializer>()._colorPicker.color = c;
                FindObjectOfType<PointInitializer>()._colorPicker.UpdateUI();
            }
                

        }
        

        // This runs on every click, so setting EnableNextColor suppresses the picker for at most
        // one tap.
        EnableNextColor = false;
    }
    public void CheckColorCompletion()
    {
        // Uses the label as a child index under the canvas's first child; when that object is
        // named "0", the number label is swapped for the button's second child.
        if (DrawingCanvas.transform.GetChild(0).GetChild(Convert.ToInt32(transform.GetChild(0).GetComponent<Text>().text)).name == "0")
        {
            transform.GetChild(0).GetComponent<Text>().enabled = false;
            transform.GetChild(1).gameObject.SetActive(true);
        }
       
         
    }

    public void clickButton(Image image)
    {
        GameObject childNumber = EventSystem.current.currentSelectedGameObject;
        int rowIndex = childNumber.transform.GetSiblingIndex();
        int collIndex = Convert.ToInt32(childNumber.transform.parent.name);
        int index = collIndex * 2 + rowIndex;

        // The parent's name gives the column. Columns 0, 5, 10 and so on do nothing, while a
        // column such as 3 opens the picture.
        if (collIndex % 5 == 0)
        {   
            
        }
        else
        {
            OnButtonClick(image);
           
        }
    }

    private void OnButtonClick(Image image)
    {
        GlobalValues.currentImage = image.sprite;
        GlobalValues.LoadedSpriteName = image.sprite.name;

        FadingController FC = GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>();
        Ads_Script.current.ShowFullScreenAd();
        FC.Fade_In(null);
        // Assigned right after Fade_In starts, naming the method that FadingController is to run.
        FC.CalledFunction = "OnPaintScene";
    }

    /// <summary>
    /// Static, so it holds the last color button clicked, whichever instance handled the click.
    /// </summary>
    public static GameObject SelectedButton = null;

}
