/*
 * Registers the UI panels the game can open with UIDataTable. A static entry point adds only the
 * logo panel, while the module's awake step adds the shared engine and SDK panels and then the
 * game panels. Both paths set the panel and page path prefixes first. Each group of registrations
 * is preceded by a SetABMode call, so the mode in effect differs between groups.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia
{
	namespace Game
	{
        public class UIDataModule : AbstractModule
		{
            public UIDataModule()
			{

			}

			/// <summary>
			/// Static, so it can run without the module instance. It registers only UIID.LogoPanel,
			/// with AB mode off.
			/// </summary>
			public static void RegisterStaticPanel()
			{
                InitUIPath();
                UIDataTable.SetABMode(false);

                /// logo界面
                UIDataTable.AddPanelData(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, 0);
			}

			protected override void OnComAwake()
			{
				// Paths are set before any panel is added, the same order RegisterStaticPanel
				// keeps.
				InitUIPath();
				RegisterAllPanel();
			}

			static void InitUIPath()
			{
                // Both prefixes hold the same pattern with a {0} placeholder. Registered names
                // such as GamePanel/HomePanel are relative and carry no Resources/UI/Panels part.
                PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
                PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            }

			void RegisterAllPanel()
			{
				// AB mode is on only for the engine and SDK panels, from here to the next
				// SetABMode call.
				UIDataTable.SetABMode(true);

				/// 公共UI
				UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true, 1);
				UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true, 1);
                UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, 0);
                UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, 0);
                UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true, 1); 
                UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true, 1);
                UIDataTable.AddPanelData(EngineUI.RatePanel, null, "Common/RatePanel", true, 1);

                // AdDisplayer is the only panel in this method registered with false as the fourth
                // argument.
                UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false, 1);

                UIDataTable.AddPanelData(SDKUI.OfficialVersionAdPanel, null, "OfficialVersionAdPanel", true, 0);

                // From here on AB mode is off, and it stays off after this method returns, the
                // same state RegisterStaticPanel leaves.
                UIDataTable.SetABMode(false);

                // default page
                UIDataTable.AddPanelData(UIID.HomePanel, null, "GamePanel/HomePanel", true, 0);

                /// main
                UIDataTable.AddPanelData(UIID.WorldUIPanel, null, "GamePanel/WorldUIPanel", true, 0);
                // The game panels from here on use 1 as the last argument. HomePanel and
                // WorldUIPanel above use 0, like the logo and guide overlay panels.
                UIDataTable.AddPanelData(UIID.GamingPanel, null, "GamePanel/GamingPanel", true, 1);
                UIDataTable.AddPanelData(UIID.UpgradeFloatPanel, null, "GamePanel/UpgradeFloatPanel", true, 1);
                UIDataTable.AddPanelData(UIID.OfflinePanel, null, "GamePanel/OfflinePanel", true, 1);

                UIDataTable.AddPanelData(UIID.ReDoublePanel, null, "GamePanel/ReDoublePanel", true, 1);
                UIDataTable.AddPanelData(UIID.EvolvePanel, null, "GamePanel/EvolvePanel", true, 1);
                UIDataTable.AddPanelData(UIID.MyGuidePanel, null, "GamePanel/MyGuidePanel", true, 1);
                UIDataTable.AddPanelData(UIID.WaterTankPanel, null, "GamePanel/WaterTankPanel", true, 1);
                UIDataTable.AddPanelData(UIID.CashierPanel, null, "GamePanel/CashierPanel", true, 1);
                UIDataTable.AddPanelData(UIID.TopTitlePanel, null, "GamePanel/TopTitlePanel", true, 1);
                UIDataTable.AddPanelData(UIID.BandPanel, null, "GamePanel/BandPanel", true, 1);
                UIDataTable.AddPanelData(UIID.CookManagePanel, null, "GamePanel/CookManagePanel", true, 1);
                UIDataTable.AddPanelData(UIID.VipBonusPanel, null, "GamePanel/VipBonusPanel", true, 1);
                UIDataTable.AddPanelData(UIID.LevelUpPanel, null, "GamePanel/LevelUpPanel", true, 1);
                UIDataTable.AddPanelData(UIID.VipBounsPanel, null, "GamePanel/VipBounsPanel", true, 1);
                UIDataTable.AddPanelData(UIID.BusBonusPanel, null, "GamePanel/BusBonusPanel", true, 1);
                UIDataTable.AddPanelData(UIID.GuideTipsPanel, null, "GamePanel/GuideTipsPanel", true, 1);
                UIDataTable.AddPanelData(UIID.ChefFullPanel, null, "GamePanel/ChefFullPanel", true, 1);
                UIDataTable.AddPanelData(UIID.FoodLabPanel, null, "GamePanel/LabFoodPanel", true, 1);
                UIDataTable.AddPanelData(UIID.BoosterPanel, null, "GamePanel/BoosterPanel", true, 1);
                UIDataTable.AddPanelData(UIID.UpgradePanel, null, "GamePanel/UpgradePanel", true, 1);
                UIDataTable.AddPanelData(UIID.TipsPanel, null, "GamePanel/TipsPanel", true, 1);
            }
		}
	}
}
