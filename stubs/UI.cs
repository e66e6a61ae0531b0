// Stand-in for Unity's UI (UnityEngine.UI Text and Button): plain state; the host presses buttons.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<System.Action> calls = new List<System.Action>();

            public void AddListener(System.Action call) => calls.Add(call);

            public void Invoke() => calls.ForEach(Engine.Guarded);
        }
    }
}
