/*
 * Gives upgrade items their base behaviour. A handler pairs a TDUpgradeItem table row with its
 * UpgradeInfo through SetInfo. The UI drives it through the public actions, which level the info
 * up, recompute values through virtual hooks and raise events the UI listens to. Subclasses supply
 * CalculateValue, OnProcessClickAction, DoUpdateDisplayString and OnHandlerInit; the base versions
 * do nothing or return true, and CutUpgradeHandler adds nothing.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class CutUpgradeHandler : UpgradeHandler
    {

    }
    
    public class UpgradeHandler
    {
        protected TDUpgradeItem m_Data;
        protected UpgradeInfo m_Info;

        public System.Action On_ActionStateUpdateEvent;
        public System.Action On_ValueUpdateEvent;
        public System.Action On_PriceUpdateEvent;

        /// <summary>
        /// Filled by a subclass's DoUpdateDisplayString and returned by GetDisplayEffectValue, in
        /// plain or currency form.
        /// </summary>
        protected string m_DisplayEffectValue;
        protected string m_DisplayEffectValueCurrency;

        public TDUpgradeItem data => m_Data;
        public UpgradeInfo info => m_Info;

        public void FireActionStateUpdateEvent()
        {
            if (On_ActionStateUpdateEvent != null)
            {
                On_ActionStateUpdateEvent();
            }
        }

        public void FireValueUpdateEvent()
        {
            if (On_ValueUpdateEvent != null)
            {
                On_ValueUpdateEvent();
            }
        }

        public void FirePriceUpdateEvent()
        {
            if (On_PriceUpdateEvent != null)
            {
                On_PriceUpdateEvent();
            }
        }

        public string GetDisplayEffectValue(bool currency)
        {
            if (currency)
            {
                return m_DisplayEffectValueCurrency;
            }
            return m_DisplayEffectValue;
        }

        public void SetInfo(TDUpgradeItem data, UpgradeInfo info)
        {
            m_Data = data;
            m_Info = info;

        }

        /// <summary>
        /// Gold must be at least the current price, so SetInfo has to have been called first.
        /// </summary>
        public virtual bool isActionAble
        {
            get { return DataClassHandler<PlayerInfo>.data.GetGoldCount() >= m_Info.GetPrice(); }
        }

        public virtual void InitAsNewPlayer()
        {

        }

        /// <summary>
        /// The item gains a level only when the ad was shown and the reward was granted.
        /// </summary>
        private void OnAdShowResult(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
            }
        }
        
        #region API for UI

        /// <summary>
        /// Values are computed and display strings built before OnHandlerInit, so the hook sees
        /// current values.
        /// </summary>
        public void InitValue()
        {
            CalculateValue();
            UpdateDisplayString();
            OnHandlerInit();
        }
        public void ProcessClickAction()
        {

        }

        public void OnRebornSucess()
        {

        }

        public void ProcessClickDailyGiftAction()
        {
            if (OnProcessClickAction())
            {
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
            }
        }

        /// <summary>
        /// Unlike the other actions, this neither adds a level nor recomputes values; it checks
        /// gold, runs the hook and raises the state and value events.
        /// </summary>
        public void ProcessPurchaseAction()
        {
            if (!isActionAble)
            {
                return;
            }
            if (OnProcessClickAction())
            {
                FireActionStateUpdateEvent();
                FireValueUpdateEvent();
            }
        }

        /// <summary>
        /// Levels up only when the OnProcessClickAction hook returns true.
        /// </summary>
        public void ProcessClickAction(bool force)
        {
            if (OnProcessClickAction())
            {
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
            }
        }

        /// <summary>
        /// Skips the hook and levels up unconditionally.
        /// </summary>
        public void ProcessClickAction(bool force, bool isskill)
        {
            m_Info.AddItemLevel(1);
            CalculateValue();
            UpdateDisplayString();
            FireValueUpdateEvent();
        }

        /// <summary>
        /// Shows a rewarded ad on the ShopReward placement; the level-up happens later, in
        /// OnAdShowResult.
        /// </summary>
        public virtual void ProcessClickFreeAction()
        {
            AdDisplayer.Builder()
                .SetPlacementID("ShopReward")
                .SetOnAdShowResultCallback(OnAdShowResult)
                .Show("FreeLevelUp");
        }

        public virtual void ProcessClickFreeTurntableAction()
        {

        }
        
        public virtual void ProcessDiamondPurchaseTurntableAction()
        {
            
        }

        public virtual string GetUpgradeEffect()
        {
            return string.Empty;
        }



        #endregion

        protected void UpdateDisplayString()
        {
            DoUpdateDisplayString();
        }
        


        #region internal

        protected virtual void CalculateValue()
        {

        }

        protected virtual bool OnProcessClickAction()
        {
            return true;
        }

        protected virtual void DoUpdateDisplayString()
        {

        }

        protected virtual void OnHandlerInit()
        {

        }

        #endregion
    }
}
