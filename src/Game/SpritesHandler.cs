namespace SydaTia.Game
{
	/// <summary>
	/// The game's sprite handler, made by GameplayMgr.StartGame.
	/// </summary>
	public class SpritesHandler
	{
	}
}
