/*
 * Shows the state of a timed booster and sells more boost time through rewarded ads. The UI has
 * three tiers that light up according to the player's rate level, plus a countdown text and a fill
 * bar for the remaining time. OnUIInit wires the two buttons and registers UpdateUI and
 * UpdateTimerText for the rate state and rate time events. It then calls both once with key 0, so
 * the panel shows current data before any event arrives. A completed ad only changes PlayerInfo,
 * and the panel redraws only when those events come in or at init.
 */
using DG.Tweening;
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BoosterPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BoostButton;

        [SerializeField]
        private Button m_CancelButton;

        /// <summary>
        /// One background per tier, indexed 0 to 2 in the same order as m_ToggleGameobjectList,
        /// m_TitleTextList and m_OneHourTextList; UpdateUI always writes all three entries of each
        /// list.
        /// </summary>
        [SerializeField]
        private List<Image> m_StateBGList;

        [SerializeField]
        private List<GameObject> m_ToggleGameobjectList;

        [SerializeField]
        private List<Text> m_TitleTextList;

        [SerializeField]
        private List<Text> m_OneHourTextList;

        [SerializeField]
        private Text m_LeftTimerText;

        [SerializeField]
        private Image m_Slider;

        [SerializeField]
        private GameObject m_Mask;

        /// <summary>
        /// UpdateUI reads entries 2, 3, 4 and 6, so this list needs at least seven colors. Entries
        /// 2 and 4 mark an active tier, and entries 3 and 6 mark an inactive one, for backgrounds
        /// and one-hour texts respectively.
        /// </summary>
        [SerializeField]
        private List<Color> m_ColorList;

        protected override void OnUIInit()
        {
            m_BoostButton.onClick.AddListener(OnBoostButtonClick);
            m_CancelButton.onClick.AddListener(OnCancelButtonClick);

            TSingleton<EventSystem>.S.Register(EventID.OnRateTimeRefresh, UpdateTimerText);
            TSingleton<EventSystem>.S.Register(EventID.OnRateStateRefresh, UpdateUI);

            UpdateUI(0);
            UpdateTimerText(0);
        }

        private void OnCancelButtonClick()
        {
            CloseSelfPanel();
        }

        /// <summary>
        /// Readiness is checked on the ad interface named Reward0 before a show is requested with
        /// placement BounsReward and tag Booster. When no ad is ready, only a floating message
        /// appears and no callback is registered.
        /// </summary>
        private void OnBoostButtonClick()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnBoostShowCallBack).Show("Booster");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
        }

        private void OnBoostShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // 3600 seconds, one hour of boost per ad; each ad also raises the boost level.
                DataClassHandler<PlayerInfo>.data.AddRateTime(3600, true);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
        }

        /// <summary>
        /// Lights the first n tiers for rate level n. Lit tiers get background color 2, an active
        /// toggle, highlighted title color tags and one-hour color 4. Unlit tiers get color 3, an
        /// inactive toggle, the muted #268A96FF title colors and one-hour color 6. For example,
        /// level 2 makes backgrounds 0 and 1 use color 2 and background 2 use color 3, and turns on
        /// toggles 0 and 1 only. The key and param arguments exist only to match the event handler
        /// signature and are not read.
        /// </summary>
        protected void UpdateUI(int key, params object[] param)
        {
            if(DataClassHandler<PlayerInfo>.data.m_RateLevel > 0)
            {
                switch(DataClassHandler<PlayerInfo>.data.m_RateLevel)
                {
                    case 1:
                        m_StateBGList[0].color = m_ColorList[2];
                        m_StateBGList[1].color = m_ColorList[3];
                        m_StateBGList[2].color = m_ColorList[3];
                        m_ToggleGameobjectList[0].SetActive(true);
                        m_ToggleGameobjectList[1].SetActive(false);
                        m_ToggleGameobjectList[2].SetActive(false);
                        m_TitleTextList[0].text = "<color=#41B6B4FF>+100%</color> <color=#FE794BFF>Cashier Speed</color> ";
                        m_TitleTextList[1].text = "<color=#268A96FF>+50%</color> <color=#268A96FF>Food Price</color> ";
                        m_TitleTextList[2].text = "<color=#268A96FF>+100%</color> <color=#268A96FF>Clients</color> ";
                        m_OneHourTextList[0].color = m_ColorList[4];
                        m_OneHourTextList[1].color = m_ColorList[6];
                        m_OneHourTextList[2].color = m_ColorList[6];
                        break;
                    case 2:
                        m_StateBGList[0].color = m_ColorList[2];
                        m_StateBGList[1].color = m_ColorList[2];
                        m_StateBGList[2].color = m_ColorList[3];
                        m_ToggleGameobjectList[0].SetActive(true);
                        m_ToggleGameobjectList[1].SetActive(true);
                        m_ToggleGameobjectList[2].SetActive(false);
                        m_TitleTextList[0].text = "<color=#41B6B4FF>+100%</color> <color=#FE794BFF>Cashier Speed</color> ";
                        m_TitleTextList[1].text = "<color=#41B6B4FF>+50%</color> <color=#FE794BFF>Food Price</color> ";
                        m_TitleTextList[2].text = "<color=#268A96FF>+100%</color> <color=#268A96FF>Clients</color> ";
                        m_OneHourTextList[0].color = m_ColorList[4];
                        m_OneHourTextList[1].color = m_ColorList[4];
                        m_OneHourTextList[2].color = m_ColorList[6];
                        break;
                    case 3:
                        m_StateBGList[0].color = m_ColorList[2];
                        m_StateBGList[1].color = m_ColorList[2];
                        m_StateBGList[2].color = m_ColorList[2];
                        m_ToggleGameobjectList[0].SetActive(true);
                        m_ToggleGameobjectList[1].SetActive(true);
                        m_ToggleGameobjectList[2].SetActive(true);
                        m_TitleTextList[0].text = "<color=#41B6B4FF>+100%</color> <color=#FE794BFF>Cashier Speed</color> ";
                        m_TitleTextList[1].text = "<color=#41B6B4FF>+50%</color> <color=#FE794BFF>Food Price</color> ";
                        m_TitleTextList[2].text = "<color=#41B6B4FF>+100%</color> <color=#FE794BFF>Clients</color> ";
                        m_OneHourTextList[0].color = m_ColorList[4];
                        m_OneHourTextList[1].color = m_ColorList[4];
                        m_OneHourTextList[2].color = m_ColorList[4];
                        break;
                    // A level above 3 matches no case, so every widget keeps whatever the previous
                    // call set.
                    default:
                        break;
                }
            }
            else
            {
                // Level 0 or below resets all three tiers to the unlit look, including the dimmed
                // title strings.
                m_StateBGList[0].color = m_ColorList[3];
                m_StateBGList[1].color = m_ColorList[3];
                m_StateBGList[2].color = m_ColorList[3];
                m_ToggleGameobjectList[0].SetActive(false);
                m_ToggleGameobjectList[1].SetActive(false);
                m_ToggleGameobjectList[2].SetActive(false);
                m_TitleTextList[0].text = "<color=#268A96FF>+100%</color> <color=#268A96FF>Cashier Speed</color> ";
                m_TitleTextList[1].text = "<color=#268A96FF>+50%</color> <color=#268A96FF>Food Price</color> ";
                m_TitleTextList[2].text = "<color=#268A96FF>+100%</color> <color=#268A96FF>Clients</color> ";
                m_OneHourTextList[0].color = m_ColorList[6];
                m_OneHourTextList[1].color = m_ColorList[6];
                m_OneHourTextList[2].color = m_ColorList[6];
            }
        }

        /// <summary>
        /// The fill bar treats six hours (3600 * 6 = 21600 seconds) as full. For example,
        /// m_RateTime 5400 gives 5400 / 21600 = 0.25. Unity's Image clamps fillAmount to 0..1, so
        /// more than six hours of boost shows a full bar while the text still shows the real time.
        /// The cast to float comes before the division, so it is not integer division.
        /// </summary>
        protected void UpdateTimerText(int key, params object[] param)
        {
            if(DataClassHandler<PlayerInfo>.data.m_RateLevel > 0)
            {
                m_LeftTimerText.text = DateFormatHelper.FormatTime(DataClassHandler<PlayerInfo>.data.m_RateTime);
                m_Slider.fillAmount = (float)DataClassHandler<PlayerInfo>.data.m_RateTime/(3600*6);
            }
            else
            {
                // With no active level the remaining time is ignored and a zero clock is shown,
                // whatever m_RateTime holds.
                m_LeftTimerText.text = "00:00:00";
                m_Slider.fillAmount = 0;
            }
        }
    }
}
