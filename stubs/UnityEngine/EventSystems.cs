// Stands in for UnityEngine.EventSystems: the pointer/drag handler interfaces the game implements and PointerEventData.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    // Filled by whoever delivers the pointer event (the start's touch/drag commands).
    public class PointerEventData
    {
        public GameObject pointerEnter { get; set; }
        public Camera enterEventCamera { get; set; }
    }
}
