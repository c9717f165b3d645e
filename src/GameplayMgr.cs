/*
 * Game module that owns the gameplay root and the start-up order. On awake it publishes itself as
 * S and finds a GameplayRoot in the scene, or instantiates one from the GamePlayRoot prefab.
 * StartGame prepares upgrade handlers, player info, purchases and the sprite handler.
 * StartGameAfter then sets up UI, simulation, effects, sound and levels, swaps the logo panel for
 * the gaming panels, restores upgrade table data and schedules the guide.
 */
using UnityEngine;
using System;
using SydaTia;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        // 游戏玩法管理器
        public class GameplayMgr : AbstractModule
        {

            private GameplayRoot m_PlayRoot;
            private int m_TotalLevel = 1;
            public int InniCount=0;
            /// <summary>
            /// The mode flags are plain stored values with no logic in their accessors.
            /// </summary>
            bool m_IsCrazyMode = false;//疯狂状态
            bool m_IsDoublePriceMode = false;//双倍状态
            bool m_IsADCrazyMode = false;
            /// <summary>
            /// Set in OnComAwake and null before it; another instance awaking later replaces it.
            /// </summary>
            public static GameplayMgr S = null;
            private SpritesHandler m_SprHandler;
            public bool isADCrazyMode
            {
                get { return m_IsADCrazyMode; }
                set { m_IsADCrazyMode = value; }
            }
            public bool isCrazyMode
            {
                get { return m_IsCrazyMode; }
                set { m_IsCrazyMode = value; }
            }
            public bool isDoublePriceMode
            {
                get { return m_IsDoublePriceMode; }
                set { m_IsDoublePriceMode = value; }
            }

            /// <summary>
            /// Stays null until StartGame creates the handler.
            /// </summary>
            public SpritesHandler GameSprHandler
            {
                get { return m_SprHandler; }
            }
            protected override void OnComAwake()
            {
                S = this;
                LoadGamePlayRoot();
            }

            // 生成地图
            private void LoadGamePlayRoot()
            {

                // Once a root is held, later calls do nothing.
                if (m_PlayRoot == null)
                {
                    GameplayRoot root = UnityEngine.Object.FindObjectOfType<GameplayRoot>();

                    if (root == null)
                    {
                        root = LoadRootFromRes();
                    }
                    m_PlayRoot = root;

                    if (m_PlayRoot == null)
                    {
                        Log.e("Error : GamePlay root  is Null");
                        return;
                    }

                }
            }

            /// <summary>
            /// Returns the instantiated LevelRoot object, or null if the resource or its GameObject
            /// asset cannot be loaded.
            /// </summary>
            private GameObject LoadLevelRoot()
            {
                string path = "LevelRoot";
                var resLoader = ResLoader.Allocate("GameplayMgr");
                // The loader is recycled on each return path; when loading succeeds, this happens
                // after the prefab is instantiated.
                resLoader.Add2Load(path);

                resLoader.LoadSync();
                IRes res = ResMgr.S.GetRes(path);
                if (res == null || res.asset == null)
                {
                    resLoader.Recycle2Cache();
                    return null;
                }
                GameObject prefab = res.asset as GameObject;
                if (prefab == null)
                {
                    resLoader.Recycle2Cache();
                    return null;
                }
                GameObject instObj = GameObject.Instantiate(prefab);
                resLoader.Recycle2Cache();
                return instObj;
            }
            /// <summary>
            /// Follows the same load path as LoadLevelRoot, for the GamePlayRoot prefab.
            /// </summary>
            private GameplayRoot LoadRootFromRes()
            {
                string path = "GamePlayRoot";
                var resLoader = ResLoader.Allocate("GameplayMgr");
                resLoader.Add2Load(path);

                resLoader.LoadSync();
                IRes res = ResMgr.S.GetRes(path);
                if (res == null || res.asset == null)
                {
                    resLoader.Recycle2Cache();
                    return null;
                }
                GameObject prefab = res.asset as GameObject;
                if (prefab == null)
                {
                    resLoader.Recycle2Cache();
                    return null;
                }
                GameObject instObj = GameObject.Instantiate(prefab);
                // Recycled after instantiation, as in LoadLevelRoot; returns null when the prefab
                // has no GameplayRoot.
                resLoader.Recycle2Cache();
                return instObj.GetComponent<GameplayRoot>();
            }


            private void OnApplicationFocusChange(int key, params System.Object[] args)
            {
                // args[0] must be a bool; losing focus returns early, and gaining it does nothing
                // further here.
                bool hasFocus = (bool)args[0];
                if (!hasFocus)
                {
                    return;
                }

            }

            /// <summary>
            /// 开始游戏
            /// </summary>
            /// 
            public void StartGame()
            {
                TSingleton<UpgradeHandlerMgr>.S.InitAllHandler();
                // The PlayerInfoMgr instance is not kept; only its construction runs.
                PlayerInfoMgr playerInfoMgr = new PlayerInfoMgr();
                //INAPP
                TSingleton<PurchaseModule>.S.Init();
                m_SprHandler = new SpritesHandler();
            }

            public void StartGameAfter()
            {
                // ui界面初始化必须在钱币初始化之前 需要区分菜单和玩法
                TMonoSingleton<UIShowControl>.S.InitMgr();
                //初始化模拟器
                TMonoSingleton<SimulationMgr>.S.StartSimulate();

                // Registers the effect pools, including the ShockWave pool that TouchControl's
                // touch handling allocates from.
                TMonoSingleton<EffectControl>.S.InitMgr();

                //初始化声音控制器
                TMonoSingleton<SoundControl>.S.InitMgr();

                TMonoSingleton<LevelControl>.S.InitMgr();//初始化指引
                //切换场景的有效信息
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID<UIID>(UIID.LogoPanel);
                TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.GamingPanel);
                TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.TopTitlePanel);

                
                // Needs the upgrade list already filled by InitAsTable or CheckNewAreaUpdate; each
                // record restores its table data.
                for(int i=0;i< TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList().Count;i++)
                {
                    TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].RestoreTableData();
                }
                // The guide module is started later through Timer.Post2Really with 3.5f, not
                // during this call.
                TMonoSingleton<Timer>.S.Post2Really((int x) =>
                {
                    GameMgr.S.GetCom<GuideModule>().StartGuide();
                }, 3.5f);

                TMonoSingleton<TouchControl>.S.InitMgr();
            }

        }

    }
}
