// Stand-in for the Unity engine: the UI components (Graphic, Image, RawImage, Text, Selectable, Button, Scrollbar, ScrollRect, GraphicRaycaster).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// Always 0 here; Unity derives it from the sprite's size for a simple image.
        /// </summary>
        public virtual float preferredWidth { get { return 0; } }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    public class Text : MaskableGraphic
    {
        // Nothing is laid out: a character counts half of a 28-point font.
        const float CharWidth = 14;
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public virtual float preferredWidth { get { return m_Text.Length * CharWidth; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;
        Image m_Image;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Image image { get { return m_Image ? m_Image : GetComponent<Image>(); } set { m_Image = value; } }
        /// <summary>
        /// Ignores enclosing CanvasGroups, unlike Unity, which also needs them to allow
        /// interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable; }
        /// <summary>
        /// No selection state or transition changes here, unlike Unity.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, unlike Unity, which acts on the left button only.
            if (IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        // Hits the player's pointer target when it is UI under this raycaster's canvas.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // eventData is ignored; Unity tests each graphic against the pointer position.
            GameObject hit = Input.s_Hit;
            if (!Player.IsUI(hit))
            {
                return;
            }
            for (Transform t = hit.transform; t != null; t = t.parent)
            {
                if (t == transform)
                {
                    resultAppendList.Add(new RaycastResult { gameObject = hit });
                    return;
                }
            }
        }
    }
}
