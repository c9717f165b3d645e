namespace SydaTia.Game
{
	/// <summary>
	/// Starts at 1000, above the framework's own event ids (EngineEventID), since both travel on
	/// one bus.
	/// </summary>
	public enum EventID
	{
		OnMoneyRefresh = 1000,
		OnExpAddrefresh,
		OnLevelUp,
		OnPlayerLevelUp,
		OnUpgradeRefresh,
		OnRestaurantUpgrade,
		OnReborn,
		OnRunBonus,
		OnCookerGet,
		OnRateStateRefresh,
		OnRateTimeRefresh,
		OnChefRefresh,
		OnChefMerge,
		OnChefGuideStart,
		OnChefGuideEnd,
		OnGuideNextRefresh,
		OnFoodStudyRefresh,
		OnCleanAllAdCD,
		OnReFreshFoodUpGradeCD,
		OnUnlockNewCashier,
		OnLevelUpCashier,
		OnUpgradeAllCashier,
		OnRefreshCashierLevelUpButton,
		OnRefreshBandPanelSpawnManLevel,
		OnRefreshBandLevelUpButton,
	}
}
