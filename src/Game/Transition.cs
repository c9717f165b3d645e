// The moves between guest states in Man's state machine.
namespace SydaTia.Game
{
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
