// Stand-in for the game engine's UI widgets (UnityEngine.UI): labels, buttons and toggles.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            /// <summary>
            /// The click.
            /// </summary>
            public void Invoke() { listeners.ForEach(l => l()); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
