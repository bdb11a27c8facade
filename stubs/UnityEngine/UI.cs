// Stand-ins for the engine's UI components, events and pointer interfaces. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Its listeners are target-and-method delegates, so a copied object's event calls the copy.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>
        /// A Graphic with nothing set gives null here; Unity's gives its plain white texture.
        /// </summary>
        public virtual Texture mainTexture => null;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public int fillOrigin;

        public override Texture mainTexture => sprite?.texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;

        public override Texture mainTexture => texture;
    }

    /// <summary>
    /// Nothing here invokes onClick; Unity's Button invokes it on a click while interactable.
    /// </summary>
    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public Vector2 velocity;
    }

    /// <summary>
    /// Lays its shown children left to right from padding.left, each child's x at the centre of its
    /// width.
    /// </summary>
    public class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();

        /// <summary>
        /// Places children each frame, without the spacing and child alignment that Unity's layout
        /// group applies.
        /// </summary>
        private void Update()
        {
            float x = padding.left;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) is RectTransform child && child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3(x + child.sizeDelta.x / 2f, child.localPosition.y, child.localPosition.z);
                    x += child.sizeDelta.x;
                }
            }
        }
    }
}
