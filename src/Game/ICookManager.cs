namespace SydaTia.Game
{
	/// <summary>
	/// The chef-management contract CookManager implements.
	/// </summary>
	public interface ICookManager
	{
	}
}
