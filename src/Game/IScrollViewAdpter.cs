namespace SydaTia.Game
{
	/// <summary>
	/// The scroll-page contract BaseScrollViewPage implements.
	/// </summary>
	public interface IScrollViewAdpter<T>
	{
	}
}
