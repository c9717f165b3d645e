// The chef-management contract CookManager implements.
namespace SydaTia.Game
{
	public interface ICookManager
	{
	}
}
