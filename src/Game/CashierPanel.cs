/*
 * Shows a list of cashier upgrade rows and the total cashier speed, with an ad-paid "upgrade all"
 * action. The IUListView draws one UpgradeButton per cashier id; each button receives this panel
 * and that cashier's info. The row count and the speed total are rebuilt when the unlock and
 * level-up events arrive, and once at init. The upgrade-all ad only sends OnUpgradeAllCashier;
 * this panel performs no upgrade itself.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CashierPanel : UpgradeButtonHolderPanel
    {
        [SerializeField]
        private Button m_BackButton;
        [SerializeField]
        private Button m_UpgradeAllButton;

        [SerializeField]
        private IUListView m_CashierListView;

        [SerializeField]
        private Text m_TotalCashierSpeedText;

        protected override void OnUIInit()
        {
            TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnUnlockNewCashier, UpdateNewCashier);
            TSingleton<Ixberex.EventSystem>.S.Register(EventID.OnLevelUpCashier, UpdateCashierProSpeedAll);
            UpdateNewCashier(0);
            UpdateCashierProSpeedAll(0);
            m_BackButton.onClick.AddListener(OnBackButtonClick);
            m_UpgradeAllButton.onClick.AddListener(OnClickUpgradeAllButton);
            // Scrolling is turned off, so the list layout must fit every row, at most six.
            m_CashierListView.transform.GetComponent<ScrollRect>().enabled = false;
        }
        protected override void OnPanelOpen(params object[] args)
        {

        }

        /// <summary>
        /// The list cell index is used directly as the cashier id for CashierInfoHelper.
        /// </summary>
        private void OnCashierCellRenderer(Transform root, int index)
        {
            root.GetComponent<UpgradeButton>().SetUpgradeInfo(this, TSingleton<CashierInfoHelper>.S.GetInfoById(index));

        }

        private void OnBackButtonClick()
        {
            CloseSelfPanel();
            TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnRefreshCashierLevelUpButton);
        }

        /// <summary>
        /// Shows one row more than the unlocked count, capped at six. For example, 3 unlocked gives
        /// 4 rows, and 6 or more gives 6. The cell renderer is reassigned on every call before the
        /// count is set.
        /// </summary>
        protected void UpdateNewCashier(int key, params object[] param)
        {
            m_CashierListView.SetCellRenderer(OnCashierCellRenderer);
            if (TSingleton<CashierInfoHelper>.S.GetUnlockCashier() >= 6)
            {
                m_CashierListView.SetDataCount(6);
            }
            else
            {
                m_CashierListView.SetDataCount(TSingleton<CashierInfoHelper>.S.GetUnlockCashier()+1);
            }
        }

        /// <summary>
        /// Sums m_PeoplePerS over ids 0 to unlocked count minus 1, then formats it with one decimal
        /// and a "/min" suffix, without converting the value. For example, speeds 1.5 and 2.0 give
        /// "3.5/min"; with nothing unlocked the text is "0.0/min".
        /// </summary>
        protected void UpdateCashierProSpeedAll(int key, params object[] param)
        {
            var sum = 0f;
            for (int i = 0; i < TSingleton<CashierInfoHelper>.S.GetUnlockCashier(); i++)
            {
                sum += (float)TSingleton<CashierInfoHelper>.S.GetInfoById(i).m_PeoplePerS;
            }

            m_TotalCashierSpeedText.text = sum.ToString("0.0") + "/min";
        }

        private void OnClickUpgradeAllButton()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnShowCallBack).Show("CashierUp");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
        }

        private void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            //如果广告显示成功并且达到了一定观看条件)
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnUpgradeAllCashier);
            }

            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }

        }
    }

}
