namespace SydaTia.Game
{
	/// <summary>
	/// Row of the game's grass-area tables: one level of a restaurant, with the columns of
	/// TDGrassAreaK.
	/// </summary>
	public class TDGrassArea : TDGrassAreaK
	{
	}
}
