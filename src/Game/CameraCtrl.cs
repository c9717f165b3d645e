/*
 * Drives the camera rig along its local z axis from one-finger EasyTouch swipes and drags, and
 * zooms the main camera's orthographic size with two-finger swipes. When a drag ends, Update eases
 * the rig toward the drop position offset by the last vertical drag delta. Update also clamps z to
 * [minZ, maxZ], and AppointZ can pin z to a fixed value. A press that starts over UI sets bHaveUI,
 * which blocks both drag and Update movement until a later press starts off the UI. Handlers are
 * subscribed in Awake and removed in OnDestroy so the static EasyTouch events do not keep this
 * object alive.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using Ixberex;
namespace SydaTia.Game
{
    public class CameraCtrl : MonoBehaviour
    {
        /// <summary>
        /// Vertical delta of the latest drag event, reused as the inertia offset after release.
        /// </summary>
        float DeltaY;
        bool bInertia = false;
        bool bHaveUI;
        Vector3 endPos;
        public float minZ = 0;
        public float maxZ = 200;
        float appointZ;
        bool bAppoint = false;
        Camera camera;

        void Awake()
        {
            // Requires a scene object named "Main Camera" with a Camera; otherwise Awake throws.
            camera = GameObject.Find("Main Camera").GetComponent<Camera>();
            EasyTouch.On_Swipe += On_Drag;
            EasyTouch.On_SwipeStart += On_DragStart;
            EasyTouch.On_SwipeEnd += On_DragEnd;
            EasyTouch.On_Swipe2Fingers += On_Swipe2Fingers;

            // Drag events share the swipe handlers, so both gesture kinds move the rig the same
            // way.
            EasyTouch.On_Drag += On_Drag;
            EasyTouch.On_DragStart += On_DragStart;
            EasyTouch.On_DragEnd += On_DragEnd;
        }

        void OnDestroy()
        {
            EasyTouch.On_Swipe -= On_Drag;
            EasyTouch.On_SwipeStart -= On_DragStart;
            EasyTouch.On_SwipeEnd -= On_DragEnd;
            EasyTouch.On_Swipe2Fingers -= On_Swipe2Fingers;

            EasyTouch.On_Drag -= On_Drag;
            EasyTouch.On_DragStart -= On_DragStart;
            EasyTouch.On_DragEnd -= On_DragEnd;
        }

        float cameraSize;
        void Start()
        {
            // The starting size is the zoom-out limit; two-finger zoom stays within [cameraSize -
            // 10, cameraSize].
            cameraSize = camera.orthographicSize;
        }

        void On_DragStart(Gesture ges)
        {
            bInertia = false;
        }

        void On_DragEnd(Gesture ges)
        {
            endPos = transform.position;
            bInertia = true;
        }

        void On_Drag(Gesture ges)
        {
            if (bHaveUI)
            { 
                return;
            }
            // Once z is outside the range, drags are ignored until Update clamps it back.
            if (transform.localPosition.z < minZ || transform.localPosition.z > maxZ)
            {
                return;
            }
            DeltaY = ges.deltaPosition.y;
            // Moves along local z at 0.2 units per pixel, e.g. a delta of 50 pixels moves 10
            // units.
            transform.Translate(new Vector3(0, 0, ges.deltaPosition.y*0.2f));
        }

        void On_Swipe2Fingers(Gesture ges)
        { 
            // A size outside the range is snapped back on this event instead of being zoomed.
            if(camera.orthographicSize > cameraSize)
            {
                camera.orthographicSize = cameraSize;
            }
            else if (camera.orthographicSize < cameraSize - 10)
            {
                camera.orthographicSize = cameraSize - 10;
            }
            else
            {
                if(ges.deltaPosition.y > 0)
                {
                    // Moving the fingers up lerps toward the larger size (a wider orthographic
                    // view) by deltaTime*5 per event, about 0.083 at 60 fps; moving them down
                    // lerps toward the smaller size.
                    camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, cameraSize, Time.deltaTime*5);
                }
                if(ges.deltaPosition.y < 0)
                {
                    camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, cameraSize - 10, Time.deltaTime * 5);
                }
            }
        }

        /// <summary>
        /// With b true, Update re-applies this z every frame and skips clamping and inertia; with b
        /// false, the position is set once and normal handling resumes.
        /// </summary>
        public void AppointZ(bool b,float z = 0)
        {
            appointZ = z;
            bAppoint = b;
            transform.localPosition = new Vector3(0, 0, appointZ);
        }

        private void OnMouseDown()
        {
            if(TMonoSingleton<UIShowControl>.S.IsGuide())   return;
            // bHaveUI is only updated when there is a touch, so a mouse-only click keeps the
            // previous value.
            if (Input.touchCount > 0)
            {
                if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                {
                    bHaveUI = true;
                }
                else
                {
                    bHaveUI = false;
                }
            }
        }

        void Update()
        {
            if(Input.GetMouseButtonDown(0))
            {
                OnMouseDown();
            }

            if(bHaveUI)
            {
                return;
            }
            if(bAppoint)
            {
                transform.localPosition = new Vector3(0, 0, appointZ);
                return;
            }
            // Clamping also records the clamped position, zeroes the drag delta and cancels
            // inertia, so the rig does not ease back out of range.
            if(transform.localPosition.z < minZ)
            {
                transform.localPosition = new Vector3(0,0,minZ);
                endPos = transform.localPosition;
                DeltaY = 0;
                bInertia = false;
                return;
            }
            else if(transform.localPosition.z >= maxZ)
            {
                transform.localPosition = new Vector3(0, 0, maxZ);
                endPos = transform.localPosition;
                DeltaY = 0;
                bInertia = false;
                return;
            }
            if (bInertia)
            {
                // Eases toward the position captured at drag end plus DeltaY along world z,
                // closing deltaTime*2 of the gap each frame.
                transform.position = Vector3.Lerp(transform.position, endPos + new Vector3(0, 0, DeltaY * 1), Time.deltaTime * 2);
            }
        }
    }
}
