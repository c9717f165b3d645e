/*
 * Declares a grass-area row type that adds nothing to TDGrassArea.
 */
namespace SydaTia.Game
{
	public class TDGrassAreaJ : TDGrassArea
	{
	}
}
