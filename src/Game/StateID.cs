namespace SydaTia.Game
{
	/// <summary>
	/// The guest states of Man's state machine, one per *State class.
	/// </summary>
	public enum StateID
	{
		GoRoadEnterState,
		GoEachRestaurantEnterState,
		SeeIsSeatFullState,
		NoEatAwayState,
		GoSeatState,
		EatState,
		EatAwayState,
		PaySequenceState,
		PayingState,
		PayAwayState,
		RunAwayState,
	}
}
