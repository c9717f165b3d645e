/*
 * Holds float multipliers that listeners can watch. Each MultipleValueWrap raises
 * On_ValueUpdateEvent whenever it is added to or set, and SimulationValueControl is a singleton
 * exposing five of them, all starting at 1.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// From outside, the value is read-only and changes only through AddMultipleValue or
    /// SetMultipleValue.
    /// </summary>
    public class MultipleValueWrap
    {
        public System.Action On_ValueUpdateEvent;
        protected float m_MultipleValue;
        public MultipleValueWrap(float multipleValue)
        {
            m_MultipleValue = multipleValue;
        }

        public float value => m_MultipleValue;
        
        protected void FireValueUpdateEvent()
        {
            if (On_ValueUpdateEvent != null)
            {
                On_ValueUpdateEvent();
            }
        }

        /// <summary>
        /// Adds rather than multiplies: a value of 1 reads 1.5 after AddMultipleValue(0.5), and
        /// listeners are notified even when the amount is 0.
        /// </summary>
        public void AddMultipleValue(float value)
        {
            m_MultipleValue +=value;
            FireValueUpdateEvent();
        }

        public void SetMultipleValue(float value)
        {
            m_MultipleValue = value;
            FireValueUpdateEvent();
        }
    }
    public class SimulationValueControl : TSingleton<SimulationValueControl>
    {
        #region 玩家暂时使用的属性

        /// <summary>
        /// 站台售卖价格
        /// </summary>
        public MultipleValueWrap starPrice = new MultipleValueWrap(1);

        /// <summary>
        /// 暴击倍数
        /// </summary>
        public MultipleValueWrap CritValue = new MultipleValueWrap(1);

        public MultipleValueWrap hammerSpeed = new MultipleValueWrap(1);

        public MultipleValueWrap tapMultiple = new MultipleValueWrap(1);

        public MultipleValueWrap noteSpeed = new MultipleValueWrap(1);
        #endregion
        public SimulationValueControl() { }
    }
}
