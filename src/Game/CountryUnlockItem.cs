/*
 * A row in the gaming panel's rebirth country list. SetUpgradeInfo gives it a country index and
 * the owning panel, then draws it. Its index is compared with the player's rebirth count to style
 * it as a past, current or future country. Future rows show the unlock price from the rebirth
 * table and a button that is greyed out when the price is above the player's gold. Clicking the
 * button asks the panel to open its rebirth confirmation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Ixberex;
using Log = Ixberex.Log;

namespace SydaTia.Game
{
    public class CountryUnlockItem : IUListItemView
    {
        public GameObject m_Before;
        public GameObject m_Now;
        public Text CountryText;
        public Image CountryIcon;
        public Image BG;
        public Text m_ProfitCountText;
        public Button m_AfterUnlockButton;
        public Image m_AfterUnlockImage;
        public Text m_AfterUnlockText;
        public Image m_AfterGoldIcon;
        /// <summary>
        /// Country index. Indexes 1 to 3 get a name, flag and profit text; other values keep
        /// whatever the row showed before.
        /// </summary>
        private int index;
        protected GamingPanel m_HolderPanel;

        /// <summary>
        /// Price of a future country, looked up again on each redraw.
        /// </summary>
        private BigInteger m_UnlockPrice = 0;
        public GamingPanel holderPanel
        {
            get
            {
                return this.m_HolderPanel;
            }
        }

        /// <summary>
        /// The index is stored before drawing, because UpdateUI reads it to choose the country and
        /// its state.
        /// </summary>
        public void SetUpgradeInfo(GamingPanel panel, int index)
        {
            this.index = index;
            UnBindHandler();
            this.m_HolderPanel = panel;
            UpdateUI();
        }


        protected void OnDestroy()
        {

        }

        protected void BindHandler()
        {

        }

        protected void UnBindHandler()
        {

        }

        private void OnPriceValueUpdate()
        {
        }

        protected void UpdateUI(int key = 0, params object[] param)
        {
            // Rows that were never given a panel skip drawing, since sprites and colors come from
            // the panel.
            if (this.holderPanel == null)
            {
                return;
            }
            switch (index)
            {
                case 1:
                    CountryText.text = "Japan";
                    CountryIcon.sprite = holderPanel.FindSprite("JPFlag");
                    m_ProfitCountText.text = "Profit × 1" ;
                    break;
                case 2:
                    CountryText.text = "USA";
                    CountryIcon.sprite = holderPanel.FindSprite("USAFlag");
                    m_ProfitCountText.text = "Profit × 50";
                    break;
                case 3:
                    CountryText.text = "China";
                    CountryIcon.sprite = holderPanel.FindSprite("CHINAFlag");
                    m_ProfitCountText.text = "Profit × 2.5K";
                    break;

                default:
                    break;
            }

            // For example, with rebirth count 2, rows 0 and 1 count as past, row 2 as current, and
            // row 3 as future.
            if (index < DataClassHandler<PlayerInfo>.data.m_ReBornCount)
            {
                this.m_AfterUnlockButton.gameObject.SetActive(false);
                this.m_Before.gameObject.SetActive(true);
                this.m_Now.gameObject.SetActive(false);
                // Panel colors by state: background uses 0 for past, 1 for current and 2 for
                // future, profit text uses 5 for past and 6 otherwise, and the name uses 3 except
                // 4 for current.
                this.BG.color = this.holderPanel.GetColorByIndex(0);
                this.m_ProfitCountText.color = this.holderPanel.GetColorByIndex(5);
                this.CountryText.color = this.holderPanel.GetColorByIndex(3);
            }
            else if (index == DataClassHandler<PlayerInfo>.data.m_ReBornCount)
            {
                // Only future rows keep the unlock button visible.
                this.m_AfterUnlockButton.gameObject.SetActive(false);
                this.m_Before.gameObject.SetActive(false);
                this.m_Now.gameObject.SetActive(true);
                this.BG.color = this.holderPanel.GetColorByIndex(1);
                this.m_ProfitCountText.color = this.holderPanel.GetColorByIndex(6);
                this.CountryText.color = this.holderPanel.GetColorByIndex(4);

            }
            else
            {
                this.m_AfterUnlockButton.gameObject.SetActive(true);
                this.m_Before.gameObject.SetActive(false);
                this.m_Now.gameObject.SetActive(false);
                this.BG.color = this.holderPanel.GetColorByIndex(2);
                // The table is indexed one below the country, so country 3 reads rebirth entry 2.
                this.m_UnlockPrice = new BigInteger(TDRebornTable.GetRebornById(index - 1).unlockMoney);
                this.m_AfterUnlockText.text = StringHelper.FormatBigMoney(this.m_UnlockPrice);
                this.m_ProfitCountText.color = this.holderPanel.GetColorByIndex(6);
                this.CountryText.color = this.holderPanel.GetColorByIndex(3);
                // Setting enabled to false stops clicks, and the gray sprites mark the row as
                // unaffordable. This state is not updated when gold changes unless UpdateUI runs
                // again.
                if (m_UnlockPrice <= DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    this.m_AfterUnlockButton.enabled = true;
                    this.m_AfterUnlockImage.sprite = this.holderPanel.FindSprite("RebornBlueButtonImage");
                    this.m_AfterGoldIcon.sprite = this.holderPanel.FindSprite("RebornGoldIconGold");
                }
                else {
                    this.m_AfterUnlockButton.enabled = false;
                    this.m_AfterUnlockImage.sprite = this.holderPanel.FindSprite("RebornGrayButtonImage");
                    this.m_AfterGoldIcon.sprite = this.holderPanel.FindSprite("RebornGoldIconGray");
                }
            }


        }

        protected void Awake()
        {
            // Bound once per instance, so rebinding through SetUpgradeInfo does not add duplicate
            // listeners.
            m_AfterUnlockButton.onClick.AddListener(OnClickActionButton);
        }
        protected void OnClickActionButton()
        {
            if (this.holderPanel == null)
            {
                return;
            }
            this.holderPanel.ShowRebornConfirmPanel();
        }
    }
}
