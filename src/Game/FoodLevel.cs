/*
 * Task trigger finished once at least foodSum upgrade entries sit at exactly foodLevel, paying
 * gold from the cook-task table row for its id.
 */
using System;
using Ixberex;
namespace SydaTia.Game
{
    public class FoodLevel : ITaskTrigger
    {
        private int id;
        private int foodSum;
        private int foodLevel;
        public bool bFinish()
        {
            int sum = 0;
            for (int i = 0; i < TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count; i++)
            {
                // Only equal levels count, so entries above foodLevel do not add to the sum.
                if (TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].FoodLevel == foodLevel)
                    sum++;
            }
            if (sum>=foodSum)
                return true;
            return false;

        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length > 0)
            {
                string param = args[0] as string;
                // The argument has the form count#level, so "3#2" needs three entries at level 2;
                // without a '#', foodSum stays 0 and the task finishes at once.
                if (param.Contains("#"))
                {
                    string[] parts = param.Split('#');
                    foodSum = int.Parse(parts[0]);
                    foodLevel = int.Parse(parts[1]);
                }
            }
        }

        public void TaskReward()
        {
            BigInteger reward = new BigInteger(TDTaskCookTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }
}
