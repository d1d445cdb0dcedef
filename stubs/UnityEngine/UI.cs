// Part of the Unity stand-in (see Engine.cs): the UI and TextMeshPro components keep the values set on them.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color itsColor = Color.white;
        public Color color { get => itsColor; set => itsColor = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        string itsText = "";
        public virtual string text { get => itsText; set => itsText = value ?? ""; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite selectedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field, so setting it raises no change event, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
        public void SetIsOnWithoutNotify(bool value) { isOn = value; }
    }

    public class Slider : Selectable
    {
        public float maxValue = 1f;
        float itsValue;
        /// <summary>
        /// Clamps to 0 at the low end because there is no minValue, and raises no change event,
        /// unlike Unity's Slider.
        /// </summary>
        public float value { get => itsValue; set => itsValue = Mathf.Clamp(value, 0f, maxValue); }
        public virtual void SetValueWithoutNotify(float input) { value = input; }
    }

    public class InputField : Selectable
    {
        /// <summary>Host side: the field that has the focus (the one whose edit a typed line ends).</summary>
        public static InputField focused { get; internal set; }
        string itsText = "";
        public string text { get => itsText; set => itsText = value ?? ""; }
        public void ActivateInputField() { focused = this; }
        public void DeactivateInputField() { if (focused == this) focused = null; }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Graphic
    {
        string itsText = "";
        public virtual string text { get => itsText; set => itsText = value ?? ""; }
    }
    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}
