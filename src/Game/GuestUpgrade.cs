/*
 * Task trigger finished once the player's guest level is at least goal, paying gold from the
 * other-task table row for its id.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class GuestUpgrade : ITaskTrigger
    {
        private int id;
        private int goal;
        public bool bFinish()
        {
            if (DataClassHandler<PlayerInfo>.data.m_GuestLevel >= goal)
                return true;
            return false;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length > 0)
            {
                // goal is the first argument parsed as an integer, and with no arguments it stays
                // 0.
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
