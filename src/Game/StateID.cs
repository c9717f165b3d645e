// The guest states of Man's state machine, one per *State class.
namespace SydaTia.Game
{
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
