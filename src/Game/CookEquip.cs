/*
 * Task trigger that counts filled chef slots over all upgrade entries and is finished once that
 * count reaches goal; it pays gold from the cook-task table.
 */
using Ixberex;
namespace SydaTia.Game
{
    public class CookEquip : ITaskTrigger
    {
        private int id;
        private int goal;
        public bool bFinish()
        {
            int sum = 0;
            for (int i = 0; i < TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count; i++)
            {
                // Each entry has two slots and -1 marks an empty one, so entries with slots (5,-1)
                // and (2,7) add 3 to the sum.
                if (TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].Chef1 != -1)
                    sum++;
                if (TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].Chef2 != -1)
                    sum++;
            }
            if (sum >= goal)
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
            BigInteger reward = new BigInteger(TDTaskCookTable.dataList[id].reward);
            DataClassHandler<PlayerInfo>.data.AddGoldCount(reward);
        }
    }

}
