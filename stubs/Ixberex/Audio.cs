// Replacement for the Ixberex framework: the audio manager. Nothing is heard; a played sound is logged.
using UnityEngine;

namespace Ixberex
{
    // Sound on or off is kept in PlayerPrefs between runs.
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private int m_LastID;

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt("SoundEnable", 1) == 1; }
            set
            {
                PlayerPrefs.SetInt("SoundEnable", value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        // With sound off nothing plays and the id is -1.
        public int PlaySound(string name)
        {
            if (!isSoundEnable)
            {
                return -1;
            }
            Log.i("Sound: " + name);
            return ++m_LastID;
        }

        public int PlaySoundShoot(string name)
        {
            return PlaySound(name);
        }

        // Nothing is heard, so the volume is not kept.
        public void SetVolume(int id, float volume) { }
    }
}
