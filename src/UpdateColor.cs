using UnityEngine;

/// <summary>
/// Holds the swatch of the colour picker that previews the picked colour.
/// </summary>
public class UpdateColor : MonoBehaviour {
	public GameObject NewButton;
}
