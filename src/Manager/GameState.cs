/*
 * The game's states, declared as names only, with no values.
 */
namespace ZigZagNyampoo.Manager
{
	public enum GameState
	{
		StartAnimation,
		Start,
		Ready,
		Play,
		Pause,
		Fall,
		Failure,
		Clear
	}
}
