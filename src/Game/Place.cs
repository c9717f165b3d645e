/*
 * Represents one table seat. PersonOnTheWay reserves it for a customer, PersonIn seats the
 * customer, StartEat runs when a passing dish finds the seat through isNeedDish, and PersonLeave
 * frees it and retires the dish. PersonOnTheWay and PersonLeave change the place controller's
 * customer count by +1 and -1. While the customer eats, OnPlaceUpdate pushes the tweened
 * m_EatProgress into the dish's dissolve value.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    public class Place : MonoBehaviour
    {
        [SerializeField]
        private Transform m_ChairTrs;
        private Transform m_DeskTrs;
        
        private int m_ID;
        private EachRestaurant m_Eachrestaurant;
        private Man m_man;
        private PerDish m_DishNow;
        public bool m_isHavePerson;
        private bool m_IsEating;
        public bool IsShow;
        public bool IsPersonOnChair;

        /// <summary>
        /// 用餐进度值
        /// </summary>
        private float m_EatProgress = 0;

        public void InitMySelf(int id, EachRestaurant restaurant)
        {
            m_ID = id;
            m_Eachrestaurant = restaurant;
            m_DeskTrs = transform;
        }

        public bool IsEating
        {
            get { return m_IsEating; }
            set { m_IsEating = value; }
        }
        public bool isNeedDish()
        {
            // The seat needs food only when someone is seated on the chair and has not started
            // eating.
            if (!m_IsEating && m_isHavePerson && IsPersonOnChair)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void PersonLeave()
        {
            m_isHavePerson = false;
            m_IsEating = false;
            IsPersonOnChair = false;
            m_Eachrestaurant.GetPlaceController().AddCustomerNum(-1);
            // The first child goes back to scale 1; PersonIn enlarges it to 1.5, 1.5, 0.5 while
            // the seat is occupied.
            this.gameObject.transform.GetChild(0).transform.localScale = Vector3.one;
            if (m_DishNow != null)
            {
                m_DishNow.Disappear();
            }
            m_man = null;
        }

        public Transform PersonIn(Man man)
        {
            m_isHavePerson = true;
            m_IsEating = false;
            IsPersonOnChair = true;
            m_man = man;
            this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1.5f, 1.5f, 0.5f);
            // Progress restarts at 0 for each new customer.
            m_EatProgress = 0;

            return m_ChairTrs;
        }

        /// <summary>
        /// 开始进食
        /// </summary>
        /// <param name="DishNow"> 正在食用的食物</param>
        public void StartEat(PerDish DishNow)
        {
            m_man.StartEat();
            m_IsEating = true;
            m_DishNow = DishNow;
            // Tweens progress from its current value to 1 over the restaurant's eating time.
            DOTween.To(()=>m_EatProgress, x=>m_EatProgress = x, 1, (float)m_Eachrestaurant.GetMyResraurantInfo().m_EatingTime);
        }

        public Transform GetChairTrs()
        {
            return m_ChairTrs;
        }

        public void PersonOnTheWay()
        {
            m_isHavePerson = true;
            m_IsEating = false;
            IsPersonOnChair = false;
            m_Eachrestaurant.GetPlaceController().AddCustomerNum(1);
        }

        public void OnPlaceUpdate()
        {
            if (IsEating)
            {
                m_DishNow.UpdateFood(m_EatProgress);
            }
        }
    }
}
