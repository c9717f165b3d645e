// Stand-in for the Unity engine: Input (fed by the player), KeyCode, Touch, and Physics casts that hit only the pointed object.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The player sets this state for the frames of its key, click, tap and drag commands.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        internal static bool s_MouseDown, s_MouseUp;
        internal static Vector3 s_MousePosition;
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static GameObject s_Hit;   // what Physics casts hit in this frame

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_MouseDown = s_MouseUp = false;
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            s_Hit = null;
        }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        Transform m_Transform;
        internal RaycastHit(GameObject go) { m_Transform = go.transform; point = go.transform.position; }
        public Transform transform { get { return m_Transform; } }
        // Whatever is hit carries a collider, so one is added if the object has none.
        public Collider collider { get { return m_Transform == null ? null : m_Transform.gameObject.GetComponent<Collider>() ?? m_Transform.gameObject.AddComponent<Collider>(); } }
        public Vector3 point { get; set; }
    }

    // No geometry: a cast hits the object the player is tapping, clicking or releasing on in this frame, or nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            bool hit = Input.s_Hit != null && Input.s_Hit.activeInHierarchy;
            hitInfo = hit ? new RaycastHit(Input.s_Hit) : default(RaycastHit);
            return hit;
        }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance)
        {
            return Raycast(ray, out RaycastHit hit) ? new[] { hit } : new RaycastHit[0];
        }
    }
}
