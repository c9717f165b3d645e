// Replacement for the Ixberex framework: the event system (int keys, enums as their int value) and the engine's event ids.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    public delegate void OnEvent(int key, params object[] param);

    // Below 1000: the game's EventID starts at 1000 and travels on the same keys.
    public enum EngineEventID
    {
        OnApplicationPauseChange = 1,
    }

    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<int, List<OnEvent>> m_Handlers = new Dictionary<int, List<OnEvent>>();

        public void Register(int key, OnEvent fun)
        {
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(key, out list))
            {
                list = new List<OnEvent>();
                m_Handlers.Add(key, list);
            }
            list.Add(fun);
        }

        public void Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            Register(key.ToInt32(null), fun);
        }

        public void UnRegister(int key, OnEvent fun)
        {
            List<OnEvent> list;
            if (m_Handlers.TryGetValue(key, out list))
            {
                list.Remove(fun);
            }
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            UnRegister(key.ToInt32(null), fun);
        }

        // Handlers run on a copy of the list: one removed during the send is skipped, one added
        // waits for the next send.
        public void Send(int key, params object[] param)
        {
            List<OnEvent> list;
            if (!m_Handlers.TryGetValue(key, out list))
            {
                return;
            }
            foreach (OnEvent fun in list.ToArray())
            {
                if (list.Contains(fun))
                {
                    fun(key, param);
                }
            }
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            Send(key.ToInt32(null), param);
        }
    }
}
