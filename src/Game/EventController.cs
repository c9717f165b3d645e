/*
 * Groups the rows of TDEventsTable by their type field and hands out events of type 1, which is
 * the list used for random picks.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class EventController : TSingleton<EventController>  {


        Dictionary<int, List<TDEvents>> m_EventDic = new Dictionary<int, List<TDEvents>>();
        public EventController()
        {

        }

        //初始化事件表，加载事件
        public void Init()
        {
            // Clearing first makes repeated Init calls rebuild the groups instead of adding
            // duplicate rows.
            m_EventDic.Clear();
            for (int i=0;i<TDEventsTable.count;i++)
            {
                TDEvents eventData = TDEventsTable.GetData(i);
                int type = eventData.type;
                if (m_EventDic.ContainsKey(type))
                {
                    m_EventDic[type].Add(eventData);
                }
                else
                {
                    List<TDEvents> newEvents = new List<TDEvents>()
                    {  eventData };
                    m_EventDic.Add(type, newEvents);
                }
            }
        }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        //获取随机事件
        public List<TDEvents> GetRandomEvents()
        {
            // Init must run first, and the table needs at least one type 1 row, or this lookup
            // throws KeyNotFoundException. The returned list is the stored one.
            return m_EventDic[1];
        }

        public TDEvents GetRandomTDEvent()
        {
            int randomIndex = RandomHelper.Range(0, GetRandomEvents().Count);
            return GetRandomEvents()[randomIndex];
        }
    }
}
