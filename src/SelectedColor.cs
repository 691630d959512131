/*
 * Component whose only member is a public Color field, CurrentColor.
 */
using UnityEngine;

public class SelectedColor : MonoBehaviour {
    public Color CurrentColor;
}
