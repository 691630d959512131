// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems, Animator, AudioSource): the UI components
// keep the state the scripts set and read; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on = true;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        // As in Unity, a change of value raises onValueChanged.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scene's EventSystem; the host selects the object a press lands on (SetSelectedGameObject).</summary>
    public class EventSystem : Behaviour
    {
        static EventSystem currentSystem;
        GameObject selected;

        public static EventSystem current
        {
            get { return currentSystem != null ? currentSystem : (currentSystem = Object.FindObjectOfType<EventSystem>()); }
            set { currentSystem = value; }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
    }
}

namespace UnityEngine
{
    /// <summary>Keeps the parameters the scripts set; no animation is played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    /// <summary>Play only records that the sound was started.</summary>
    public class AudioSource : Behaviour
    {
        float vol = 1f;
        public bool mute;
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
