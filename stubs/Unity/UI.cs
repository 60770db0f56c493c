// Stand-in for Unity's uGUI, EventSystem and TextMesh Pro: the members the scripts use.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable { }
    /// <summary>
    /// value is not clamped here, unlike Unity's Slider, which keeps it between minValue and
    /// maxValue.
    /// </summary>
    public class Slider : Selectable { public float value; }
    public class RawImage : Behaviour { public Texture texture; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        void Awake() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public Renderer renderer = new Renderer();
    }

    public class TMP_InputField : Selectable
    {
        string content = "";
        public int characterLimit;
        /// <summary>Text longer than characterLimit (when set) is cut to it.</summary>
        public string text
        {
            get { return content; }
            set { content = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value ?? ""; }
        }
    }

    public class TMP_Dropdown : Selectable { public int value; }
}
