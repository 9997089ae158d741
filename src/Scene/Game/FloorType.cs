/*
 * Floor kinds; Floor in GameScene.cs sets one on each floor's script.
 */
namespace ZigZagNyampoo.Scene.Game
{
	public enum FloorType
	{
		Normal,
		Slow,
		Fast,
		Random
	}
}
