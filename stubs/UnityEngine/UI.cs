// Stand-in for Unity's engine, not Unity itself: UI events, texts, images and buttons, drawn by
// nobody; the host reads their state and presses the buttons.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        /// <summary>
        /// A listener that throws is logged, as a script's exception is, and the next one runs.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in m_listeners.ToArray())
            {
                try
                {
                    listener();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// A touch on the button: it is selected and its listeners run, unless it is inactive or
        /// not interactable, when nothing happens.
        /// </summary>
        public bool Press()
        {
            if (!isActiveAndEnabled || !interactable)
            {
                return false;
            }
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The enabled one is current.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private GameObject m_selected;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject
        {
            get { return m_selected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            m_selected = selected;
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
