// Stand-in for Unity's UI and events: the widgets and calls that the project's scripts use.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        internal static Selectable selected;

        /// <summary>
        /// Selecting only stores this in a static field, whereas Unity's Select hands the object to
        /// the current EventSystem.
        /// </summary>
        public void Select()
        {
            selected = this;
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }
}
