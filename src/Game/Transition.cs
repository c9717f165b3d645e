namespace SydaTia.Game
{
	/// <summary>
	/// The moves between guest states in Man's state machine.
	/// </summary>
	public enum Transition
	{
		Arrive,
		NoEatAway,
		FullMen,
		NotFullMen,
		EatOut,
		Run,
	}
}
