// Replacement for the uCPf colour picker asset: ColorPicker (the picked colour and its change event) and GradationUI.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uCPf
{
    public class ColorPicker : MonoBehaviour
    {
        public Color color = Color.white;

        // Raised with this picker when the user picks a colour (the scene wires PointInitializer.OnColorSelect).
        public UnityEvent<ColorPicker> onColorChanged = new UnityEvent<ColorPicker>();

        // Shows the current colour on the picker's own graphic, if it has one.
        public void UpdateUI()
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
                graphic.color = color;
        }

        // A user's pick: sets the colour, shows it and raises onColorChanged.
        public void Pick(Color c)
        {
            color = c;
            UpdateUI();
            onColorChanged.Invoke(this);
        }
    }

    // A four-corner gradient over a graphic; the plain graphic shows the corners' mean colour.
    public class GradationUI : MonoBehaviour
    {
        public Color[] colors = { Color.white, Color.white, Color.white, Color.white };

        public void UpdateColors()
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic == null || colors.Length == 0)
                return;
            Color sum = new Color(0f, 0f, 0f, 0f);
            foreach (Color c in colors)
                sum += c;
            graphic.color = sum / colors.Length;
        }
    }
}
