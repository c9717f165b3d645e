/*
 * Task trigger finished once the upgrade entry found by roomIndex has an item level of at least
 * goal, paying gold from the other-task table.
 */
using System;
using Ixberex;
namespace SydaTia.Game
{
    public class RoomUpgrade : ITaskTrigger
    {
        private int id;
        private int roomIndex;
        private int goal;
        public bool bFinish()
        {
            // roomIndex goes to GetInfoById, so it is used as an id, not as a list position.
            if (TSingleton<UpgradeInfoHelper>.S.GetInfoById(roomIndex).m_ItemLevel >= goal)
                return true;
            return false;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length > 0)
            {
                string param = args[0] as string;
                // The argument reads roomIndex#level, and without a '#', both fields stay 0.
                if (param.Contains("#"))
                {
                    string[] parts = param.Split('#');
                    roomIndex = int.Parse(parts[0]);
                    goal = int.Parse(parts[1]);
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
