/*
 * Singleton that owns the three task sequences and gives callers the next unfinished position in
 * each. On init it makes the step objects and registers a creator for each listed trigger class
 * under its class name. Only then does each step build its triggers from its table; in the other
 * order, every Create call would return null and every list would stay empty. The Get methods both
 * pay rewards and return the new position.
 */
using UnityEngine;
using Ixberex;
using System;
using System.Reflection;
namespace SydaTia.Game
{
    public class TaskSystem : TSingleton<TaskSystem>
    {
        private TaskOtherStep taskOtherStep;
        private TaskCookStep taskCookStep;
        private TaskFoodStep taskFoodStep;
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            Init();
        }

        void Init()
        {
            taskOtherStep = new TaskOtherStep();
            taskCookStep = new TaskCookStep();
            taskFoodStep = new TaskFoodStep();
            //其他

            CreateTaskTrigger(typeof(RoomUnlock));
            CreateTaskTrigger(typeof(RoomUpgrade));
            CreateTaskTrigger(typeof(GuestUpgrade));
            CreateTaskTrigger(typeof(CashierUnlock));
            CreateTaskTrigger(typeof(CashierUpgrade));
            CreateTaskTrigger(typeof(Reborn));
            //厨师
            CreateTaskTrigger(typeof(FoodLevel));
            CreateTaskTrigger(typeof(CookEquip));
            taskOtherStep.Init();
            taskCookStep.Init();
            taskFoodStep.Init();
        }

        private void CreateTaskTrigger(Type type)
        {
            // Only types with a public parameterless constructor are registered, and others are
            // skipped without notice.
            var constructor = type.GetConstructor(Type.EmptyTypes);
            if (constructor == null)
                return;
            // The key is the bare class name, so a table taskType must read, for example,
            // "RoomUnlock", and each Create call builds a new instance.
            TSingleton<TaskFactory>.S.RegisterCreator(type.Name, () =>
             {
                 return constructor.Invoke(null) as ITaskTrigger;
             });
        }

        public int GetTaskOtherIndex(int index)
        {
            return taskOtherStep.GetFinishTaskIndex(index);
        }

        public int GetTaskCookIndex(int index)
        {
            return taskCookStep.GetFinishTaskIndex(index);
        }

        public int GetTaskFoodIndex(int index)
        {
            return taskFoodStep.GetFinishTaskIndex(index);
        }
    }
}
