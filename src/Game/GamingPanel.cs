/*
 * Runs the main in-game HUD: gold, earnings-per-minute and level readouts, the rebirth (country)
 * panels, timed ad bonus buttons, and the offline-reward prompt. OnUIInit wires the buttons and
 * subscribes to EventSystem events, and BeforDestroy undoes those subscriptions. A repeating cycle
 * drives the bonuses: RunBonus hides every bonus button and schedules ShowBonusButton after a
 * random wait, which shows one button for 15 units and then calls RunBonus again. OnOpen and the
 * app-resume path start a polling timer that waits for a rewarded ad to be ready, or gives up,
 * before TryOpenOfflinePanel runs. The fields m_RewardGoldCount, m_BonusTimerId and m_TimerFireID
 * carry state between the bonus picker, the click handlers and the ad callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace SydaTia.Game
{
    /// <summary>
    /// HUD panel that reads PlayerInfo through DataClassHandler and reacts to EventSystem events;
    /// hiding it finishes by closing the panel itself.
    /// </summary>
    public class GamingPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_LevelText = null;
        [SerializeField]
        private Text m_EarnText = null;
        [SerializeField]
        private Text m_MoneyText = null;
        [SerializeField]
        private Image m_LevelFillIamge = null;
        /// <summary>
        /// List whose cell count UpdateNewCountry sets from the rebirth count;
        /// OnRebornCountryCellRenderer fills each cell.
        /// </summary>
        [SerializeField]
        private IUListView m_RebornCountryListView = null;
        [SerializeField]
        private Button m_BoosterBtn = null;
        [SerializeField]
        private Button m_ChefBtn = null;
        [SerializeField]
        private Button m_RestaurantBtn = null;
        /// <summary>
        /// The four bonus buttons are mutually exclusive: every branch of ShowBonusButton activates
        /// at most one of them, and RunBonus deactivates all four.
        /// </summary>
        [SerializeField]
        private Button m_GoldBonusButton = null;
        [SerializeField]
        private Button m_VipBonusButton = null;
        [SerializeField]
        private Button m_FireBonusButton = null;
        [SerializeField]
        private Button m_BusBonusButton = null;
        [SerializeField]
        private Text m_GoldBonusCountText = null;
        /// <summary>
        /// Background and fill image of the fire bonus countdown; the fill runs from 1 down to 0
        /// while the fire boost lasts.
        /// </summary>
        [SerializeField]
        private Image m_FireBG = null;
        [SerializeField]
        private Image m_FireF = null;
        [SerializeField]
        private Button m_AddGold = null;
        [SerializeField]
        private Button m_RebornButton = null;
        /// <summary>
        /// Reborn panel: m_RebornPanelBg holds the country list and m_RebornConfirmPanel the
        /// confirmation view; the code shows one of the two at a time.
        /// </summary>
        [SerializeField]
        private GameObject m_RebornPanel = null;
        [SerializeField]
        private Button m_RebornBackButton = null;
        [SerializeField]
        private GameObject m_RebornPanelBg = null;
        [SerializeField]
        private GameObject m_RebornConfirmPanel = null;
        [SerializeField]
        private Image m_BeforeCountryIcon = null;
        [SerializeField]
        private Image m_NextCountryIcon = null;
        [SerializeField]
        private Text RebornConfirmProfitCountText = null;
        [SerializeField]
        private Button m_RebornConfirmButton = null;
        [SerializeField]
        private Text m_RebornConfirmGoldText = null;
        /// <summary>
        /// Shows the remaining rate-boost time while m_RateTime is above zero and the word
        /// "inactive" once it has run out.
        /// </summary>
        [SerializeField]
        private Text m_IsActiveBoosterText = null;
        [SerializeField]
        private Button m_GuideBtn = null;
        [SerializeField]
        private Button m_GuideBtn2 = null;

        /// <summary>
        /// Root particle system; PlayParticle restarts it and every child system under it, inactive
        /// children included.
        /// </summary>
        [SerializeField]
        private ParticleSystem m_ParticleSystem = null;
        /// <summary>
        /// Colours returned by GetColorByIndex for indices 0 to 7; any index of 8 or more gets
        /// yellow instead.
        /// </summary>
        [SerializeField]
        private List<Color> m_ColorList = null;

        /// <summary>
        /// Gold that a gold ad bonus pays out, set when a gold or VIP button is shown and paid out
        /// by OnGoldBonusShowCallBack.
        /// </summary>
        private BigInteger m_RewardGoldCount = 0;

        private Tween m_ProgressTween;

        /// <summary>
        /// Id of the repeating offline-reward poll, or -1 when no poll is scheduled.
        /// </summary>
        private int m_TimerID = -1;
        /// <summary>
        /// Id of the timer that ends the fire boost; -1 means no boost is running, and
        /// ShowBonusButton only offers the fire button in that state.
        /// </summary>
        private int m_TimerFireID = -1;

        private bool isshowleveluppage = false;
        /// <summary>
        /// Id of the one pending bonus-cycle timer, either the random wait before a button appears
        /// or the 15-unit window while it is visible; -1 when none.
        /// </summary>
        private int m_BonusTimerId = -1;
        /// <summary>
        /// Looping wobble on the visible bonus button; Shake replaces it so only one button
        /// animates at a time.
        /// </summary>
        Sequence m_ShakeTweener;
        /// <summary>
        /// One-time setup: hooks up the button listeners, picks the reborn button flag, fills the
        /// money and level texts, subscribes to events and starts the first bonus cycle.
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BoosterBtn.onClick.AddListener(OnBoosterBtnClick);
            m_ChefBtn.onClick.AddListener(OnChefBtnClick);
            m_RestaurantBtn.onClick.AddListener(OnRestaurantBtnClick);
            m_GoldBonusButton.onClick.AddListener(OnGoldBonusClick);
            m_BusBonusButton.onClick.AddListener(OnBusBonusClick);
            m_VipBonusButton.onClick.AddListener(OnVipBonusClick);
            m_FireBonusButton.onClick.AddListener(OnFireBonusClick);
            m_AddGold.onClick.AddListener(OnAddGold);
            m_RebornButton.onClick.AddListener(OnRebornButtonClick);
            m_RebornBackButton.onClick.AddListener(OnRebornBackButtonClick);
            m_RebornConfirmButton.onClick.AddListener(OnRebornConfirmButtonClick);
            m_GuideBtn.onClick.AddListener(OnGuideBtnClick);
            m_GuideBtn2.onClick.AddListener(OnGuideBtn2Click);
            // The flag sprite follows m_ReBornCount; any value other than 1, 2 or 3 keeps the
            // sprite set on the prefab.
            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 1)
            {
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("JPFlagButton");
            }
            else if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 2)
            {
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("USAFlagButton");
            }
            else if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 3)
            {
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("ChinaFlagButton");
            }

            // Both refreshes run before the event subscriptions, so the texts are correct even if
            // no money event arrives.
            UpdateMyUI(0);
            OnMoneyAddRefresh(0);
            TSingleton<EventSystem>.S.Register(EventID.OnRunBonus, RunBonus);
            TSingleton<EventSystem>.S.Register(EventID.OnCookerGet, PlayParticle);

            TSingleton<EventSystem>.S.Register(EventID.OnReborn, UpdateNewCountry);
            // OnMoneyRefresh has two handlers: one rebuilds the country list and flag, the other
            // rewrites the gold and earnings texts.
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateNewCountry);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyAddRefresh);
            TSingleton<EventSystem>.S.Register(EventID.OnRateTimeRefresh, UpdateRateTime);
            TSingleton<EventSystem>.S.Register(EventID.OnRateStateRefresh, UpdateRateState);
            // Starts the bonus cycle: nothing appears until the first random 30 to 45 unit wait
            // ends.
            RunBonus(0);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
        }

        /// <summary>
        /// Each open subscribes to app pause changes and restarts the offline-reward poll.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            RegisterEvent(EngineEventID.OnApplicationPauseChange, OnApplicationPauseEvent);
            DoCheck();
        }

        /// <summary>
        /// Reverses the EventSystem subscriptions made in OnUIInit and stops the bonus timer and
        /// the shake sequence.
        /// </summary>
        protected override void BeforDestroy()
        {
            base.BeforDestroy();

            m_BoosterBtn.onClick.RemoveAllListeners();
            m_ChefBtn.onClick.RemoveAllListeners();
            m_RestaurantBtn.onClick.RemoveAllListeners();
            m_GuideBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRunBonus, RunBonus);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCookerGet, PlayParticle);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnReborn, UpdateNewCountry);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateNewCountry);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyAddRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRateTimeRefresh, UpdateRateTime);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnRateStateRefresh, UpdateRateState);
            TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
            m_ShakeTweener.Kill();
        }


        /// <summary>
        /// Once the hide animation has finished, the panel closes itself.
        /// </summary>
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        /// <summary>
        /// Rebuilds the reborn country list and the flag on the reborn button from m_ReBornCount:
        /// count 1 gives 2 cells, counts 2 and 3 give 3 cells, and any other count leaves the list
        /// and sprite as they were. It runs on rebirth, on every money refresh, and when the reborn
        /// panel opens.
        /// </summary>
        protected void UpdateNewCountry(int key, params object[] param)
        {
            m_RebornCountryListView.SetCellRenderer(OnRebornCountryCellRenderer);
            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 1)
            {
                m_RebornCountryListView.SetDataCount(2);
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("JPFlagButton");
            }
            else if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 2)
            {
                m_RebornCountryListView.SetDataCount(3);
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("USAFlagButton");
            }
            else if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 3)
            {
                m_RebornCountryListView.SetDataCount(3);
                m_RebornButton.transform.GetComponent<Image>().sprite = FindSprite("ChinaFlagButton");
            }
        }
        /// <summary>
        /// Handles the rate-time tick; it writes nothing when the time has reached zero, because
        /// UpdateRateState sets the "inactive" text for that case.
        /// </summary>
        protected void UpdateRateTime(int key, params object[] param)
        {

            if (DataClassHandler<PlayerInfo>.data.m_RateTime > 0)
            {
                m_IsActiveBoosterText.text = DateFormatHelper.FormatTime(DataClassHandler<PlayerInfo>.data.m_RateTime);
            }

        }
        protected void UpdateRateState(int key, params object[] param)
        {
            if (DataClassHandler<PlayerInfo>.data.m_RateTime <= 0)
            {
                m_IsActiveBoosterText.text = "inactive";
            }

        }

        void OnCellRenderer(Transform root, int index)
        {

        }
        /// <summary>
        /// Cell indices start at 0 but the item gets index + 1, so the first cell is item 1; the
        /// panel passes itself so the item can call back into it.
        /// </summary>
        void OnRebornCountryCellRenderer(Transform root, int index)
        {
            root.GetComponent<CountryUnlockItem>().SetUpgradeInfo(this, index + 1);
        }

        /// <summary>
        /// Writes the formatted gold count and the player level into the HUD texts.
        /// </summary>
        private void UpdateMyUI(int key, params object[] param)
        {
            m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<PlayerInfo>.data.GetGoldCount());
            m_LevelText.text = DataClassHandler<PlayerInfo>.data.m_Level.ToString();
        }

        /// <summary>
        /// Takes an optional progress value in param[0], which must be a boxed float or the cast
        /// throws, animates the bar to it, then opens the level-up panel once GetExpProgress
        /// reports 1 or more.
        /// </summary>
        void OnExpAddRefresh(int key, params object[] param)
        {
            float progress = 0;
            if (param.Length > 0)
            {
                progress = (float)param[0];
                UpdateMyProgressBar(progress);
            }
            m_LevelText.text = DataClassHandler<PlayerInfo>.data.m_Level.ToString();

            if (DataClassHandler<PlayerInfo>.data.GetExpProgress() >= 1)
            {
                TMonoSingleton<UIShowControl>.S.OpenLevelUpPanel(DataClassHandler<PlayerInfo>.data.m_Level);
            }
        }

        /// <summary>
        /// Rewrites the gold text and the earnings text, which shows GetEarnProfit formatted with a
        /// "/min" suffix.
        /// </summary>
        void OnMoneyAddRefresh(int key, params object[] param)
        {
            m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<PlayerInfo>.data.GetGoldCount());
            m_EarnText.text = string.Format("{0}/min", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetEarnProfit()));
        }

        /// <summary>
        /// Moves the level fill to progress, clamped to the range 0 to 1. Zero or below kills any
        /// running tween and snaps the bar empty. IsJump sets the value at once; otherwise the bar
        /// tweens from its current fill over one second. Example: 1.4 becomes 1 and tweens up to
        /// full.
        /// </summary>
        void UpdateMyProgressBar(float progress, bool IsJump = false)
        {
            if (progress >= 1f)
            {
                progress = 1f;
            }
            else if (progress <= 0)
            {
                m_ProgressTween.Kill();
                progress = 0;
                m_LevelFillIamge.fillAmount = progress;
                return;
            }

            if (IsJump)
            {
                m_LevelFillIamge.fillAmount = progress;
            }
            else
            {
                m_ProgressTween = DOTween.To(() => m_LevelFillIamge.fillAmount, x => m_LevelFillIamge.fillAmount = x, progress, 1f);
            }

        }

        private void OnLevelUpBtnClick()
        {
        }

        /// <summary>
        /// Restarts the bonus cycle: cancels any pending bonus timer, hides all four buttons, and
        /// schedules ShowBonusButton after a random 30 to 45 wait. The button timers, both ad
        /// callbacks and the OnRunBonus event all come back here.
        /// </summary>
        void RunBonus(int key, params object[] param)
        {
            if (m_BonusTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
            }
            m_GoldBonusButton.gameObject.SetActive(false);
            m_VipBonusButton.gameObject.SetActive(false);
            m_BusBonusButton.gameObject.SetActive(false);
            m_FireBonusButton.gameObject.SetActive(false);
            m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                        (v) =>
                        {
                            ShowBonusButton();
                        }, RandomHelper.Range(30, 45));
        }
        /// <summary>
        /// Chooses which bonus button to show. With no rewarded ad ready it just restarts the wait.
        /// Otherwise it compares total cashier throughput with guest speed: when cashiers keep up
        /// with or exceed guests and the bus count is 10 or more, it shows the bus bonus. In every
        /// other case it draws 0, 1 or another value for gold, VIP or fire, falling back when the
        /// chosen bonus is unavailable.
        /// </summary>
        void ShowBonusButton()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                var cashierSpeed = 0f;
                // Sums m_PeoplePerS over cashier ids 0 up to GetUnlockCashier() minus one; with no
                // unlocked cashiers the sum stays 0 and the first branch is taken.
                for (int i = 0; i < TSingleton<CashierInfoHelper>.S.GetUnlockCashier(); i++)
                {
                    cashierSpeed += (float)TSingleton<CashierInfoHelper>.S.GetInfoById(i).m_PeoplePerS;
                }
                var guestSpeed = TMonoSingleton<LevelControl>.S.GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel);
                // cashierSpeed at or below guestSpeed takes the random gold/VIP/fire path straight
                // away; the bus bonus is only considered when cashiers are faster.
                if (cashierSpeed <= guestSpeed)
                {
                    int showWhich = RandomHelper.Range(0, 3);
                    if (showWhich == 0)
                    {

                        m_GoldBonusButton.gameObject.SetActive(true);
                        m_VipBonusButton.gameObject.SetActive(false);
                        m_BusBonusButton.gameObject.SetActive(false);
                        m_FireBonusButton.gameObject.SetActive(false);
                        if (m_BonusTimerId != -1)
                        {
                            TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                            m_BonusTimerId = -1;
                        }
                        // The button stays up for 15; when that timer fires it hides the button
                        // and calls RunBonus to start the next random wait.
                        m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                               (v) =>
                               {
                                   m_GoldBonusButton.gameObject.SetActive(false);
                                   RunBonus(0);
                               }, 15);
                        // The reward is 15 times the per-minute profit, for example 200 per minute
                        // gives 3000 gold, and the same amount is shown on the button.
                        m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                        m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                        Shake(m_GoldBonusButton.gameObject);
                    }
                    else if (showWhich == 1)
                    {
                        // VIP is only offered when no VIP car is in play yet; otherwise this draw
                        // falls back to the gold bonus.
                        if (!TMonoSingleton<LevelControl>.S.m_IsVipCarIns)
                        {
                            m_GoldBonusButton.gameObject.SetActive(false);
                            m_VipBonusButton.gameObject.SetActive(true);
                            m_BusBonusButton.gameObject.SetActive(false);
                            m_FireBonusButton.gameObject.SetActive(false);
                            // Showing the VIP button also allocates the VIP car in LevelControl.
                            TMonoSingleton<LevelControl>.S.AllocateVipCar();
                            if (m_BonusTimerId != -1)
                            {
                                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                m_BonusTimerId = -1;
                            }
                            m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                   (v) =>
                                   {
                                       m_VipBonusButton.gameObject.SetActive(false);
                                       RunBonus(0);
                                   }, 15);
                            // The VIP path stores a reward amount but does not write the gold
                            // count text.
                            m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                            Shake(m_VipBonusButton.gameObject);
                        }
                        else
                        {
                            m_GoldBonusButton.gameObject.SetActive(true);
                            m_VipBonusButton.gameObject.SetActive(false);
                            m_BusBonusButton.gameObject.SetActive(false);
                            m_FireBonusButton.gameObject.SetActive(false);
                            if (m_BonusTimerId != -1)
                            {
                                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                m_BonusTimerId = -1;
                            }
                            m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                   (v) =>
                                   {
                                       m_GoldBonusButton.gameObject.SetActive(false);
                                       RunBonus(0);
                                   }, 15);
                            m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                            m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                            Shake(m_GoldBonusButton.gameObject);
                        }


                    }
                    else
                    {
                        // The fire button is only offered while no fire boost is running; during a
                        // boost this draw falls back to VIP, and then to gold if a VIP car is
                        // already in play.
                        if (m_TimerFireID == -1)
                        {
                            m_GoldBonusButton.gameObject.SetActive(false);
                            m_VipBonusButton.gameObject.SetActive(false);
                            m_BusBonusButton.gameObject.SetActive(false);
                            m_FireBonusButton.gameObject.SetActive(true);
                            if (m_BonusTimerId != -1)
                            {
                                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                m_BonusTimerId = -1;
                            }
                            m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                   (v) =>
                                   {
                                       m_FireBonusButton.gameObject.SetActive(false);
                                       RunBonus(0);
                                   }, 15);
                            Shake(m_FireBonusButton.gameObject);
                        }
                        else
                        {
                            if (!TMonoSingleton<LevelControl>.S.m_IsVipCarIns)
                            {
                                m_GoldBonusButton.gameObject.SetActive(false);
                                m_VipBonusButton.gameObject.SetActive(true);
                                m_BusBonusButton.gameObject.SetActive(false);
                                m_FireBonusButton.gameObject.SetActive(false);
                                TMonoSingleton<LevelControl>.S.AllocateVipCar();
                                if (m_BonusTimerId != -1)
                                {
                                    TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                    m_BonusTimerId = -1;
                                }
                                m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                       (v) =>
                                       {
                                           m_VipBonusButton.gameObject.SetActive(false);
                                           RunBonus(0);
                                       }, 15);
                                m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                Shake(m_VipBonusButton.gameObject);
                            }
                            else
                            {
                                m_GoldBonusButton.gameObject.SetActive(true);
                                m_VipBonusButton.gameObject.SetActive(false);
                                m_BusBonusButton.gameObject.SetActive(false);
                                m_FireBonusButton.gameObject.SetActive(false);
                                if (m_BonusTimerId != -1)
                                {
                                    TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                    m_BonusTimerId = -1;
                                }
                                m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                       (v) =>
                                       {
                                           m_GoldBonusButton.gameObject.SetActive(false);
                                           RunBonus(0);
                                       }, 15);
                                m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                                Shake(m_GoldBonusButton.gameObject);
                            }
                        }

                    }

                }
                else
                {
                    // Reached only when cashiers are faster than guests; 10 or more from
                    // GetBusInitMan shows the bus bonus, fewer repeats the same random
                    // gold/VIP/fire choice.
                    if (TMonoSingleton<LevelControl>.S.GetBusInitMan() >= 10)
                    {
                        m_GoldBonusButton.gameObject.SetActive(false);
                        m_VipBonusButton.gameObject.SetActive(false);
                        m_BusBonusButton.gameObject.SetActive(true);
                        m_FireBonusButton.gameObject.SetActive(false);
                        if (m_BonusTimerId != -1)
                        {
                            TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                            m_BonusTimerId = -1;
                        }
                        m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                   (v) =>
                                   {
                                       m_BusBonusButton.gameObject.SetActive(false);
                                       RunBonus(0);
                                   }, 15);
                        Shake(m_BusBonusButton.gameObject);
                    }
                    else
                    {
                        int showWhich = RandomHelper.Range(0, 3);
                        if (showWhich == 0)
                        {

                            m_GoldBonusButton.gameObject.SetActive(true);
                            m_VipBonusButton.gameObject.SetActive(false);
                            m_BusBonusButton.gameObject.SetActive(false);
                            m_FireBonusButton.gameObject.SetActive(false);
                            if (m_BonusTimerId != -1)
                            {
                                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                m_BonusTimerId = -1;
                            }
                            m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                   (v) =>
                                   {
                                       m_GoldBonusButton.gameObject.SetActive(false);
                                       RunBonus(0);
                                   }, 15);
                            m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                            m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                            Shake(m_GoldBonusButton.gameObject);
                        }
                        else if (showWhich == 1)
                        {
                            if (!TMonoSingleton<LevelControl>.S.m_IsVipCarIns)
                            {
                                m_GoldBonusButton.gameObject.SetActive(false);
                                m_VipBonusButton.gameObject.SetActive(true);
                                m_BusBonusButton.gameObject.SetActive(false);
                                m_FireBonusButton.gameObject.SetActive(false);
                                TMonoSingleton<LevelControl>.S.AllocateVipCar();
                                if (m_BonusTimerId != -1)
                                {
                                    TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                    m_BonusTimerId = -1;
                                }
                                m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                       (v) =>
                                       {
                                           m_VipBonusButton.gameObject.SetActive(false);
                                           RunBonus(0);
                                       }, 15);
                                m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                Shake(m_VipBonusButton.gameObject);
                            }
                            else
                            {
                                m_GoldBonusButton.gameObject.SetActive(true);
                                m_VipBonusButton.gameObject.SetActive(false);
                                m_BusBonusButton.gameObject.SetActive(false);
                                m_FireBonusButton.gameObject.SetActive(false);
                                if (m_BonusTimerId != -1)
                                {
                                    TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                    m_BonusTimerId = -1;
                                }
                                m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                       (v) =>
                                       {
                                           m_GoldBonusButton.gameObject.SetActive(false);
                                           RunBonus(0);
                                       }, 15);
                                m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                                Shake(m_GoldBonusButton.gameObject);
                            }


                        }
                        else
                        {
                            if (m_TimerFireID == -1)
                            {
                                m_GoldBonusButton.gameObject.SetActive(false);
                                m_VipBonusButton.gameObject.SetActive(false);
                                m_BusBonusButton.gameObject.SetActive(false);
                                m_FireBonusButton.gameObject.SetActive(true);
                                if (m_BonusTimerId != -1)
                                {
                                    TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                    m_BonusTimerId = -1;
                                }
                                m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                       (v) =>
                                       {
                                           m_FireBonusButton.gameObject.SetActive(false);
                                           RunBonus(0);
                                       }, 15);
                                Shake(m_FireBonusButton.gameObject);
                            }
                            else
                            {
                                if (!TMonoSingleton<LevelControl>.S.m_IsVipCarIns)
                                {
                                    m_GoldBonusButton.gameObject.SetActive(false);
                                    m_VipBonusButton.gameObject.SetActive(true);
                                    m_BusBonusButton.gameObject.SetActive(false);
                                    m_FireBonusButton.gameObject.SetActive(false);
                                    TMonoSingleton<LevelControl>.S.AllocateVipCar();
                                    if (m_BonusTimerId != -1)
                                    {
                                        TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                        m_BonusTimerId = -1;
                                    }
                                    m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                           (v) =>
                                           {
                                               m_VipBonusButton.gameObject.SetActive(false);
                                               RunBonus(0);
                                           }, 15);
                                    m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                    Shake(m_VipBonusButton.gameObject);
                                }
                                else
                                {
                                    m_GoldBonusButton.gameObject.SetActive(true);
                                    m_VipBonusButton.gameObject.SetActive(false);
                                    m_BusBonusButton.gameObject.SetActive(false);
                                    m_FireBonusButton.gameObject.SetActive(false);
                                    if (m_BonusTimerId != -1)
                                    {
                                        TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                                        m_BonusTimerId = -1;
                                    }
                                    m_BonusTimerId = TMonoSingleton<Timer>.S.Post2Really(
                                           (v) =>
                                           {
                                               m_GoldBonusButton.gameObject.SetActive(false);
                                               RunBonus(0);
                                           }, 15);
                                    m_RewardGoldCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
                                    m_GoldBonusCountText.text = StringHelper.FormatBigMoney(m_RewardGoldCount);
                                    Shake(m_GoldBonusButton.gameObject);
                                }
                            }

                        }
                    }



                }
            }
            else
            {
                // With no rewarded ad ready, no button appears and the cycle simply waits another
                // 30 to 45 before checking again.
                RunBonus(0);
            }
        }

        /// <summary>
        /// Kills the previous wobble and resets rotation and scale on the new target, then builds a
        /// looping sequence: swings of -10, 10, -10, 10 and -10 degrees on Z, back to 0, and a 0.3
        /// second hold at 0. One loop lasts 1.3 seconds, and SetLoops(-1) repeats it without end.
        /// </summary>
        void Shake(GameObject objButton)
        {
            m_ShakeTweener.Kill();
            m_ShakeTweener = DOTween.Sequence();
            objButton.transform.localEulerAngles = Vector3.zero;
            objButton.transform.localScale = Vector3.one;
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, -10), 0.1f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, 10), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, -10), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, 10), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, -10), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f));
            m_ShakeTweener.SetLoops(-1);
        }

        /// <summary>
        /// Clears and replays every particle system under m_ParticleSystem, so a burst already in
        /// progress restarts instead of stacking. It runs on the OnCookerGet event.
        /// </summary>
        void PlayParticle(int key, params object[] param)
        {
            ParticleSystem[] particleSystemArr = m_ParticleSystem.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particleSystemArr.Length; i++)
            {
                particleSystemArr[i].Clear();
                particleSystemArr[i].Play();
            }
        }
        /// <summary>
        /// Handles app pause changes; param[0] must be a boxed bool, and an empty or null param
        /// list is ignored.
        /// </summary>
        void OnApplicationPauseEvent(int key, params object[] param)
        {
            if (param == null || param.Length == 0)
            {
                return;
            }
            bool isPause = (bool)param[0];
            if (isPause)
            {
                // When the app goes to the background, the leave time is recorded. When it comes
                // back, the time away is measured and the offline reward check runs again.
                DataClassHandler<PlayerInfo>.data.ResetLeaveTime();
            }
            else
            {
                // On resume the leave time is measured first, and only then does the poll start,
                // so TryOpenOfflinePanel reads the updated m_OfflineTime.
                DataClassHandler<PlayerInfo>.data.CheckLeaveTime();
                DoCheck();
            }
        }
        /// <summary>
        /// Cancels any running offline poll and starts a new one that calls Check4ShowOfflineBouns
        /// every 0.5, so only one poll is active at a time.
        /// </summary>
        private void DoCheck()
        {
            if (m_TimerID != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
            }
            m_TimerID = TMonoSingleton<Timer>.S.Post2Scale(Check4ShowOfflineBouns, 0.5f, -1);
        }
        /// <summary>
        /// Poll step: it does nothing during the guide. Once a rewarded ad is ready, or the value
        /// the timer passes in goes above 10, it stops the poll and tries the offline panel. Either
        /// way the panel is tried once per poll.
        /// </summary>
        private void Check4ShowOfflineBouns(int v)
        {
            if (TMonoSingleton<UIShowControl>.S.IsGuide())
            {
                return;
            }
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;
                TryOpenOfflinePanel();
            }
            else
            {
                if (v > 10)
                {
                    TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                    m_TimerID = -1;
                    TryOpenOfflinePanel();
                }
            }
        }

        /// <summary>
        /// Opens the offline panel with the stored leave time as its argument; a leave time of 120
        /// or less opens nothing.
        /// </summary>
        public static void TryOpenOfflinePanel()
        {
            long leaveTime = DataClassHandler<PlayerInfo>.data.m_OfflineTime;
            if (leaveTime <= 120) return;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.OfflinePanel, leaveTime);
        }

        public void OnGuideBtnClick()
        {
            TMonoSingleton<UIShowControl>.S.OpenUpgradeFloatPanel(0);
        }

        public void OnGuideBtn2Click()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BandPanel);
        }

        public void OnNoAdsBtnClick()
        {
        }



        public void SwitchUpgradeArea(int index)
        {
        }

        /// <summary>
        /// Index 8 and above always gets yellow; lower indices must be valid positions in
        /// m_ColorList or the list lookup throws.
        /// </summary>
        public Color GetColorByIndex(int index)
        {
            if (index >= 8)
            {
                return Color.yellow;
            }
            return m_ColorList[index];
        }

        /// <summary>
        /// Switches the reborn panel from the country list to the confirmation view and fills in
        /// the current and next flags, the profit multiplier label and the unlock cost from
        /// TDRebornTable. Counts 2 and 3 show the same flags, label and row 2 cost. Any other count
        /// shows the confirmation view with whatever it held before.
        /// </summary>
        public void ShowRebornConfirmPanel()
        {
            m_RebornPanelBg.gameObject.SetActive(false);
            m_RebornConfirmPanel.gameObject.SetActive(true);
            switch (DataClassHandler<PlayerInfo>.data.m_ReBornCount)
            {
                case 1:
                    m_BeforeCountryIcon.sprite = FindSprite("RebornConfirmJPFlag");
                    m_NextCountryIcon.sprite = FindSprite("RebornConfirmUSAFlag");
                    RebornConfirmProfitCountText.text = "Profit <color=#FF7149FF>× 50</color>";
                    m_RebornConfirmGoldText.text = StringHelper.FormatBigMoney(new BigInteger(TDRebornTable.GetRebornById(1).unlockMoney));
                    break;
                case 2:
                    m_BeforeCountryIcon.sprite = FindSprite("RebornConfirmUSAFlag");
                    m_NextCountryIcon.sprite = FindSprite("RebornConfirmChinaFlag");
                    RebornConfirmProfitCountText.text = "Profit <color=#FF7149FF>× 2.5K</color>";
                    m_RebornConfirmGoldText.text = StringHelper.FormatBigMoney(new BigInteger(TDRebornTable.GetRebornById(2).unlockMoney));
                    break;
                case 3:
                    m_BeforeCountryIcon.sprite = FindSprite("RebornConfirmUSAFlag");
                    m_NextCountryIcon.sprite = FindSprite("RebornConfirmChinaFlag");
                    RebornConfirmProfitCountText.text = "Profit <color=#FF7149FF>× 2.5K</color>";
                    m_RebornConfirmGoldText.text = StringHelper.FormatBigMoney(new BigInteger(TDRebornTable.GetRebornById(2).unlockMoney));
                    break;
                default:
                    break;
            }
        }
        #region SingleButtonEvent

        /// <summary>
        /// The three buttons below open their panels through UIMgr; the chef button also sets
        /// CookManager.roomIndex to 0.
        /// </summary>
        private void OnBoosterBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BoosterPanel);
        }
        private void OnChefBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CookManagePanel);
            CookManager.roomIndex = 0;
        }
        private void OnRestaurantBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FoodLabPanel);
        }
        /// <summary>
        /// Plays a rewarded ad when one is ready, or shows a message when none is. The button is
        /// hidden either way, but the bonus timer keeps running, so the cycle still restarts when
        /// it fires or when the ad callback calls RunBonus.
        /// </summary>
        private void OnGoldBonusClick()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                              .SetPlacementID("BounsReward")
                              .SetOnAdShowResultCallback(OnGoldBonusShowCallBack)
                              .Show("GoldBonus");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
            m_GoldBonusButton.gameObject.SetActive(false);

        }
        /// <summary>
        /// Cancels the bonus timer and opens the VIP bonus panel; no RunBonus follows here, so the
        /// next bonus needs a later RunBonus call, for example through the OnRunBonus event.
        /// </summary>
        private void OnVipBonusClick()
        {
            if (m_BonusTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                m_BonusTimerId = -1;
            }
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.VipBonusPanel);
            m_VipBonusButton.gameObject.SetActive(false);

        }
        /// <summary>
        /// Plays a rewarded ad for the fire bonus; unlike the gold bonus, the button stays visible
        /// until the ad succeeds or its 15 timer ends.
        /// </summary>
        private void OnFireBonusClick()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                  .SetPlacementID("BounsReward")
                  .SetOnAdShowResultCallback(OnFireBonusShowCallBack)
                  .Show("FireBonus");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
        }

        /// <summary>
        /// Same pattern as the VIP click: stops the bonus timer, opens the bus bonus panel and
        /// hides the button without restarting the cycle.
        /// </summary>
        private void OnBusBonusClick()
        {
            if (m_BonusTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_BonusTimerId);
                m_BonusTimerId = -1;
            }
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BusBonusPanel);
            m_BusBonusButton.gameObject.SetActive(false);
        }


        /// <summary>
        /// Pays out m_RewardGoldCount only when the ad both showed and granted its reward; every
        /// outcome then restarts the bonus cycle.
        /// </summary>
        void OnGoldBonusShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<PlayerInfo>.data.AddGoldCount(m_RewardGoldCount);
                m_GoldBonusButton.gameObject.SetActive(false);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
            RunBonus(0);
        }

        /// <summary>
        /// A rewarded fire bonus sets Time.timeScale to 2.5, shows the fire overlay and turns on
        /// the camera vignette for InitFireBonusTimer. SetUpdate(true) makes the countdown fill
        /// ignore timeScale, so it drains at normal speed. Setting m_TimerFireID blocks the fire
        /// button from coming back until the boost ends.
        /// </summary>
        void OnFireBonusShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                Time.timeScale = 2.5f;
                m_FireBG.gameObject.SetActive(true);
                m_FireF.fillAmount = 1;
                m_FireF.DOFillAmount(0, TMonoSingleton<LevelControl>.S.InitFireBonusTimer).SetUpdate(true);
                Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled = true;

                m_TimerFireID = TMonoSingleton<Timer>.S.Post2Really(
                             (v) =>
                             {
                                 // When the boost ends, game speed goes back to 1 and the id is
                                 // cleared, so the fire bonus can be offered again.
                                 Time.timeScale = 1;
                                 m_TimerFireID = -1;
                                 Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled = false;
                                 m_FireBG.gameObject.SetActive(false);
                             }, TMonoSingleton<LevelControl>.S.InitFireBonusTimer);
                m_FireBonusButton.gameObject.SetActive(false);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
            RunBonus(0);
        }

        /// <summary>
        /// Adds a literal 1 followed by 33 zeros in gold, but only while gold is at or below
        /// 100000000000. It then always adds 10 levels and the chef entries 1, 6, 11, 16 and 21.
        /// </summary>
        void OnAddGold()
        {
            if (DataClassHandler<PlayerInfo>.data.GetGoldCount() <= 100000000000)
            {
                DataClassHandler<PlayerInfo>.data.AddGoldCount(new BigInteger("1000000000000000000000000000000000"));
            }
            DataClassHandler<PlayerInfo>.data.AddLevel(10);
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(1);
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(6);
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(11);
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(16);
            DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(21);

        }
        /// <summary>
        /// Toggles the reborn panel. Opening shows the country list, refreshes it and hides the
        /// confirmation view; closing goes through OnRebornBackButtonClick.
        /// </summary>
        private void OnRebornButtonClick()
        {
            if (!m_RebornPanel.gameObject.activeInHierarchy)
            {
                m_RebornPanel.gameObject.SetActive(true);
                m_RebornBackButton.gameObject.SetActive(true);
                m_RebornPanelBg.gameObject.SetActive(true);
                UpdateNewCountry(0);
                m_RebornConfirmPanel.gameObject.SetActive(false);
            }
            else
            {
                OnRebornBackButtonClick();
                m_RebornConfirmPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Unlocks the next city and broadcasts OnReborn, which also reaches UpdateNewCountry
        /// through its subscription. The panel is then put back on the refreshed country list with
        /// the confirmation view hidden.
        /// </summary>
        private void OnRebornConfirmButtonClick()
        {
            TMonoSingleton<LevelControl>.S.UnLockNewCity();
            TSingleton<EventSystem>.S.Send(EventID.OnReborn);
            UpdateNewCountry(0);
            m_RebornPanel.gameObject.SetActive(true);
            m_RebornBackButton.gameObject.SetActive(true);
            m_RebornPanelBg.gameObject.SetActive(true);
            m_RebornConfirmPanel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Hides the reborn panel and its back button; the list and confirmation sub-views keep
        /// their state until the panel is next opened.
        /// </summary>
        private void OnRebornBackButtonClick()
        {
            m_RebornPanel.gameObject.SetActive(false);
            m_RebornBackButton.gameObject.SetActive(false);
        }
        #endregion
    }
}
