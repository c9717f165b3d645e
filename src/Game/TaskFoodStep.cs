/*
 * Builds the ordered list of food-task triggers from the food table and walks it from a stored
 * position, paying each finished task. Rows whose taskType has no registered creator are left out,
 * so list positions can differ from table rows. Init must run after the creators are registered.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    public class TaskFoodStep
    {
        List<ITaskTrigger> triggerList = new List<ITaskTrigger>();
        public void Init()
        {
            for (int i = 0; i < TDTaskFoodTable.dataList.Count; i++)
            {
                ITaskTrigger trigger = TSingleton<TaskFactory>.S.Create(TDTaskFoodTable.dataList[i].taskType);
                if (trigger != null)
                {
                    // Each trigger gets the row's iD, and the row's goal text becomes its single
                    // argument.
                    trigger.SetParam(TDTaskFoodTable.dataList[i].iD, TDTaskFoodTable.dataList[i].goal);
                    triggerList.Add(trigger);
                }
            }
        }

        /// <summary>
        /// With 5 triggers and index 2, if 2 and 3 are finished, both pay and 4 is returned. If all
        /// are finished, 5 is returned.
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
