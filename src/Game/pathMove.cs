/*
 * Moves an object through the waypoints in PathToFollow.path_objs. Each frame it steps toward the
 * current waypoint at speed, turns smoothly toward it and advances once within reachDistance.
 * After the last waypoint it stays there facing target. Init shows the object and its path object
 * and restarts from the first waypoint, and beenClicked hides both. Clicking the object opens
 * VipBonusPanel unless the guide is active or the touch is over UI.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class pathMove : MonoBehaviour
    {
        public EditPathScript PathToFollow;
        public int CurrentWayPointID = 0;
        public float speed;
        public string pathName;
        public GameObject creatPath;
        public Transform target;

        private Vector3 last_position;
        private Vector3 Current_position;
        /// <summary>
        /// A waypoint counts as reached within 1 world unit.
        /// </summary>
        private float reachDistance = 1.0f;
        public float rotationSpeed = 5.0f;

        public void Init()
        {
            this.gameObject.SetActive(true);
            creatPath.SetActive(true);
            CurrentWayPointID = 0;
            last_position = transform.position;
            // Snaps to the first waypoint, so path_objs must be non-empty.
            transform.position = PathToFollow.path_objs[CurrentWayPointID].position;
        }

        public void beenClicked()
        {
            creatPath.SetActive(false);
            this.gameObject.SetActive(false);
        }

        void Update()
        {
            Vector3 pos;
            Vector3 cur_pos;
            pos = PathToFollow.path_objs[CurrentWayPointID].position;
            cur_pos = transform.position;
            // The distance is measured before this frame's step. At 1.4 units away the walker
            // moves but does not advance until the next frame.
            float distance = Vector3.Distance(pos, cur_pos);
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed);
            Quaternion newRot = Quaternion.LookRotation(pos - transform.position);
            // Turns deltaTime*rotationSpeed of the way toward the waypoint each frame, e.g. about
            // 0.083 at 60 fps with the default 5.
            transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.deltaTime * rotationSpeed);

            if (distance <= reachDistance)
            {
                // At most one waypoint is passed per frame.
                CurrentWayPointID++;
            }

            // After the last waypoint the index is held on it and the walker turns to face
            // target.
            if (CurrentWayPointID >= PathToFollow.path_objs.Count)
            {
                CurrentWayPointID = PathToFollow.path_objs.Count - 1;
                Vector3 dir = target.position - transform.position;
                // target must be assigned once the path is finished, since it is read every frame
                // from then on.
                transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
            }
        }

        private void OnMouseDown()
        {
            if(TMonoSingleton<UIShowControl>.S.IsGuide())   return;
            // Only a touch over UI cancels; a mouse click without touches always opens the panel
            // when the guide is inactive.
            if (Input.touchCount > 0)
            {
                if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                {
                    return;
                }
            }
            UIMgr.S.OpenPanel(UIID.VipBonusPanel);
        }

        public void Leave()
        {
        }
    }
}
