// The scroll-page contract BaseScrollViewPage implements.
namespace SydaTia.Game
{
	public interface IScrollViewAdpter<T>
	{
	}
}
