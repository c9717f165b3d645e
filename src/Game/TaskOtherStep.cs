using System.Collections.Generic;
using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    /// <summary>
    /// Holds the other-table triggers in table order. Rows whose type has no creator are left out,
    /// so positions can differ from table rows.
    /// </summary>
    public class TaskOtherStep
    {
        List<ITaskTrigger> triggerList = new List<ITaskTrigger>();
        public void Init()
        {
            for (int i = 0; i < TDTaskOtherTable.dataList.Count; i++)
            {
                ITaskTrigger trigger = TSingleton<TaskFactory>.S.Create(TDTaskOtherTable.dataList[i].taskType);
                if (trigger != null)
                {
                    trigger.SetParam(TDTaskOtherTable.dataList[i].iD, TDTaskOtherTable.dataList[i].goal);
                    triggerList.Add(trigger);
                }
            }
        }

        /// <summary>
        /// Rewards are paid on every call, so passing an old index pays again. The result is the
        /// count when index is past the end or every trigger is finished.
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
