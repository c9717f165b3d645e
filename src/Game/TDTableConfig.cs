/*
 * Lists the metadata of every table TableModule loads: the single-file tables in a fixed order,
 * followed by the twelve grass_area files, a to l, from TDGrassAreaTable.
 */
using System.Linq;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's table registry: every table TableModule loads.
	/// </summary>
	public static class TDTableConfig
	{
		/// <summary>
		/// The array is built once, when the class is first used. Concat appends
		/// TDGrassAreaTable.metaDatas after the listed tables, and ToArray turns the result into
		/// one array.
		/// </summary>
		public static TDTableMetaData[] allTableArray = new TDTableMetaData[]
		{
			TDLanguageTable.metaData,
			TDGuideTable.metaData,
			TDCashierTable.metaData,
			TDCashierUnlockTable.metaData,
			TDChefTable.metaData,
			TDChefComeTable.metaData,
			TDChefFreeTable.metaData,
			TDChefSuperUgradeTable.metaData,
			TDColorConfigTable.metaData,
			TDEventsTable.metaData,
			TDGrassAreaDTable.metaData,
			TDGrassAreaJTable.metaData,
			TDGrassAreaKTable.metaData,
			TDGuestTable.metaData,
			TDLevelTable.metaData,
			TDMyguideTable.metaData,
			TDParksadTable.metaData,
			TDParkspaceTable.metaData,
			TDRebornTable.metaData,
			TDSubwayTable.metaData,
			TDTaskCookTable.metaData,
			TDTaskFoodTable.metaData,
			TDTaskOtherTable.metaData,
			TDUpgradeItemTable.metaData,
		}.Concat(TDGrassAreaTable.metaDatas).ToArray();
	}
}
