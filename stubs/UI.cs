// Stand-in for Unity's UI package, its events and the EventSystem that delivers clicks.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction action) => listeners.Add(action);

        public void Invoke()
        {
            foreach (UnityAction action in listeners.ToArray()) Engine.Call(() => action());
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Delivers the clicks made since the last frame in its own Update, as Unity's does.
    public class EventSystem : MonoBehaviour
    {
        private readonly List<UI.Button> clicks = new List<UI.Button>();

        public void Click(UI.Button button) => clicks.Add(button);

        void Update()
        {
            UI.Button[] pending = clicks.ToArray();
            clicks.Clear();
            // Listeners run with no check that the button is enabled or active, which Unity's
            // Button requires before it fires.
            foreach (UI.Button button in pending) button.onClick.Invoke();
        }
    }
}
