using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's colour module, started by InitModuleNode.
	/// </summary>
	public class ColorModule : TSingleton<ColorModule>
	{
		// The food colours are read from TDColorConfigTable, loaded with the other tables, so
		// there is nothing more to prepare.
		public void Init()
		{
		}
	}
}
