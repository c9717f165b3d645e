// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): touch start and touch up raised from the engine's Input each frame.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public class Gesture : BaseFinger { }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void Swipe2FingersHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);

        static TouchStartHandler s_TouchStart;
        static TouchUpHandler s_TouchUp;
        static EasyTouch s_Instance;

        // The first subscriber makes the object that watches the input.
        public static event TouchStartHandler On_TouchStart { add { Watch(); s_TouchStart += value; } remove { s_TouchStart -= value; } }
        public static event TouchUpHandler On_TouchUp { add { Watch(); s_TouchUp += value; } remove { s_TouchUp -= value; } }

        // Swipes and drags are never raised: a drag by the player gives only its touch start and touch up.
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event Swipe2FingersHandler On_Swipe2Fingers;
        public static event DragStartHandler On_DragStart;
        public static event DragHandler On_Drag;
        public static event DragEndHandler On_DragEnd;

        static void Watch()
        {
            if (!s_Instance)
            {
                s_Instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
            }
        }

        void Update()
        {
            bool touch = Input.touchCount > 0;
            Touch t = touch ? Input.GetTouch(0) : default(Touch);
            // Only the first touch or the left mouse button is read, and deltaPosition is never
            // set, so it stays zero; EasyTouch fills deltaPosition and raises its events for each
            // finger.
            Gesture gesture = new Gesture { position = touch ? t.position : new Vector2(Input.mousePosition.x, Input.mousePosition.y) };
            if (touch ? t.phase == TouchPhase.Began : Input.GetMouseButtonDown(0))
            {
                if (s_TouchStart != null)
                {
                    s_TouchStart(gesture);
                }
            }
            else if (touch ? t.phase == TouchPhase.Ended : Input.GetMouseButtonUp(0))
            {
                if (s_TouchUp != null)
                {
                    s_TouchUp(gesture);
                }
            }
        }
    }
}
