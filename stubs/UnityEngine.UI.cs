/*
 * Stand-in for the engine's UI module (UnityEngine.UI, UnityEngine.Events): Button, Image and Text
 * as plain components. A button's onClick holds the calls the host wires to it, as the editor
 * would, and a copy of the button calls the copies of its targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
    public class UnityEvent {
        readonly List<KeyValuePair<Object, object[]>> calls = new List<KeyValuePair<Object, object[]>>();

        // method name first, then its arguments
        public void AddListener(Object target, params object[] methodAndArguments) {
            calls.Add(new KeyValuePair<Object, object[]>(target, methodAndArguments));
        }

        public void Invoke() {
            foreach (KeyValuePair<Object, object[]> call in calls.ToList()) {
                Engine.Call(call.Key, (string)call.Value[0], call.Value.Skip(1).ToArray());
            }
        }

        internal UnityEvent Copy(Func<Object, Object> remap) {
            UnityEvent copy = new UnityEvent();
            foreach (KeyValuePair<Object, object[]> call in calls) copy.AddListener(remap(call.Key), call.Value);
            return copy;
        }

        public override string ToString() { return string.Join(", ", calls.Select(c => c.Value[0])); }
    }
}

namespace UnityEngine.UI {
    public class Button : Behaviour {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Text : Behaviour {
        public string text;
    }
}
