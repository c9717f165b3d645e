/*
 * Plays named sound effects through AudioMgr at fixed volumes, and skips playback while sound is
 * disabled.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class SoundControl : TMonoSingleton<SoundControl>
    {
        /// <summary>
        /// Sound names passed to AudioMgr.PlaySound; the gold sound plays at volume 0.8 and the
        /// speed-up sound at 0.3.
        /// </summary>
        public const string AddGold = "GoldAdd";
        public const string SpeedUp = "SpeedUp";
        #region 成员属性

        #region SerializeField

        [SerializeField]
        private Transform m_SoundRoot;

        #endregion
        
        private ResLoader m_ResLoader;
        #endregion

        public void InitMgr()
        {

        }

        public void PlayGoldAddSound()
        {
            PlaySound(AddGold, 0.8f);
        }

        public void PlaySpeedUpSound()
        {
            PlaySound(SpeedUp, 0.3f);
        }

        public void PlaySound(string sound, float volume = 1f)
        {
            if (!TMonoSingleton<AudioMgr>.S.isSoundEnable)
            {
                return;
            }

            // The volume is applied through the id that PlaySound returns, after the sound has
            // been started.
            int id = TMonoSingleton<AudioMgr>.S.PlaySound(sound);
            TMonoSingleton<AudioMgr>.S.SetVolume(id, volume);
        }

        private void OnShake()
        {
            if (TMonoSingleton<UIShowControl>.S.Shake)
            {
                
            }
        }
    }
}
