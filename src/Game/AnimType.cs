// The one-shot animations AnimationManager plays.
namespace SydaTia.Game
{
	/// <summary>
	/// Each value is the index of its SkeletonGraphic among AnimationManager's children.
	/// </summary>
	public enum AnimType
	{
		BuildCook = 0,
	}
}
