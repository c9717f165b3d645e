/*
 * Runs an in-game settings pop-up that toggles sound and screen shake. ShowSetting acts as a
 * toggle tracked by m_IsShow: it either scales the background in over half a second and refreshes
 * both button sprites, or hides the background. The button handlers flip the shared flags on
 * AudioMgr and UIShowControl, then swap in the matching sprite looked up by name through
 * GamingPanel.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

// 游戏内设置界面

namespace SydaTia.Game
{
    public class Setting : MonoBehaviour
    {
        [SerializeField]
        private Image m_BG;
        [SerializeField]
        private Button m_AudioBtn;
        [SerializeField]
        private Button m_ShakeBtn;
        [SerializeField]
        private GamingPanel m_GamingPanel;

        private bool m_IsShow;

        /// <summary>
        /// Listeners are added on enable and removed on disable, so turning the object on and off
        /// does not leave duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            m_AudioBtn.onClick.AddListener(OnAudioBtnClick);
            m_ShakeBtn.onClick.AddListener(OnShakeBtnClick);
        }

        private void OnDisable()
        {
            m_AudioBtn.onClick.RemoveAllListeners();
            m_ShakeBtn.onClick.RemoveAllListeners();
        }

        public void ShowSetting()
        {
            if (!m_IsShow)
            {
                // The sprites are refreshed on each opening so they match the flags as they are at
                // that moment.
                m_BG.transform.DOScale(1, 0.5f);
                UpgadeAudio();
                UpgadeShake();
            } else
            {
                HideSetting();
            }

            // The flag flips after either branch, so the next call does the opposite of this one.
            m_IsShow = !m_IsShow;
        }

        public void HideSetting()
        {
            // Only the X scale collapses to 0, while Y and Z stay at 1, so opening with DOScale(1)
            // restores the full size.
            m_BG.transform.DOScale(new Vector3(0, 1, 1), 0.5f);
        }

        private void OnAudioBtnClick()
        {
            // The click sound is played before the flag flips.
            AudioMgr.S.PlaySoundShoot("LevelUp");
            AudioMgr.S.isSoundEnable = !AudioMgr.S.isSoundEnable;
            UpgadeAudio();
        }

        private void OnShakeBtnClick()
        {
            AudioMgr.S.PlaySoundShoot("LevelUp");
            // This writes the shared shake flag, so the change applies wherever
            // UIShowControl.S.Shake is read.
            UIShowControl.S.Shake = !UIShowControl.S.Shake;
            UpgadeShake();
        }

        private void UpgadeAudio()
        {
            if (AudioMgr.S.isSoundEnable)
            {
                m_AudioBtn.image.sprite = m_GamingPanel.FindSprite("AudioOn", false);
            }else
            {
                m_AudioBtn.image.sprite = m_GamingPanel.FindSprite("AudioOff", false);
            }
        }

        private void UpgadeShake()
        {
            if(UIShowControl.S.Shake)
            {
                m_ShakeBtn.image.sprite = m_GamingPanel.FindSprite("ShakeOn", false);
            } else
            {
                m_ShakeBtn.image.sprite = m_GamingPanel.FindSprite("ShakeOff", false);
            }
        }

    }
}
