/*
 * Runs one colouring page. Start clones the label prefab as child 0, whose children are number
 * groups holding one label per area. It builds a palette button for each group, using the saved or
 * default colour, and indexes the labels by font size so Update shows only those readable at the
 * current zoom. Most other methods read that first child: each group's name is parsed as an
 * integer count, and the total drives the progress percentage and completion. Palette edits
 * persist per page in PlayerPrefs and repaint already-coloured areas through MobilePaint. Hints
 * spend a stored counter, and the page can be alpha-blended and saved to the phone gallery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using uCPf;
using unitycoder_MobilePaint;

public class PointInitializer : MonoBehaviour {

	/// <summary>
	/// Static, so other scripts can read it. It is set true on Start and in saving; CompleteRegion
	/// sets it false just before calling saving.
	/// </summary>
	[HideInInspector]
	public static bool BackToGallery=true;

	public static GameObject ReferencePrefabGameObject;
	public GameObject ReferencePrefabImage;
	public Transform Content;

	public MeshRenderer box;
	public GameObject completion;
	public Sprite[] brushIcons;
	public GameObject TopBackButton;
	public GameObject ColorSelectionPanel;
	public GameObject ColorSelectionTutorialPanel;

	public ColorPicker _colorPicker;
	public GameObject ColorsPanel;
	public GameObject main_Camera;
	public Text hintCount;
	public Text PercentageCount;
	public Image PercentageFill;

	// Local
	private Vector3 scale;
	/// <summary>
	/// Groups every area label by its font size. Update toggles whole groups at once instead of
	/// testing each label against the camera size.
	/// </summary>
	private Dictionary<int, List<GameObject>> textObjs=new Dictionary<int, List<GameObject>>();
	private Color SelectedColor=Color.red;
	public GameObject ToastPrefab;
	public GameObject CompletionPanelShowPosition;
	/// <summary>
	/// Number of area labels counted by showAllTexts. It is the denominator of the progress
	/// percentage.
	/// </summary>
	public static float TotalAreas;
	/// <summary>
	/// Holds the summed group counts on entry to UpdatePercentage, which overwrites it with
	/// TotalAreas minus that sum.
	/// </summary>
	public static float ColoredAreas;
	private void Start () {
		Instantiate(ToastPrefab);
		hintCount.text = PlayerPrefs.GetInt("Hints",5)+"";
		BackToGallery = true;
		// Sibling index 0 makes this clone the GetChild(0) that every other method walks. Its
		// child order matches the palette button order, so a button's sibling index selects its
		// group.
		GameObject labels = Instantiate(ReferencePrefabGameObject, this.transform.position, Quaternion.identity,transform);
		labels.transform.SetSiblingIndex(0);
		for (int j = 0; j < ReferencePrefabGameObject.transform.childCount; j++) {
			GameObject colorButton = Instantiate(ReferencePrefabImage);
			colorButton.transform.SetParent(Content);
			colorButton.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			Color referenceColor=ReferencePrefabGameObject.transform.GetChild(j).GetComponent<myColor>().ThisColor;
			// Weighted luminance, with weights summing to 1000 so the result is 0 to 1. Yellow
			// (1,1,0) gives 0.886 and gets black digits. Pure blue gives 0.114 and gets white
			// digits.
			if(( referenceColor.r *299f + referenceColor.g *587f + referenceColor.b *114f)/1000f >0.5)
				{
				colorButton.transform.GetChild(0).GetComponent<Text>().color=Color.black;
				}else
				{
				colorButton.transform.GetChild(0).GetComponent<Text>().color=Color.white;

				}
				colorButton.transform.GetChild(0).GetComponent<Text>().text = j + "";
			// Key is page name and group index. An empty stored value means no custom colour,
			// which is how ApplyDefaultColor clears one.
			string customColor=PlayerPrefs.GetString("CustomColor," + GlobalValues.LoadedSpriteName + "," + j, string.Empty);
			if (customColor != string.Empty)
			{
				string[] colData = customColor.Split(new char[] { ',' });
				// Expects three invariant-culture floats "r,g,b", the format ApplyCustomColor
				// writes. Alpha is left at the Color default of 1.
				Color col = new Color(float.Parse(colData[0], CultureInfo.InvariantCulture), float.Parse(colData[1], CultureInfo.InvariantCulture), float.Parse(colData[2], CultureInfo.InvariantCulture));
				colorButton.GetComponent<Image>().color = col;
			}
			else
			{
				colorButton.GetComponent<Image>().color = ReferencePrefabGameObject.transform.GetChild(j).GetComponent<myColor>().ThisColor;
			}
			// Convert.ToInt32 throws FormatException if the loaded sprite name is not numeric.
			colorButton.GetComponent<ButtonListener>().parentIndex = Convert.ToInt32(GlobalValues.LoadedSpriteName);
			// The 1.5 second delay lets the page and its buttons finish setting up before each
			// button checks its completion.
			StartCoroutine(UpdateColorChecks(colorButton));
		}
		showAllTexts();
	}

	IEnumerator UpdateColorChecks(GameObject ColorImage) {
		yield return new WaitForSeconds(1.5f);
		ColorImage.GetComponent<ButtonListener>().CheckColorCompletion();
	}

	/// <summary>
	/// Activates every group and hides each label until Update decides by zoom. It counts labels
	/// into TotalAreas and fills textObjs. Because textObjs is not cleared, it must run only once
	/// per page.
	/// </summary>
	private void showAllTexts() {
		TotalAreas = 0;
		for (int j = 0; j < (this.transform.GetChild(0).childCount); j++) {
			this.transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
			for (int k = 0; k < (this.transform.GetChild(0).GetChild(j).childCount); k++) {
				Text text = this.transform.GetChild(0).GetChild(j).GetChild(k).gameObject.GetComponent<Text>();
				text.enabled = false;
				TotalAreas++;
				if (textObjs.ContainsKey(text.fontSize))
				{
					textObjs[text.fontSize].Add(text.gameObject);

				}
				else
				{
					textObjs.Add(text.fontSize,new List<GameObject>());
					textObjs[text.fontSize].Add(text.gameObject);
				}
			}
		}
		}
	
	/// <summary>
	/// Every active group first gets ReturnCoordinatesUrgently, then only the clicked group gets
	/// ReturnCoordinates. Parent_Index must be a valid child index of the label root.
	/// </summary>
	public void OnColorIsClicked(int Parent_Index) {

		for (int i = 0; i < this.transform.GetChild(0).childCount; i++) {
			if (this.transform.GetChild(0).GetChild(i).gameObject.activeSelf)
            {
				this.transform.GetChild(0).GetChild(i).gameObject.GetComponent<TextController>().ReturnCoordinatesUrgently();
			}
		}
		
		this.transform.GetChild(0).GetChild(Parent_Index).gameObject.GetComponent<TextController>().ReturnCoordinates();
		// The tutorial appears until the CustomColorTutorial preference is non-zero. Painting
		// input stays off while it shows.
		if (PlayerPrefs.GetInt("CustomColorTutorial", 0) == 0)
		{
			this.ColorSelectionTutorialPanel.GetComponent<CustomColorSelectionTutorial>().TargetButton = ButtonListener.SelectedButton;
			this.ColorSelectionTutorialPanel.SetActive(true);
			this.transform.GetComponent<MobilePaint>().enableMouse = false;
		}
	}

	/// <summary>
	/// A sum of zero across all group names triggers completion. The page is then marked completed
	/// in PlayerPrefs, the panel slides in over one second, and saving runs. A non-numeric group
	/// name makes int.Parse throw.
	/// </summary>
	public void CompleteRegion() {
		int count = 0;
		
		for (int i = 0; i < (this.transform.GetChild(0).childCount); i++) {
			
			count = count + int.Parse(this.transform.GetChild(0).GetChild(i).name);
			
		}
		if (count == 0) {
			SoundSettings.SuccessSound.Play ();
			Camera.main.GetComponent<CameraController>().defaultPosAssigner();
			completion.SetActive (true);
			iTween.MoveTo(completion, CompletionPanelShowPosition.transform.position, 1);
			ColorsPanel.SetActive(false);
			TopBackButton.transform.parent.gameObject.SetActive (false);
			PlayerPrefs.SetString("Image"+GlobalValues.LoadedSpriteName+"IsCompleted?=","Completed");
			this.GetComponent<ImageMergers>().IsCompleted = true;
			BackToGallery = false;
			saving();
		}
	}

	/// <summary>
	/// Hides the labels so they stay out of the view. It calls ReturnCoordinatesUrgently on groups
	/// whose own active flag is set, then hands the main and mask textures to ImageMergers.Save.
	/// </summary>
	public void saving() {
		BackToGallery = true;
		this.transform.GetChild(0).gameObject.SetActive(false);
		for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
		{
			if (this.transform.GetChild(0).GetChild(i).gameObject.activeSelf)
			{
				this.transform.GetChild(0).GetChild(i).gameObject.GetComponent<TextController>().ReturnCoordinatesUrgently();
			}
		}
		GetComponent<ImageMergers>().Save(GetComponent<MeshRenderer>().material.GetTexture("_MainTex") as Texture2D, GetComponent<MeshRenderer>().material.GetTexture("_MaskTex") as Texture2D);
	}

	/// <summary>
	/// Flips GlobalValues.BrushIsSelected and shows icon 1 when it becomes selected, icon 0 when
	/// not.
	/// </summary>
	public void ClickOnBrush(Image image) {
		if (GlobalValues.BrushIsSelected == true) {
			image.sprite = brushIcons [0];
			GlobalValues.BrushIsSelected = false;
		} else {
			image.sprite = brushIcons [1];
			GlobalValues.BrushIsSelected = true;
		}
	}
	/// <summary>
	/// A completion panel with y scale exactly 0 counts as closed. Any other scale starts the close
	/// animation, and the icon rotates to match.
	/// </summary>
	public void ToggleMenu(GameObject icon) {
		SoundSettings.BeepSound.Play();
		if (completion.transform.localScale.y == 0) {
			StartCoroutine(AnimatePanelOpen());
			icon.transform.localEulerAngles = new Vector3(0,0,-90);
		}else{
			StartCoroutine(AnimatePanelClose());
			icon.transform.localEulerAngles = new Vector3(0,0,90);
		}
	}

	/// <summary>
	/// Grows y by 0.1 every 0.025 s by restarting itself, roughly ten steps. The last step snaps y
	/// to exactly 1, so ToggleMenu's later test sees a clean value.
	/// </summary>
	IEnumerator AnimatePanelOpen() {
		yield return new WaitForSeconds(0.025f);
		scale = completion.transform.localScale;
		scale.y += 0.1f;
		completion.transform.localScale = scale;
		if (completion.transform.localScale.y < 1) {
			StartCoroutine(AnimatePanelOpen());
		}else{
			scale.y = 1;
			completion.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Mirror of the open animation, snapping y to exactly 0 so ToggleMenu's zero check detects the
	/// closed state.
	/// </summary>
	IEnumerator AnimatePanelClose() {
		yield return new WaitForSeconds(0.025f);
		scale = completion.transform.localScale;
		scale.y -= 0.1f;
		completion.transform.localScale = scale;
		if (completion.transform.localScale.y > 0) {
			StartCoroutine(AnimatePanelClose());
		}else{
			scale.y = 0;
			completion.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Restores the group's original colour from its myColor in the label tree. It stores an empty
	/// string so Start falls back to that colour, then repaints the group's coloured areas.
	/// </summary>
	public void ApplyDefaultColor() {
		SoundSettings.BeepSound.Play();
		ColorSelectionPanel.SetActive(false);
		this.transform.GetComponent<MobilePaint>().enableMouse = true;
		ButtonListener.SelectedButton.GetComponent<Image>().color = this.transform.GetChild(0).GetChild(ButtonListener.SelectedButton.transform.GetSiblingIndex()).GetComponent<myColor>().ThisColor;
		PlayerPrefs.SetString("CustomColor,"+GlobalValues.LoadedSpriteName+","+ ButtonListener.SelectedButton.transform.GetSiblingIndex(), string.Empty);
		this.transform.GetComponent<MobilePaint>().paintColor = ButtonListener.SelectedButton.GetComponent<Image>().color;
		StartCoroutine(UpdateAllParts(ButtonListener.SelectedButton.GetComponent<Image>().color));
	}

	public void ApplyCustomColor() {
		SoundSettings.BeepSound.Play();
		// A grey pick gets blue lowered by 0.02, so white (1,1,1) is stored and painted as
		// (1,1,0.98).
		if (SelectedColor.r == SelectedColor.g && SelectedColor.r == SelectedColor.b)
		{
			SelectedColor.b = SelectedColor.b - 0.02f;

		}
		ColorSelectionPanel.SetActive(false);
		this.transform.GetComponent<MobilePaint>().enableMouse = true;
		// With no selected button only the panel closes and painting resumes. Nothing is stored or
		// repainted.
		if (ButtonListener.SelectedButton)
        {

			ButtonListener.SelectedButton.GetComponent<Image>().color = SelectedColor;
			this.transform.GetChild(0).GetChild(ButtonListener.SelectedButton.transform.GetSiblingIndex()).GetComponent<myColor>().CustomColor = SelectedColor;
			GlobalValues.CurrentlySelectedButtonColor = SelectedColor;
			PlayerPrefs.SetString("CustomColor," + GlobalValues.LoadedSpriteName + "," + ButtonListener.SelectedButton.transform.GetSiblingIndex(), (SelectedColor.r.ToString(CultureInfo.InvariantCulture) + "," + SelectedColor.g.ToString(CultureInfo.InvariantCulture) + "," + SelectedColor.b.ToString(CultureInfo.InvariantCulture)));
			this.transform.GetComponent<MobilePaint>().paintColor = SelectedColor;
			StartCoroutine(UpdateAllParts(SelectedColor));
		}
	}

	/// <summary>
	/// Waits for the end of the frame, then repaints every area of the selected group whose label
	/// is inactive. It casts a ray forward from each label to the paint layer.
	/// </summary>
	IEnumerator UpdateAllParts(Color col) {
		yield return new WaitForEndOfFrame();
		RaycastHit hit = this.transform.GetComponent<MobilePaint>().hit;
		LayerMask paintLayerMask = this.transform.GetComponent<MobilePaint>().paintLayerMask;
		var index = ButtonListener.SelectedButton.transform.GetSiblingIndex();
		for (int j = 0; j < (this.transform.GetChild(0).GetChild(index).childCount); j++) {
			if(this.transform.GetChild(0).GetChild(index).GetChild(j).gameObject.activeSelf == false && Physics.Raycast(this.transform.GetChild(0).GetChild(index).GetChild(j).transform.position, this.transform.GetChild(0).GetChild(index).GetChild(j).transform.forward, out hit, Mathf.Infinity, paintLayerMask))
			{
				this.transform.GetComponent<MobilePaint>().isColorUpdate = true;
				// The hit texture coordinate (0 to 1) is multiplied by 1000 and truncated to the
				// integer position paintSomeColor takes. For example, 0.4567 becomes 456.
				this.transform.GetComponent<MobilePaint>().paintSomeColor((int)(hit.textureCoord.x * 1000), (int)(hit.textureCoord.y * 1000), col);
			}
		}
	}

	public void OpenColorSelectionPanel() {
		this.transform.GetComponent<MobilePaint>().enableMouse = false;
		ColorSelectionPanel.SetActive(true);
	}

	/// <summary>
	/// Stores the picked colour for ApplyCustomColor and previews it on the UpdateColor button.
	/// </summary>
	public void OnColorSelect(ColorPicker picker) {
		SelectedColor = picker.color;
		FindObjectOfType<UpdateColor>().NewButton.GetComponent<Image>().color = SelectedColor;
	}

    /// <summary>
    /// A font-size group is visible when its size is at least CameraController.cameraSize minus 10.
    /// With camera size 50, sizes 40 and up show.
    /// </summary>
    private void Update()
    {
		if (textObjs.Count > 0)
		{
			foreach (var item in textObjs)
			{
				if (item.Key>= (CameraController.cameraSize - 10)){
					foreach (var go in item.Value)
					{
						go.GetComponent<Text>().enabled = true;
					}

				}
				else
				{
					foreach (var go in item.Value)
					{
						go.GetComponent<Text>().enabled = false;
					}


				}
			}
		}
    }

    /// <summary>
    /// The hint counter is read back from the label text, not PlayerPrefs. A hint moves the camera
    /// to the first active label in the selected group and sets a zoom of 150. The count drops only
    /// when such a label was found.
    /// </summary>
    public void Takehint()
	{
		if (int.Parse(hintCount.text) > 0)
		{
			SoundSettings.BeepSound.Play();
			bool tookAHint = false;
			if (ButtonListener.SelectedButton == null)
			{
				Toast.current.Show("Selected Number", 1.5f);
			}
			else
		    {
				int gameobjectIndex = ButtonListener.SelectedButton.transform.GetSiblingIndex();
				for (int i = 0; i < this.transform.GetChild(0).GetChild(gameobjectIndex).childCount; i++)
				{
					if (this.transform.GetChild(0).GetChild(gameobjectIndex).GetChild(i).gameObject.activeSelf)
					{
						main_Camera.transform.position = this.transform.GetChild(0).GetChild(gameobjectIndex).GetChild(i).position;
						main_Camera.GetComponent<CameraController>().lerpZoom = 150f;
						tookAHint = true;
						break;
					}
				}
				if (tookAHint)
				{
					int hintValue = int.Parse(hintCount.text);
					hintValue--;
					PlayerPrefs.SetInt("Hints", hintValue);
					hintCount.text = hintValue + "";
				}
				else
				{
					Toast.current.Show("No Selected Number found", 1.5f);

				}
			}
		}
		else
		{
			// With no hints left, a ready interstitial adds 2 hints. Takehint is then called
			// again, which spends one of them if a selected button has an active label.
			if (Ads_Script.current.IsInterReady()) {
				Ads_Script.current.ShowFullScreenAd();
				int hintValue = int.Parse(hintCount.text);
				hintValue+=2;
				PlayerPrefs.SetInt("Hints", hintValue);
				hintCount.text = hintValue + "";
				Takehint();
			}
			else
			{
				Toast.current.Show("No Ad Available.Check Internet Connection", 1.5f);
			}
        }
	}

	/// <summary>
	/// Sums the group counts and passes the result to UpdatePercentage through ColoredAreas.
	/// UpdatePercentage is called on the first PointInitializer found in the scene.
	/// </summary>
	public void UpdateColoredAreasCount()
	{
		int count = 0;
		for (int i = 0; i < (this.transform.GetChild(0).childCount); i++)
		{

			count = count + int.Parse(this.transform.GetChild(0).GetChild(i).name);

		}
		ColoredAreas = count;
		FindObjectOfType<PointInitializer>().UpdatePercentage();
	}

	/// <summary>
	/// With TotalAreas 40 and a group sum of 10, ColoredAreas becomes 30 and the text shows 75%.
	/// The fill amount uses the truncated whole-number percentage.
	/// </summary>
	public void UpdatePercentage()
    {
		ColoredAreas =  TotalAreas - ColoredAreas ;
		var percentage = (int)(ColoredAreas / TotalAreas * 100);
		PercentageCount.text = percentage + "%";
		PercentageFill.fillAmount = percentage / 100f;
	}

	public void SaveImageToGallery()
	{
		SoundSettings.BeepSound.Play();
		SaveGallery(GetComponent<MeshRenderer>().material.GetTexture("_MainTex") as Texture2D, GetComponent<MeshRenderer>().material.GetTexture("_MaskTex") as Texture2D);
	}

	/// <summary>
	/// Starts the blend-and-save coroutine and returns at once. The result is reported through
	/// toasts.
	/// </summary>
	public void SaveGallery(Texture2D aBottom, Texture2D aTop)
	{
		StartCoroutine(AlphaBlendGallery(aBottom, aTop));
	}

	public IEnumerator AlphaBlendGallery(Texture2D aBottom, Texture2D aTop)
	{
		Toast.current.Show("Processing", 1.5f);
		yield return new WaitForSeconds(1.0f);
		// The exception ends the coroutine, so a size mismatch saves nothing. The Processing toast
		// is already shown by then.
		if (aBottom.width != aTop.width || aBottom.height != aTop.height)
		{
			throw new InvalidOperationException("AlphaBlend only works with two equal sized images");
		}
		Color[] bData = aBottom.GetPixels();
		Color[] tData = aTop.GetPixels();
		int count = bData.Length;
		Color[] rData = new Color[count];
		for (int i = 0; i < count; i++)
		{
			Color B = bData[i];
			Color T = tData[i];
			float srcF = T.a;
			float destF = 1f - T.a;

			// Standard "over" blend of the top over the bottom. With top alpha 0.25 over an opaque
			// bottom, alpha is 1 and the colour is 0.25·top + 0.75·bottom. Where both are fully
			// transparent, so is the result.
			float alpha = srcF + destF * B.a;
			Color R = alpha > 0 ? (T * srcF + B * B.a * destF) / alpha : Color.clear;
			R.a = alpha;
			rData[i] = R;
		}
		// The blended copy is a temporary texture. It is destroyed right after saving to free its
		// memory, and the on-screen textures are left untouched.
		Texture2D res = new Texture2D(aTop.width, aTop.height);
		res.SetPixels(rData);
		res.Apply();
		// save the image into Android gallery
		Debug.Log("Permission result: " + NativeGallery.SaveImageToGallery(res, "GlitterColoring", "My img _" +DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")+".png", null));
		Destroy(res);
		Toast.current.Show("Saved To Phone", 1.5f);
	}
}
