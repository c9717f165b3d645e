using System.Collections.Generic;
using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    /// <summary>
    /// Holds the cook-table triggers in table order. Rows whose type has no creator are left out,
    /// so list positions can differ from table rows.
    /// </summary>
    public class TaskCookStep
    {
        List<ITaskTrigger> triggerList = new List<ITaskTrigger>();
        public void Init()
        {
            for (int i = 0; i < TDTaskCookTable.dataList.Count; i++)
            {
                ITaskTrigger trigger = TSingleton<TaskFactory>.S.Create(TDTaskCookTable.dataList[i].taskType);
                if (trigger != null)
                {
                    trigger.SetParam(TDTaskCookTable.dataList[i].iD, TDTaskCookTable.dataList[i].goal);
                    triggerList.Add(trigger);
                }
             }
        }

        /// <summary>
        /// Pays each finished trigger from index on and returns the first unfinished one, or the
        /// count past the end. The caller must store the result, or rewards repeat.
        /// </summary>
        public int GetFinishTaskIndex(int index)
        {
            if (index >= triggerList.Count)
                return triggerList.Count;
            for (int i = index; i < triggerList.Count; i++)
            {
                if (triggerList[i].bFinish())
                {
                    triggerList[i].TaskReward();
                }
                else
                {                    
                    return i;
                }
            }
            return triggerList.Count;
        }
    }
}
