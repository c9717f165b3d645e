/*
 * Task trigger finished once the chosen cashier reaches at least the goal level, paying gold from
 * the other-task table row for its id.
 */
using System;
using Ixberex;
namespace SydaTia.Game
{
    public class CashierUpgrade : ITaskTrigger
    {
        private int id;
        private int cashierIndex;
        private int goal;
        public bool bFinish()
        {
            if (DataClassHandler<PlayerInfo>.data.m_CashierInfoList[cashierIndex].m_level >= goal)
                return true;
            return false;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length > 0)
            {
                string param = args[0] as string;
                // The argument has the form index#level, so "2#10" means cashier 2 at level 10;
                // without a '#', both fields stay 0.
                if(param.Contains("#"))
                {
                    string[] parts = param.Split('#');
                    cashierIndex = int.Parse(parts[0]);
                    goal= int.Parse(parts[1]);
                }
            }
        }

        public void TaskReward()
        {
            BigInteger reward = new BigInteger(TDTaskOtherTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }
}
