/*
 * Loads saved PlayerInfo, enables auto-save, and owns the dirty recorder that PlayerInfo and
 * UpgradeInfo register with.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<PlayerInfo>
    {
        public PlayerInfoMgr()
        {
            Load();
            //默认开启向文件系统自动保存的功能。
            EnableAutoSave();
        }

        //用于存放被修改过的数据。
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();
    }
}
