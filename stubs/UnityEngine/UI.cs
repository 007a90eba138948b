// Stands in for Unity's UI module: UnityEngine.UI (Graphic, Text, Image, Button, Toggle, Slider, ScrollRect, Scrollbar),
// UnityEngine.CanvasGroup, the RectTransform layout members and RectTransformUtility. They keep state and draw nothing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        // A graphic lives on a RectTransform, also when the game's own subclass is added.
        internal override void OnEngineCreated() { if (!(gameObject._transform is RectTransform)) gameObject._transform = gameObject._transform.BecomeRect(); }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;
        public Text() { color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f); }
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_PreserveAspect;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = UIMath.Clamp01(value); }
        public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
        // Placeholder sprites carry no pixel size, so the rect keeps its size.
        public virtual void SetNativeSize() { }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        // Runtime listeners are not carried over by Instantiate (readonly fields are not copied): a clone starts empty.
        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;
        // A click reaches the listeners only while the button is active and enabled.
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled) m_OnClick.Invoke(); }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged => m_OnValueChanged;
        // Changing the value raises onValueChanged, as the scene's toggle wiring expects.
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; m_OnValueChanged.Invoke(value); } }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled) isOn = !isOn; }
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public virtual float value { get => m_Value; set => m_Value = UIMath.Clamp01(value); }
    }

    public class Scrollbar : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = UIMath.Clamp01(value); }
    }

    static class UIMath { internal static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v; }

    // The scroll position is kept as a number (0 = left edge, 1 = right edge); nothing is laid out.
    public class ScrollRect : MonoBehaviour
    {
        float m_HorizontalNormalizedPosition;
        public float horizontalNormalizedPosition { get => m_HorizontalNormalizedPosition; set => m_HorizontalNormalizedPosition = value; }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] bool m_BlocksRaycasts = true;
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    // Layout state of a rect: anchoredPosition (hidden), sizeDelta and pivot (0.5, 0.5). Moving the anchored position
    // moves localPosition by the same amount, as it does under fixed anchors.
    public partial class RectTransform
    {
        [SerializeField] Vector2 m_AnchoredPosition;
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 offsetMax
        {
            get => new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1f - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1f - m_Pivot.y));
            set
            {
                Vector2 cur = offsetMax;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
                float mx = dx * m_Pivot.x, my = dy * m_Pivot.y;
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + mx, m_AnchoredPosition.y + my);
                Vector3 lp = localPosition;
                localPosition = new Vector3(lp.x + mx, lp.y + my, lp.z);
            }
        }
    }

    public static class RectTransformUtility
    {
        // Screen-space-overlay mapping: a screen pixel is a world unit, on the plane of the rect (the camera is not used).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
