namespace SydaTia.Game
{
	/// <summary>
	/// The game's panel ids, in the order UIDataModule registers them. Starts at 1000, above the
	/// framework's own panel ids (EngineUI, SDKUI), since all share one panel table.
	/// </summary>
	public enum UIID
	{
		LogoPanel = 1000,
		HomePanel,
		WorldUIPanel,
		GamingPanel,
		UpgradeFloatPanel,
		OfflinePanel,
		ReDoublePanel,
		EvolvePanel,
		MyGuidePanel,
		WaterTankPanel,
		CashierPanel,
		TopTitlePanel,
		BandPanel,
		CookManagePanel,
		VipBonusPanel,
		LevelUpPanel,
		VipBounsPanel,
		BusBonusPanel,
		GuideTipsPanel,
		ChefFullPanel,
		FoodLabPanel,
		BoosterPanel,
		UpgradePanel,
		TipsPanel,
	}
}
