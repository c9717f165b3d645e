/*
 * A pooled walking cook that the player taps to hire. Tapping moves its level into the chef data
 * if a seat is free, tells ManController to drop it, raises OnCookerGet and returns it to the
 * pool. The pool key depends on its level band. Target is a separate marker that is reparented out
 * to the man target area and back under this object before recycling.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CookerWalker : MonoBehaviour
    {
        Transform m_TargetTransform;
        public Transform Target;
        /// <summary>
        /// An index of -1 means ManController is not tracking this cook, so no RemoveCooker call is
        /// made.
        /// </summary>
        private int index = -1;
        private int level = -1;
        private int step = -1;
        public void SetCooker(int index, int level, Transform trans)
        {
            this.index = index;
            this.level = level;
            // Bands of five levels share a pool: levels 1 to 5 give step 1, and levels 6 to 10
            // give step 2.
            this.step = (level-1) / 5 + 1;
            m_TargetTransform = trans;
            Target.SetParent(TMonoSingleton<ManController>.S.GetManTarget());
            Target.transform.position = m_TargetTransform.position;
        }
        public void SetCooker( int level)
        {
            index = -1;
            this.level = level;
            this.step = (level - 1) / 5 + 1;
            Target.transform.position = this.transform.position;
        }
        public void OnMouseDown()
        {
            // Only the first touch is checked against UI; mouse clicks are not filtered.
            if (Input.touchCount > 0)
            {
                if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                {
                    return;
                }
            }

            if (!DataClassHandler<PlayerInfo>.data.m_ChefInfo.BEmptySeat())
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ChefFullPanel);
            } else
            {
                if (index != -1)
                {
                    TMonoSingleton<ManController>.S.RemoveCooker(index);
                }
                DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(level);
                // Target comes back under this object so that it is recycled along with the cook.
                Target.SetParent(this.transform);
                TSingleton<EventSystem>.S.Send(EventID.OnCookerGet);
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle("CookerWalker" +step, this.gameObject);
                
            }
        }

        /// <summary>
        /// Cleans up like a successful tap, but without adding a chef or sending an event.
        /// </summary>
        public void Reborn()
        {
            if (index != -1)
            {
                TMonoSingleton<ManController>.S.RemoveCooker(index);
            }
            Target.SetParent(this.transform);
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle("CookerWalker" + step, this.gameObject);
        }
    }
}
