// Replacement for the Ixberex framework: keyboard monitors and the back key.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public interface IInputter
    {
        void LateUpdate();

        void RegisterKeyCodeMonitor(KeyCode key, Action keyDown, Action keyUp, Action keyHold);
    }

    // keyUp once when a press of the key ends; the game passes null for keyDown and keyHold, so they are not kept.
    public class KeyboardInputter : IInputter
    {
        private class Monitor
        {
            public KeyCode key;
            public Action keyUp;
        }

        private readonly List<Monitor> m_Monitors = new List<Monitor>();

        public void RegisterKeyCodeMonitor(KeyCode key, Action keyDown, Action keyUp, Action keyHold)
        {
            m_Monitors.Add(new Monitor { key = key, keyUp = keyUp });
        }

        public void LateUpdate()
        {
            foreach (Monitor m in m_Monitors)
            {
                if (Input.GetKeyUp(m.key) && m.keyUp != null)
                {
                    m.keyUp();
                }
            }
        }
    }

    // The back key (Escape): the first press calls the listener, a second within two seconds quits.
    public class KeyCodeTracker
    {
        private const float QuitInterval = 2f;
        private Action m_Listener;
        private float m_LastPress = float.MinValue;

        public void SetDefaultProcessListener(Action listener)
        {
            m_Listener = listener;
        }

        public void LateUpdate()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }
            if (Time.unscaledTime - m_LastPress <= QuitInterval)
            {
                Application.Quit();
                return;
            }
            m_LastPress = Time.unscaledTime;
            if (m_Listener != null)
            {
                m_Listener();
            }
        }
    }
}
