/*
 * The four modes that GameManager keeps in its Mode field.
 */
namespace ZigZagNyampoo.Manager
{
	public enum GameMode
	{
		Normal,
		Hard,
		VeryHard,
		SuperHard
	}
}
