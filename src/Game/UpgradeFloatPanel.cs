/*
 * Shows and upgrades one room at a time: level, eating speed, seats, profit, food price, chefs and
 * upgrade cost, each set against the next level's values. The room index comes from the open
 * arguments and moves with the left and right buttons within the unlocked range. Each move reloads
 * m_upgradeInfo and calls OnUpgradeRefresh, which in turn calls UpdateMyUI for prices and button
 * states and, through it, OnChefRefresh. An upgrade spends gold on a long click, or adds three
 * levels after a rewarded ad. Event handlers are registered on each open and removed on destroy.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradeFloatPanel : AbstractAnimPanel
    {
        [SerializeField]
        private LongClickBtn m_UpgradeBtn;

        [SerializeField]
        private Button m_CloseBtn;

        [SerializeField]
        private Button m_AdUpgradeBtn;

        [SerializeField]
        private Button m_LeftBtn;

        [SerializeField]
        private Button m_RightBtn;

        [SerializeField]
        private Button m_ChefBtn1;

        [SerializeField]
        private Button m_ChefBtn2;

        [SerializeField]
        private Image m_FoodImg;

        [SerializeField]
        private Image m_GoldImg;

        [SerializeField]
        private Text m_Title;

        [SerializeField]
        private Text m_RestaurantLevelText;

        [SerializeField]
        private Text m_EatingSpeedText;

        [SerializeField]
        private Text m_EatingSpeedTextNext;

        [SerializeField]
        private Text m_SeatText;

        [SerializeField]
        private Text m_SeatTextNext;

        [SerializeField]
        private Text m_ProfitText;

        [SerializeField]
        private Text m_ProfitTextNext;

        [SerializeField]
        private Text m_Chef1FoodPrice;

        [SerializeField]
        private Text m_Chef2FoodPrice;

        [SerializeField]
        private Text m_FoodPrice;

        [SerializeField]
        private Text m_UpGradePriceText;

        [SerializeField]
        private Text m_NextSeatRequireLevelText;

        [SerializeField]
        private ChefItem m_ChefItem1;

        [SerializeField]
        private ChefItem m_ChefItem2;

        /// <summary>
        /// Index of the shown room; the arrow handlers keep it between 0 and one less than the
        /// unlocked main level.
        /// </summary>
        private int m_Index;

        /// <summary>
        /// Data for the shown room; every refresh reads it, so it must be set before any refresh
        /// runs.
        /// </summary>
        private UpgradeInfo m_upgradeInfo;

        /// <summary>
        /// Level at which the next seat unlocks. A value of -1 means no further seat. A value at or
        /// below the room level marks it as stale, so CheckNextDeskLockLevel recomputes it.
        /// </summary>
        private int m_UnlockDeskLevel = 1;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
            m_UpgradeBtn.onLonClick.AddListener(OnUpgradeBtnClick);
            m_AdUpgradeBtn.onClick.AddListener(OnADLevelBtnClick);
            m_ChefBtn1.onClick.AddListener(OnChefBtnClick);
            m_ChefBtn2.onClick.AddListener(OnChefBtnClick);
            m_LeftBtn.onClick.AddListener(OnLeftBtnClick);
            m_RightBtn.onClick.AddListener(OnRightBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            TSingleton<EventSystem>.S.Register(EventID.OnUpgradeRefresh, OnUpgradeRefresh);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            // Chef changes are routed to UpdateMyUI, which ends by calling OnChefRefresh.
            TSingleton<EventSystem>.S.Register(EventID.OnChefRefresh, UpdateMyUI);
            // Resetting to 1 makes CheckNextDeskLockLevel recompute the seat hint for the room
            // being opened.
            m_UnlockDeskLevel = 1;
            // With no arguments, the previous room index and info are kept.
            if (args.Length > 0)
            {
                m_Index = (int)args[0];
                m_upgradeInfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index);
            }
            OnUpgradeRefresh(0);
            UpdateMyUI(0);
            OnChefRefresh(0);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            m_CloseBtn.onClick.RemoveAllListeners();
            m_UpgradeBtn.onLonClick.RemoveAllListeners();
            m_AdUpgradeBtn.onClick.RemoveAllListeners();
            m_ChefBtn1.onClick.RemoveAllListeners();
            m_ChefBtn2.onClick.RemoveAllListeners();
            m_LeftBtn.onClick.RemoveAllListeners();
            m_RightBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, OnUpgradeRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnChefRefresh, UpdateMyUI);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            // The money refresh is sent after closing, so listeners update once the panel is gone.
            TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh);
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            TMonoSingleton<UIShowControl>.S.ShowEvaluatePanel();
            // With test value 3 and a full experience bar, closing this panel also opens the
            // level-up panel.
            if (TMonoSingleton<UIShowControl>.S.GetFireBaseTest() == 3 && DataClassHandler<PlayerInfo>.data.GetExpProgress() >= 1f)
            {
                TMonoSingleton<UIShowControl>.S.OpenLevelUpPanel(DataClassHandler<PlayerInfo>.data.m_Level);
            }
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
        }

        private void UpdateMyUI(int key, params object[] param)
        {
            m_UpGradePriceText.text = StringHelper.FormatBigMoney(m_upgradeInfo.GetPrice());
            m_FoodImg.sprite = FindSprite((m_upgradeInfo.m_ItemID + 1).ToString());
            // The upgrade button is disabled and greyed while gold is below the price, and
            // re-enabled otherwise; money events keep this current.
            if (DataClassHandler<PlayerInfo>.data.GetGoldCount() < m_upgradeInfo.GetPrice())
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite = FindSprite("GreyBtn");
                m_GoldImg.sprite = FindSprite("GoldGrey");
            }
            else
            {
                m_UpgradeBtn.enabled = true;
                m_UpgradeBtn.image.sprite = FindSprite("BlueBtn");
                m_GoldImg.sprite = FindSprite("GoldNormal");

            }
            // Shows the current food price, followed by the extra amount from GetMorePrice in a
            // coloured suffix.
            m_FoodPrice.text = string.Format("Price:{0}\n(<color=#FFD03DFF>+{1}</color>)", StringHelper.FormatBigMoney(m_upgradeInfo.GetFoodPrice()), StringHelper.FormatBigMoney(m_upgradeInfo.GetMorePrice()));
            m_LeftBtn.gameObject.SetActive(true);
            m_RightBtn.gameObject.SetActive(true);
            // The arrows hide at either end: index 0 hides left, and index m_UnLockMainLevel - 1
            // or more hides right. With 3 unlocked, index 2 shows only the left arrow.
            if (m_Index <= 0)
            {
                m_LeftBtn.gameObject.SetActive(false);
            }
            if (m_Index >= DataClassHandler<PlayerInfo>.data.m_UnLockMainLevel - 1)
            {
                m_RightBtn.gameObject.SetActive(false);
            }
            OnChefRefresh(0);
        }

        private void OnUpgradeRefresh(int key, params object[] param)
        {
            CheckNextDeskLockLevel();
            // A positive value names the level for the next seat; -1 clears the hint.
            if (m_UnlockDeskLevel > 0)
            {
                m_NextSeatRequireLevelText.text = string.Format("+1 seat at Lv.{0}", m_UnlockDeskLevel);
            }
            else
            {
                m_NextSeatRequireLevelText.text = string.Empty;
            }

            m_RestaurantLevelText.text = string.Format("Level{0}", m_upgradeInfo.GetItemLevel());
            m_Title.text = string.Format("Room No.{0}", m_upgradeInfo.GetItemID() + 1);
            m_EatingSpeedText.text = string.Format("{0}/min", m_upgradeInfo.m_EatingSpeed.ToString("0.0"));
            m_SeatText.text = string.Format("{0}", m_upgradeInfo.m_DiningTable);
            m_ProfitText.text = string.Format("{0}/min", StringHelper.FormatBigMoney(m_upgradeInfo.GetShowProfit()));
            UpdateMyUI(0);
            // Table rows are zero-based by level, so row m_ItemLevel holds the next level's
            // values; at level 4, row 4 is level 5.
            if (m_upgradeInfo.m_ItemLevel < m_upgradeInfo.m_MaxLevel)
            {
                TDGrassArea nextLevelRow = TDGrassAreaTable.GetFromWholeDataBy2Index(m_upgradeInfo.m_ItemID, m_upgradeInfo.m_ItemLevel);
                m_EatingSpeedTextNext.text = string.Format("{0}/min", nextLevelRow.eatTimeSpeed.ToString("0.0"));
                m_SeatTextNext.text = string.Format("{0}", nextLevelRow.seatNum);
                m_ProfitTextNext.text = string.Format("{0}/min", StringHelper.FormatBigMoney(m_upgradeInfo.GetProfitNext()));
                m_UpgradeBtn.gameObject.SetActive(true);
                m_AdUpgradeBtn.enabled = true;
                m_AdUpgradeBtn.gameObject.SetActive(true);
            }
            else
            {
                m_EatingSpeedTextNext.text = "Max";
                m_SeatTextNext.text = "Max";
                m_ProfitTextNext.text = "Max";
                // At max level both upgrade buttons are disabled and hidden, and the long-click
                // button's timer is reset.
                m_UpgradeBtn.enabled = false;
                m_AdUpgradeBtn.enabled = false;
                m_UpgradeBtn.resetTime();
                m_UpgradeBtn.gameObject.SetActive(false);
                m_AdUpgradeBtn.gameObject.SetActive(false);
            }
        }

        private void OnChefRefresh(int key, params object[] param)
        {
            // A chef value of 0 or less means the slot is empty; positive values are chef levels
            // passed to ChefItem.
            if (m_upgradeInfo.Chef1 > 0)
            {
                m_ChefItem1.ShowChef(m_upgradeInfo.Chef1);
            }
            else
            {
                m_ChefItem1.HideChef();
            }
            if (m_upgradeInfo.Chef2 > 0)
            {
                m_ChefItem2.ShowChef(m_upgradeInfo.Chef2);
            }
            else
            {
                m_ChefItem2.HideChef();
            }
            m_Chef1FoodPrice.text = string.Format("+{0}% ", m_upgradeInfo.GetChef1Percent());
            m_Chef2FoodPrice.text = string.Format("+{0}% ", m_upgradeInfo.GetChef2Percent());
        }

        private void OnUpgradeBtnClick()
        {
            // Gold is checked again here, not only through the button state; if it is short, the
            // click does nothing.
            if (DataClassHandler<PlayerInfo>.data.GetGoldCount() >= m_upgradeInfo.GetPrice())
            {
                DataClassHandler<PlayerInfo>.data.AddGoldCount(-m_upgradeInfo.GetPrice(), false, false);
                m_upgradeInfo.AddItemLevel(1);
            }
        }

        private void OnChefBtnClick()
        {
            // Opens the chef panel for this room's item ID.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CookManagePanel, new object[]
            {
                m_upgradeInfo.m_ItemID
            });
        }

        private void OnLeftBtnClick()
        {
            m_Index--;
            // The seat hint is recomputed for the room shown, as on open.
            m_UnlockDeskLevel = 1;
            // Clamped at 0 after the decrement, so a click at index 0 reloads room 0.
            if (m_Index <= 0)
            {
                m_Index = 0;
            }
            m_upgradeInfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index);
            OnUpgradeRefresh(0);
        }

        private void OnRightBtnClick()
        {
            m_Index++;
            // The seat hint is recomputed for the room shown, as on open.
            m_UnlockDeskLevel = 1;
            // Clamped to one less than the unlocked main level; with 3 unlocked, a click at index
            // 2 stays at 2.
            if (m_Index >= DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() - 1)
            {
                m_Index = DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() - 1;
            }
            m_upgradeInfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index);
            OnUpgradeRefresh(0);
        }

        /// <summary>
        /// Scans table rows upward from the current level's row, L - 1, for the first one with more
        /// seats than it. Example: at level 4, row 3 has 2 seats; if row 4 has 2 and row 5 has 3,
        /// the hint becomes level 6. The scan gives -1 once row + 1 reaches TDGrassAreaTable.count
        /// without a larger seat count.
        /// </summary>
        private void CheckNextDeskLockLevel()
        {
            // At or beyond TDGrassAreaTable.count levels there is no further seat to unlock.
            if (m_upgradeInfo.GetItemLevel() >= TDGrassAreaTable.count)
            {
                m_UnlockDeskLevel = -1;
                return;
            }
            // Recomputes only when the stored level is no longer ahead of the room level, which
            // includes -1. An upgrade that has not reached the stored level keeps the old result.
            if (m_UnlockDeskLevel <= m_upgradeInfo.GetItemLevel())
            {
                int seatNum = TDGrassAreaTable.GetFromWholeDataBy2Index(m_Index, m_upgradeInfo.m_ItemLevel - 1).seatNum;
                int row = m_upgradeInfo.m_ItemLevel - 1;
                int rowSeatNum;
                do
                {
                    row++;
                    rowSeatNum = TDGrassAreaTable.GetFromWholeDataBy2Index(m_Index, row).seatNum;
                    if (rowSeatNum > seatNum)
                    {
                        m_UnlockDeskLevel = row + 1;
                        break;
                    }
                    if (row + 1 >= TDGrassAreaTable.count)
                    {
                        m_UnlockDeskLevel = -1;
                        break;
                    }
                }
                while (rowSeatNum <= seatNum);
            }
        }

        private void OnADLevelBtnClick()
        {
            // Three levels are added only from the ad callback; if no reward is ready, a message
            // shows instead.
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                TSingleton<ADShowControl>.S.ShowIncentiveAD(delegate
                {
                    m_upgradeInfo.AddItemLevel(3);
                }, "LevelUp_", null, "Reward0");
                return;
            }
            TSingleton<FloatMessage>.S.ShowMsg("AD is not ready");
        }
    }
}
