// A plain stand-in of Unity's UI: a Text holds a string and a color, a Button holds the listeners
// that the host's click calls in order. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            listeners.Add(call);
        }

        internal void Invoke() {
            foreach (var listener in listeners.ToArray()) {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.black;
    }

    public class Button : Component {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}
