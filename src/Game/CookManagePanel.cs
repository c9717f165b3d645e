/*
 * Animated panel that hosts a CookManager. On init and on every open it registers that manager
 * with CookMergeFacade. On open it also sets the manager's room index from the first argument when
 * one is given, then resets the facade. One second of real time after the show animation finishes,
 * it broadcasts OnChefGuideStart. The back button sends the equipped chefs, saves, starts the hide
 * animation and plays a sound, and the panel closes itself when the hide completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CookManagePanel : AbstractAnimPanel
    {
        [SerializeField]
        Button button_Back;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_Back.onClick.AddListener(OnCloseBtnClick);
            TSingleton<CookMergeFacade>.S.SetManager(GetComponent<CookManager>());
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if(args.Length > 0)
            {
                // args[0] must be a boxed int, or the cast throws.
                GetComponent<CookManager>().RoomIndex = (int)args[0];
            }
            TSingleton<CookMergeFacade>.S.SetManager(GetComponent<CookManager>());
            TSingleton<CookMergeFacade>.S.ResetMsg();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            TMonoSingleton<Timer>.S.Post2Really(x=> {
                TSingleton<EventSystem>.S.Send(EventID.OnChefGuideStart);
            }, 1f);
        }
        void OnCloseBtnClick()
        {
            // The equipped chefs are sent before saving and before the hide starts.
            TSingleton<CookMergeFacade>.S.SendCookInUseMsg();
            TSingleton<CookMergeFacade>.S.SaveCookInfo();
            HideSelfWithAnim();
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
        }
        static Run<int> md;
        void OnClickAddCook()
        {
        }
    }
}
