/*
 * Task trigger with no condition that pays gold from the other-task table row for its id.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class Reborn : ITaskTrigger
    {
        private int id;

        public bool bFinish()
        {
            // It is always finished, so the reward pays as soon as the step sequence reaches it.
            return true;
        }

        public void SetParam(int id, params object[] args)
        {
            this.id = id;
        }

        public void TaskReward()
        {
            BigInteger reward = new BigInteger(TDTaskOtherTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }
}
