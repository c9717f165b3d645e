// Replacement for the Ixberex framework: timers on the engine's unscaled or scaled clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public class Timer : TMonoSingleton<Timer>
    {
        private class Item
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeat;
            public bool scaled;
            public float elapsed;
            public int count;
            public bool dead;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private int m_LastId;

        // Fires after each interval of unscaled time, repeat times (-1: until cancelled); the
        // callback gets the tick count, 1 for the first fire. Ids are never -1 and never reused.
        public int Post2Really(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, false);
        }

        public int Post2Scale(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, true);
        }

        public void Cancel(int id)
        {
            int index = m_Items.FindIndex(t => t.id == id);
            if (index < 0)
            {
                return;
            }
            m_Items[index].dead = true;
            m_Items.RemoveAt(index);
        }

        private int Post(Action<int> callback, float interval, int repeat, bool scaled)
        {
            Item item = new Item { id = ++m_LastId, callback = callback, interval = interval, repeat = repeat, scaled = scaled };
            m_Items.Add(item);
            return item.id;
        }

        // At most one fire per timer a frame; the overshoot carries over to the next interval.
        // Timers posted during this loop start counting next frame.
        private void Update()
        {
            foreach (Item t in m_Items.ToArray())
            {
                if (t.dead)
                {
                    continue;
                }
                t.elapsed += t.scaled ? Time.deltaTime : Time.unscaledDeltaTime;
                if (t.elapsed < t.interval)
                {
                    continue;
                }
                t.elapsed -= t.interval;
                t.count++;
                if (t.repeat > 0 && t.count >= t.repeat)
                {
                    Cancel(t.id);
                }
                t.callback(t.count);
            }
        }
    }
}
