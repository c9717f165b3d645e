// Stand-in for the Unity engine: the UI event system (pointer handlers and data, UI raycasts against the player's pointer target).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    // The scene's one EventSystem, made on first use. There is no geometry: a UI raycast hits the object the
    // player is pointing at in this frame when that object is UI (see Player.IsUI).
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get { return s_Current ? s_Current : (s_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>()); }
        }
        public bool IsPointerOverGameObject(int pointerId) { return Player.IsUI(Input.s_Hit); }
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (Player.IsUI(Input.s_Hit))
            {
                raycastResults.Add(new RaycastResult { gameObject = Input.s_Hit });
            }
        }
    }
}
