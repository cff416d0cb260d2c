// Stand-in for Unity's UI package and its events.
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
