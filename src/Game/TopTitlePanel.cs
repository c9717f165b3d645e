/*
 * Keeps the top bar's level number, gold total, per-minute earnings and experience fill bar in
 * step with player data by listening to the shared event system. Experience events drive the fill
 * bar. Once stored progress reaches 1, they either show a looping, shaking treasure button or open
 * the level-up panel at once, depending on GetFireBaseTest. Handlers registered in OnUIInit are
 * removed in BeforDestroy, which also kills both tweens. Hiding the panel closes it.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TopTitlePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_LevelText;

        [SerializeField]
        private Text m_EarnText;

        [SerializeField]
        private Text m_MoneyText;

        [SerializeField]
        private Button m_TeasureBoxBtn;

        [SerializeField]
        private Image m_LevelFillIamge;

        /// <summary>
        /// Running fill animation; killed when progress drops to zero or on destroy.
        /// </summary>
        private Tween m_ProgressTween;

        /// <summary>
        /// Set when the level-up sound plays for a full bar and cleared only when progress returns
        /// to zero, so the sound plays once per fill.
        /// </summary>
        private bool isshowleveluppage;

        /// <summary>
        /// Looping treasure-button shake; null means no shake is running, which OnExpAddRefresh
        /// checks before starting one.
        /// </summary>
        private Sequence m_ShakeTweener;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyAddRefresh);
            TSingleton<EventSystem>.S.Register(EventID.OnExpAddrefresh, OnExpAddRefresh);
            TSingleton<EventSystem>.S.Register(EventID.OnUpgradeRefresh, UpdateMyUI);
            // A level-up reuses the money handler, refreshing gold and per-minute earnings.
            TSingleton<EventSystem>.S.Register(EventID.OnLevelUp, OnMoneyAddRefresh);
            m_TeasureBoxBtn.onClick.AddListener(OnTeasureBtnClick);
            UpdateMyUI(0);
            // The first fill jumps straight to the stored progress instead of animating from the
            // prefab's fill amount.
            UpdateMyProgressBar(DataClassHandler<PlayerInfo>.data.GetExpProgress(), true);
            OnMoneyAddRefresh(0);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Called with no progress argument, so the bar is left as is, but the full-bar check
            // still shows or hides the treasure button.
            OnExpAddRefresh(0);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            m_TeasureBoxBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyAddRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnExpAddrefresh, OnExpAddRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, UpdateMyUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnLevelUp, OnMoneyAddRefresh);
            m_ShakeTweener.Kill();
            m_ProgressTween.Kill();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void UpdateMyUI(int key, params object[] param)
        {
            m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<PlayerInfo>.data.GetGoldCount());
            m_LevelText.text = DataClassHandler<PlayerInfo>.data.m_Level.ToString();
        }

        /// <summary>
        /// 宝箱带是否弹出领取页面的判定
        /// </summary>
        private void OnExpAddRefresh(int key, params object[] param)
        {
            float progress = 0;
            // Progress must arrive as a boxed float in the first argument, or the cast throws;
            // with no argument the bar is skipped but stored progress is still checked.
            if (param.Length > 0)
            {
                progress = (float)param[0];
                UpdateMyProgressBar(progress);
            }
            m_LevelText.text = DataClassHandler<PlayerInfo>.data.m_Level.ToString();
            if (DataClassHandler<PlayerInfo>.data.GetExpProgress() >= 1f)
            {
                // Test value 2 opens the level-up panel straight away; 1 and any other value show
                // the treasure button instead.
                if (TMonoSingleton<UIShowControl>.S.GetFireBaseTest() == 1)
                {
                    m_TeasureBoxBtn.gameObject.SetActive(true);
                }
                else if (TMonoSingleton<UIShowControl>.S.GetFireBaseTest() == 2)
                {
                    OnTeasureBtnClick();
                }
                else
                {
                    m_TeasureBoxBtn.gameObject.SetActive(true);
                }
                // A non-null sequence means the shake is already looping, so repeated experience
                // events do not restart it.
                if (m_ShakeTweener == null)
                {
                    Shake(m_TeasureBoxBtn.gameObject);
                }
            }
            else
            {
                m_TeasureBoxBtn.gameObject.SetActive(false);
                m_ShakeTweener.Kill();
                // Clearing the field lets the next full bar start a fresh shake.
                m_ShakeTweener = null;
            }
        }

        private void OnMoneyAddRefresh(int key, params object[] param)
        {
            m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<PlayerInfo>.data.GetGoldCount());
            m_EarnText.text = string.Format("{0}/min", StringHelper.FormatBigMoney(TSingleton<UpgradeInfoHelper>.S.GetEarnProfit()));
        }

        private void UpdateMyProgressBar(float progress, bool IsJump = false)
        {
            // One colour above 0.75 and another otherwise; the colour is picked before clamping,
            // so a value over 1 gets the first colour.
            if (progress > 0.75f)
            {
                m_LevelFillIamge.color = Helper.String2ColorHex("E57A0FFF");
            }
            else
            {
                m_LevelFillIamge.color = Helper.String2ColorHex("36C9DAFF");
            }
            // Values above 1 become a full bar; zero or below stops the fill tween, empties the
            // bar at once and rearms the level-up sound.
            if (progress >= 1f)
            {
                progress = 1f;
            }
            else if (progress <= 0f)
            {
                m_ProgressTween.Kill();
                progress = 0f;
                m_LevelFillIamge.fillAmount = progress;
                isshowleveluppage = false;
                return;
            }
            // The sound check reads stored progress, not the argument, so it can fire even when
            // the value passed in is below 1.
            if (DataClassHandler<PlayerInfo>.data.GetExpProgress() >= 1f && !isshowleveluppage)
            {
                isshowleveluppage = true;
                int soundId = TMonoSingleton<AudioMgr>.S.PlaySoundShoot("RebornBtn");
                TMonoSingleton<AudioMgr>.S.SetVolume(soundId, 0.5f);
            }
            // A jump sets the fill directly and skips the tween.
            if (IsJump)
            {
                m_LevelFillIamge.fillAmount = progress;
                return;
            }
            // Tweens the fill from its current amount to the target over one second.
            m_ProgressTween = DOTween.To(() => m_LevelFillIamge.fillAmount, delegate (float x)
            {
                m_LevelFillIamge.fillAmount = x;
            }, progress, 1f);
        }

        private void OnLevelUpBtnClick()
        {
        }

        private void Shake(GameObject objButton)
        {
            // Resets rotation and scale, then turns about Z to -10, 10, -10, 10, -10 and back to 0
            // degrees; one cycle is 0.1 + 0.2 × 4 + 0.1 + 0.3 = 1.3 s.
            m_ShakeTweener.Kill(false);
            m_ShakeTweener = DOTween.Sequence();
            objButton.transform.localEulerAngles = Vector3.zero;
            objButton.transform.localScale = Vector3.one;
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.1f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, -10f), 0.2f));
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f));
            // A second rotation to zero acts as a 0.3 s pause between shakes.
            m_ShakeTweener.Append(objButton.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.3f));
            // A loop count of -1 repeats until the sequence is killed.
            m_ShakeTweener.SetLoops(-1);
        }

        public void OnNoAdsBtnClick()
        {
        }

        public void SwitchUpgradeArea(int index)
        {
        }

        /// <summary>
        /// Opens the level-up panel for the player's current level.
        /// </summary>
        private void OnTeasureBtnClick()
        {
            TMonoSingleton<UIShowControl>.S.OpenLevelUpPanel(DataClassHandler<PlayerInfo>.data.m_Level);
        }
    }
}
