namespace SydaTia.Game
{
	/// <summary>
	/// The one-shot animations AnimationManager plays. Each value is the index of its SkeletonGraphic
	/// among AnimationManager's children.
	/// </summary>
	public enum AnimType
	{
		BuildCook = 0,
	}
}
