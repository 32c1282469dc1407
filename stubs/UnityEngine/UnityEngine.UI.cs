/*
 * Stand-in for Unity's UI and event system (namespaces UnityEngine.UI, UnityEngine.EventSystems and
 * UnityEngine.Events): plain components with the fields the scripts read and write. Nothing is drawn;
 * a Text measures its height as lines x font size x line spacing.
 */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = new Color(0, 0, 0, 1);
        public int fontSize { get; set; } = 14;
        public float lineSpacing { get; set; } = 1;
        public Font font { get; set; }

        public float preferredHeight
        {
            get { return string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length * fontSize * lineSpacing; }
        }
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Empty here; Unity's Selectable changes its highlight state on enter and exit.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    /// <summary>The position runs from 0 (bottom) to 1 (top) and stops at both ends.</summary>
    public class ScrollRect : MonoBehaviour
    {
        private float normalizedPosition = 1;

        public RectTransform content { get; set; }

        /// <summary>
        /// Only a stored number here; Unity moves the content when it is set.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return normalizedPosition; }
            set { normalizedPosition = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Scrollbar : MonoBehaviour
    {
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public class ScrollEvent : UnityEvent<float>
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        /// <summary>
        /// Listeners are stored but this stub has no Invoke, so none is ever called; Unity's
        /// UnityEvent has Invoke.
        /// </summary>
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call)
        {
            calls += call;
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            calls -= call;
        }
    }
}
