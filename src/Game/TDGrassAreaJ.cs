// Row of the game's "grass_area_j" table: the grass-area columns.
namespace SydaTia.Game
{
	public class TDGrassAreaJ : TDGrassArea
	{
	}
}
