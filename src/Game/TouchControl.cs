/*
 * Turns EasyTouch touches into world interactions. Both handlers first skip the touch while a
 * guide runs, while UIShowControl forbids touching, or when the first touch is over UI. Touch
 * start then sphere-casts around the tap to notify restaurants and people and plays a shock wave.
 * Touch up raycasts for a restaurant and opens its panel.
 */
using HedgehogTeam.EasyTouch;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class TouchControl : TMonoSingleton<TouchControl> {

        ResLoader m_loader;
        private EachRestaurant m_EachRestaurant;
        private Man m_Man;
        RaycastHit hit;      //一条射线
        RaycastHit[] hitList;     //光线投射命中的碰撞体
        
        private void Start()
        {
            // The events are static, so the matching removal in OnDestroy is what stops them from
            // calling into a destroyed object.
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_TouchStart += OnTouchStart;
        }

        private void OnDestroy()
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
            EasyTouch.On_TouchUp -= OnTouchUp;
        }

        public void InitMgr()
        {

        }

        private void OnTouchStart(Gesture gesture)
        {
            if (  TMonoSingleton<UIShowControl>.S.IsGuide())
            {
                return;
            }
            if (!TMonoSingleton<UIShowControl>.S.CheckCanTouch())
            {
                return;
            }
            // With mouse input touchCount is zero and the over-UI check is skipped.
            if (Input.touchCount > 0)
            {
                if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                {
                    return;
                }
            }
            RayCastCheck(gesture.position);
        }

        /// <summary>
        /// Runs on touch up; the ray has no distance limit, and only the first collider hit is
        /// checked.
        /// </summary>
        private void RayCastCheckDown(Vector2 position)
        {
            Ray ray = Camera.main.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit))       //判断是否点击了
            {

                if (hit.transform.tag.Equals("Restaurant")
                    && hit.transform.GetComponent<RestaurantTouch>())
                {
                    RestaurantTouch restaurant = hit.transform.GetComponent<RestaurantTouch>();
                    restaurant.OpenPanel();
                }
            }
        }
        private void RayCastCheck(Vector2 position)
        {
            Ray ray = Camera.main.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit, 1000))
            {

                // A sphere of radius 8 along the same ray, up to 1000 units, collects every
                // collider near the tap, not only the first one the raycast hit.
                hitList = Physics.SphereCastAll(ray, 8f, 1000);
                TMonoSingleton<EffectControl>.S.PlayShockWaveEffect(hit.point);
                for (int i = 0; i < hitList.Length; i++)
                {
                    // Band colliders are expected two levels below the object holding
                    // EachRestaurant.
                    if (hitList[i].transform.tag.Equals("Band")
                   && hitList[i].transform.parent.parent.GetComponent<EachRestaurant>())
                    {
                        m_EachRestaurant = hitList[i].transform.parent.parent.GetComponent<EachRestaurant>();
                        m_EachRestaurant.StartTouchChanging();
                    }

                    if (hitList[i].transform.tag.Equals("Man")
                        && hitList[i].transform.GetComponent<Man>())
                    {
                        m_Man = hitList[i].transform.GetComponent<Man>();
                        m_Man.OnManBeClicked();
                        
                    }
                }
            }
        }

        private void OnTouchUp(Gesture gesture)
        {
            if ( TMonoSingleton<UIShowControl>.S.IsGuide())
            {
                return;
            }
            if (!TMonoSingleton<UIShowControl>.S.CheckCanTouch())
            {
                return;
            }
            if (Input.touchCount > 0)
            {
                if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                {
                    return;
                }
            }
            RayCastCheckDown(gesture.position);
        }







    }
}
