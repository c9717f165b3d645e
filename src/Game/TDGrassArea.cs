// Row of the game's grass-area tables: one level of a restaurant, with the columns of TDGrassAreaK.
namespace SydaTia.Game
{
	public class TDGrassArea : TDGrassAreaK
	{
	}
}
