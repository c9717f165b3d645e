/*
 * Task trigger finished once the cashier at list index goal is unlocked, paying gold from the
 * other-task table row for its id.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class CashierUnlock : ITaskTrigger
    {
        private int id;
        private int goal;
        public bool bFinish()
        {
            if (DataClassHandler<PlayerInfo>.data.m_CashierInfoList[goal].m_isUnlock)
                return true;
            return false;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length>0)
            {
                // goal comes from the first argument as text and must be a valid index into the
                // cashier list when bFinish runs.
                goal = int.Parse(args[0] as string);
            }
        }

        public void TaskReward()
        {
            BigInteger reward = new BigInteger(TDTaskOtherTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }
}
