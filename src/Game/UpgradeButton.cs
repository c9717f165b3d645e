using DG.Tweening;
using Ixberex;
using UnityEngine;


using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// List item view for one cashier: it shows its level, service rate and price, and buys
    /// upgrades or the unlock. SetUpgradeInfo binds the panel and cashier and redraws. Awake
    /// registers UpdateUI for level-up and money events and AdClick for the upgrade-all event, and
    /// OnDestroy removes them. UpdateUI switches between an unlocked layout and a locked layout,
    /// each coloured by whether gold covers the price. OnClickActionButton runs on a long click,
    /// and AdClick raises the level without charging.
    /// </summary>
    public class UpgradeButton : IUListItemView
    {
        public Text m_LevelText;

        public Text m_TitleTexBefore;
        public Text m_TitleText;
        public LongClickBtn m_UpgradeButton;
        public Image m_UpgradeButtonBg;
        public Image m_UpgradeButtonGoldIcon;
        public GameObject m_IsUnlock;
        public Text m_GoldText;
        public GameObject m_NoUnlock;
        public Text m_Index;

        public Color m_OneColor;    //亮红
        public Color m_TwoColor;    //暗红
        public Color m_ThreeColor;  //亮绿
        public Color m_FourColor;   //暗绿

        protected CashierInfo m_CashierInfo;
        protected UpgradeButtonHolderPanel m_HolderPanel;


        public UpgradeButtonHolderPanel holderPanel
        {
            get { return m_HolderPanel; }
        }

        public void SetUpgradeInfo(UpgradeButtonHolderPanel panel, CashierInfo cashierInfo)
        {
            // Binding the same cashier again leaves the panel and UI untouched.
            if (m_CashierInfo == cashierInfo)
            {
                return;
            }
            m_HolderPanel = panel;
            m_CashierInfo = cashierInfo;
            UpdateUI(0);
        }

        protected void OnDestroy()
        {
            // Removes the three handlers added in Awake, so the event system keeps none for a
            // destroyed item.
            TSingleton<EventSystem>.S.UnRegister(EventID.OnPlayerLevelUp, UpdateUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpgradeAllCashier, AdClick);
        }

        private void OnPriceValueUpdate()
        {
            m_GoldText.text = StringHelper.FormatBigMoney(new BigInteger(m_CashierInfo.m_UpgradePrice));
        }


        #region EventHandle
        protected void UpdateUI(int key, params object[] param)
        {
            // The key and params arguments are ignored. Prices and gold are compared as
            // BigInteger, and an equal amount counts as affordable.
            if (m_CashierInfo == null)
            {
                return;
            }
            if (m_CashierInfo.m_isUnlock)
            {
                m_IsUnlock.SetActive(true);
                m_NoUnlock.SetActive(false);

                // The ID is shown counting from 1.
                m_Index.text = (m_CashierInfo.m_ID + 1).ToString();

                m_LevelText.text = "Lv" + m_CashierInfo.m_level;

                OnPriceValueUpdate();

                m_TitleTexBefore.text = "Customer Served:";
                m_TitleText.text = m_CashierInfo.m_PeoplePerS.ToString("0.0") + "/min";

                // Affordable: m_OneColor background, gold icon, white text, button enabled.
                // Otherwise: m_TwoColor background, gray icon, m_FourColor text, button disabled.
                if (new BigInteger(m_CashierInfo.m_UpgradePrice) <= DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    m_UpgradeButtonBg.color = m_OneColor;
                    m_UpgradeButtonGoldIcon.sprite = holderPanel.FindSprite("UpgradeButtonIconGold");
                    m_GoldText.color = Color.white;
                    m_UpgradeButton.enabled = true;
                }
                else
                {
                    m_UpgradeButtonBg.color = m_TwoColor;
                    m_UpgradeButtonGoldIcon.sprite = holderPanel.FindSprite("UpgradeButtonIconGray");
                    m_GoldText.color = m_FourColor;
                    m_UpgradeButton.enabled = false;
                }
            }
            else
            {
                m_IsUnlock.SetActive(false);
                m_NoUnlock.SetActive(true);

               

                // Locked layout shows the unlock price and the required level. When affordable it
                // uses the m_ThreeColor background.
                m_GoldText.text = StringHelper.FormatBigMoney(new BigInteger(m_CashierInfo.m_UnlockPrice));

                m_TitleTexBefore.text = "Require level ";
                m_TitleText.text =  "LV." + m_CashierInfo.m_levelLimit;

                if (new BigInteger(m_CashierInfo.m_UnlockPrice) <= DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    m_UpgradeButtonBg.color = m_ThreeColor;
                    m_UpgradeButtonGoldIcon.sprite = holderPanel.FindSprite("UpgradeButtonIconGold");
                    m_GoldText.color = Color.white;
                    m_UpgradeButton.enabled = true;
                }
                else
                {
                    m_UpgradeButtonBg.color = m_TwoColor;
                    m_UpgradeButtonGoldIcon.sprite = holderPanel.FindSprite("UpgradeButtonIconGray");
                    m_GoldText.color = m_FourColor;
                    m_UpgradeButton.enabled = false;
                }
            }
        }
        #endregion

        #region Unity CallBack

        protected void Awake()
        {
            // A long click, not a normal click, drives OnClickActionButton.
            m_UpgradeButton.onLonClick.AddListener(OnClickActionButton);
            TSingleton<EventSystem>.S.Register(EventID.OnPlayerLevelUp, UpdateUI);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateUI);
            TSingleton<EventSystem>.S.Register(EventID.OnUpgradeAllCashier, AdClick);
        }

        #endregion

        #region Unity UI CallBack

        protected void OnClickActionButton()
        {
            if (m_CashierInfo == null)
            {
                return;
            }
            if (m_CashierInfo.m_isUnlock)
            {
                if (new BigInteger(m_CashierInfo.m_UpgradePrice) > DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    return;
                }
                // The price is charged before ADDLevel, because ADDLevel overwrites m_UpgradePrice
                // with the next level's price.
                DataClassHandler<PlayerInfo>.data.AddGoldCount(-new BigInteger(m_CashierInfo.m_UpgradePrice));
                m_CashierInfo.ADDLevel();
            }
            else
            {
                if (new BigInteger(m_CashierInfo.m_UnlockPrice) > DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    return;
                }
                // Marks the cashier unlocked, charges the unlock price, then has CashierController
                // open the cashier with this ID.
                m_CashierInfo.Unlock();
                DataClassHandler<PlayerInfo>.data.AddGoldCount(-new BigInteger(m_CashierInfo.m_UnlockPrice));
                TMonoSingleton<CashierController>.S.UnlockNewCashier(m_CashierInfo.m_ID);
                TSingleton<EventSystem>.S.Send(EventID.OnUnlockNewCashier);
            }

            // Both paths then announce the change and redraw this item.
            TSingleton<EventSystem>.S.Send(EventID.OnRefreshCashierLevelUpButton);
            TSingleton<EventSystem>.S.Send(EventID.OnLevelUpCashier);
            UpdateUI(0);
        }

        protected void AdClick(int key, params object[] param)
        {
            // Handles OnUpgradeAllCashier. An unlocked cashier rises one level with no gold check
            // or charge, and a locked one is skipped.
            if (m_CashierInfo == null)
            {
                return;
            }

            if (m_CashierInfo.m_isUnlock)
            {

                m_CashierInfo.ADDLevel();
                UpdateUI(0);
                TSingleton<EventSystem>.S.Send(EventID.OnLevelUpCashier);
            }

        }
        #endregion



    }
}
