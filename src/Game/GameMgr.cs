using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The first scene's root and the host of the game's modules. It shows the logo, runs the
    /// start process (environment, tables, modules, login) and then starts the game.
    /// </summary>
    public class GameMgr : ModuleHost<GameMgr>
    {
        private void Start()
        {
            // Only the logo panel can be opened before UIDataModule has registered the others.
            UIDataModule.RegisterStaticPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoPanel);
            AddCom<StartProcessModule>().SetFinishListener(OnStartProcessFinish);
        }

        private void OnStartProcessFinish()
        {
            GameplayMgr.S.StartGame();
            GameplayMgr.S.StartGameAfter();
        }

        /// <summary>
        /// Hands the pause to the panels that listen for it; true when the game goes to the
        /// background.
        /// </summary>
        private void OnApplicationPause(bool isPause)
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationPauseChange, isPause);
        }
    }
}
