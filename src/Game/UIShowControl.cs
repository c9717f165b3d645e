/*
 * Singleton holding shared UI entry points: panel openers routed through UIMgr, sprite and camera
 * lookups, and checks for whether guide or overlay panels are open. It also keeps the vibration
 * setting in PlayerPrefs and reads two remote config flags. InitMgr must run first: it reads the
 * flags, starts a timer that counts play minutes, and builds the object pools. Before InitMgr
 * runs, GetFireBaseTest and GetFoodLabTest return 0 and false.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class UIShowControl : TMonoSingleton<UIShowControl>
    {

        public void OpenGrassUpGradePanelByIndex(int index)
        {
        }

        private int m_FireBaseType;
        private bool m_FoodLabType;
        /// <summary>
        /// Holds the id of the play-time timer; -1 until InitMgr posts it.
        /// </summary>
        private int m_AnalysisTimer = -1;

        private ResLoader m_Loader;

        /// <summary>
        /// Remote config entry "ShowLevelUpType", whose value is read as a string and parsed to an
        /// int in InitMgr.
        /// </summary>
        private FirebaseDataWrap m_LevelupFireBaseTest = new FirebaseDataWrap("ShowLevelUpType", "3");
        private FirebaseDataWrap m_FoodLabTypeBaseTest = new FirebaseDataWrap("m_FoodLabTypeBaseTest", true);

        private Camera m_UiCamera;

        public int ChooseIndex;


        public void InitMgr()
        {
            // int.Parse throws a FormatException if the config string is not an integer.
            m_FireBaseType = int.Parse(TSingleton<FirebaseRemoteConfigMgr>.S.GetValueString(m_LevelupFireBaseTest));
            m_FoodLabType = TSingleton<FirebaseRemoteConfigMgr>.S.GetValueBool(m_FoodLabTypeBaseTest);
            // Posted with a 60-second interval and count -1, the same form LongClickBtn uses for
            // its repeating timer. Each tick adds one minute of play time.
            m_AnalysisTimer = TMonoSingleton<Timer>.S.Post2Really(OnAnalysisTimeTick, 60f, -1);
            InitGameObjectPool();
        }

        public void OpenUpgradeFloatPanel(int index)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.UpgradeFloatPanel, index);
        }

        public void OpenLevelUpPanel(int level)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LevelUpPanel, level);
        }

        public void OpenTipsPanel(string[] tips, Vector3 Offset, Action callback)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TipsPanel, tips, Offset, callback);
        }

        /// <summary>
        /// 查找一张精灵图片
        /// </summary>
        public Sprite FindSprite(string name)
        {
            var gamingPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel;
            if (gamingPanel != null)
            {
                return gamingPanel.FindSprite(name);
            }
            else
            {
                return null;
            }
        }

        public Camera GetUICamera()
        {
            // Looks up UIRoot by name on every call and overwrites the cached field. It requires
            // an active GameObject named UIRoot with a UIRoot component.
            m_UiCamera = GameObject.Find("UIRoot").GetComponent<UIRoot>().uiCamera;
            return m_UiCamera;
        }



        #region 是否震动切换

        /// <summary>
        /// Stored as 1 or 0 under the "Shake" key. Before anything has been saved, the default 1
        /// reads as true.
        /// </summary>
        public bool Shake
        {
            get
            {
                return PlayerPrefs.GetInt("Shake", 1) == 1;
            }

            set
            {
                int shake = value ? 1 : 0;
                PlayerPrefs.SetInt("Shake", shake);
            }

        }
        #endregion

        /// <summary>
        /// 打开一个指引面板
        /// </summary>
        public void OpenMyGuidePanel(RectTransform Btn)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuidePanel, null, Btn.rectTransform());
        }
        /// <summary>
        /// 打开一个指引面板 可以设置移动
        /// </summary>
        public void OpenMyGuidePanel2Move(RectTransform Btn, Transform Start, Transform End)
        {
            // Same as OpenMyGuidePanel, with true plus start and end transforms passed after the
            // target button.
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.MyGuidePanel, null, Btn.rectTransform(), true, Start, End);
        }
        /// <summary>
        /// 判断引导面板有没有打开
        /// </summary>
        public bool IsGuide()
        {
            // True when either the engine mask panel or the guide panel is open.
            AbstractPanel MaskPanel = TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.MaskPanel);
            if (MaskPanel != null)
            {
                return true;
            }

            AbstractPanel MyGuidePanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.MyGuidePanel);
            if (MyGuidePanel != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查所有有可能覆盖在食物庭院按钮界面上的界面有没有开启
        /// </summary>
        public bool CheckPanelShowIsGuide()
        {
            // From the second rebirth on, this always returns false, whatever panels are open.
            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount >= 2)
            {
                return false;
            }
            return CheckPanel();
        }

        public bool CheckCanTouch()
        {
            return CheckPanel();
        }

        /// <summary>
        /// Returns false as soon as any of the nine listed panels is open, and true only when none
        /// of them is. CheckPanelShowIsGuide and CheckCanTouch both rely on this list.
        /// </summary>
        private bool CheckPanel()
        {
            AbstractPanel upgradeFloatPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.UpgradeFloatPanel);
            if (upgradeFloatPanel != null)
            {
                return false;
            }
            AbstractPanel BandPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.BandPanel);
            if (BandPanel != null)
            {
                return false;
            }
            AbstractPanel OfflinePanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.OfflinePanel);
            if (OfflinePanel != null)
            {
                return false;
            }
            AbstractPanel CookManagePanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CookManagePanel);
            if (CookManagePanel != null)
            {
                return false;
            }
            AbstractPanel VipBonusPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.VipBonusPanel);
            if (VipBonusPanel != null)
            {
                return false;
            }
            AbstractPanel FoodLabPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.FoodLabPanel);
            if (FoodLabPanel != null)
            {
                return false;
            }
            AbstractPanel ChefFullPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.ChefFullPanel);
            if (ChefFullPanel != null)
            {
                return false;
            }
            AbstractPanel CashierPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CashierPanel);
            if (CashierPanel != null)
            {
                return false;
            }
            AbstractPanel BoosterPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.BoosterPanel);
            if (BoosterPanel != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 提示弹评价框
        /// </summary>
        public void ShowEvaluatePanel()
        {
            // Asks for a review only when the app has been opened more than once and m_IsNewPlayer
            // is still true. SetPlayerState is called right after each request.
            if(DataClassHandler<PlayerInfo>.data.m_OpenTimes > 1 && DataClassHandler<PlayerInfo>.data.m_IsNewPlayer)
            {
                TMonoSingleton<RateMgr>.S.RequestReview();
                DataClassHandler<PlayerInfo>.data.SetPlayerState();
            }
        }

        #region 火箭测试

        public int GetFireBaseTest()
        {
            return m_FireBaseType;
        }

        public bool GetFoodLabTest()
        {
            return m_FoodLabType;
        }

        #endregion

        /// <summary>
        /// The tick argument is ignored; each call counts as one minute.
        /// </summary>
        private void OnAnalysisTimeTick(int tickCount)
        {
                DataClassHandler<PlayerInfo>.data.m_PlayerTotalMinutes++;
        }

        /// <summary>
        /// Loads each prefab synchronously through one loader allocated with the name "Dish". The
        /// Dish pool is registered with 100 and 10, and each of the five cooker pools with 24 and
        /// 2.
        /// </summary>
        public void InitGameObjectPool()
        {
            m_Loader = ResLoader.Allocate("Dish");
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Dish", m_Loader.LoadSync("Dish") as GameObject, 100, 10);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Cooker1", m_Loader.LoadSync("Cooker1") as GameObject, 24, 2);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Cooker2", m_Loader.LoadSync("Cooker2") as GameObject, 24, 2);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Cooker3", m_Loader.LoadSync("Cooker3") as GameObject, 24, 2);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Cooker4", m_Loader.LoadSync("Cooker4") as GameObject, 24, 2);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Cooker5", m_Loader.LoadSync("Cooker5") as GameObject, 24, 2);
        }
    }
}
