/*
 * Task trigger finished when any value in the player's chef list equals goal, paying gold from the
 * cook-task table row for its id.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class CookStar : ITaskTrigger
    {
        private int id;
        private int goal;
        public bool bFinish()
        {
            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.m_ChefInfo.ChefList.Count; i++)
            {
                // This is an exact match, not a minimum, and an empty chef list never finishes.
                if (DataClassHandler<PlayerInfo>.data.m_ChefInfo.ChefList[i] == goal)
                    return true;
            }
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
            BigInteger reward = new BigInteger(TDTaskCookTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }

}
