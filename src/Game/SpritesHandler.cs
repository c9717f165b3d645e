// The game's sprite handler, made by GameplayMgr.StartGame.
namespace SydaTia.Game
{
	public class SpritesHandler
	{
	}
}
