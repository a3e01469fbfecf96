// Stand-in for Unity's UI (namespaces UnityEngine.UI and UnityEngine.Events): buttons with their
// onClick event, texts, images, input fields and layout parts. Not Unity: nothing is drawn; the host
// reads and clicks these by their GameObjects' names.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        Material ownMaterial;
        public Material material { get => ownMaterial ?? (ownMaterial = new Material()); set => ownMaterial = value; }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class LayoutElement : Behaviour { }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
    }
}
