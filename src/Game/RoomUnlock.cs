/*
 * Task trigger finished once the player's unlocked main level reaches goal, paying gold from the
 * other-task table row for its id.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class RoomUnlock : ITaskTrigger
    {
        private int id;
        private int goal;
        public bool bFinish()
        {
            // An unlocked level equal to goal counts, as does any higher one.
            if (goal <= DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel())
                return true;
            return false;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
            if (args.Length > 0)
            {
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
