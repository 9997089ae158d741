/*
 * Plays stage 1 of normal mode through the menus, stepping frames to check the start animation,
 * turns, speed changes, falling floors, the goal, clearing, failing and pausing. Play enters the
 * stage, optionally with a debug speed. RunCourse then steps one frame at a time, tapping when the
 * course has moved far enough for the next corner and keeping each speed it sees. Course returns
 * FloorContainer, whose z position falls as the player runs and which the tests read as progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Example.Host;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Scene.Game;

namespace Tests
{
	public class GameTests : HostTest
	{
		/// <summary>
		/// Stage 1 of the normal mode through the menus; speed is the debug speed field.
		/// </summary>
		static GameController Play(string speed = "")
		{
			// With the default empty speed, the first test expects TextDebugSpeed to read 1.8.
			Run("click ButtonStart", "click ButtonNormal", "type DebugInputSpeed " + speed, "click StageButton1", "click ButtonStart");
			return GameController.GetGameController();
		}

		static Transform Course()
		{
			return GameObject.Find("FloorContainer").transform;
		}

		/// <summary>
		/// Runs the stage, tapping as the player reaches each of the first corners of the course,
		/// after 81, 85 and 89 floors; returns the speeds that it ran at.
		/// </summary>
		static float[] RunCourse(GameController game, int corners)
		{
			var course = Course();
			// Each floor moves the course Mathf.Sqrt(0.5) ≈ 0.707 in z, so the first corner is
			// tapped at z ≤ -81 × 0.707 ≈ -57.3 and the second at about -60.1.
			var ends = new[] { 81, 85, 89 };
			var speeds = new System.Collections.Generic.List<float>();
			// Stops once the controller or the Player is gone, or after 6000 frames as a bound.
			for (int turned = 0, frame = 0; game != null && GameObject.Find("Player") != null && frame < 6000; frame++) {
				bool turn = turned < corners && -course.position.z >= ends[turned] * Mathf.Sqrt(0.5f);
				turned += turn ? 1 : 0;
				Run(turn ? "tap" : "wait 0");
				// Each speed is kept once, in the order it first appears.
				if (game != null && !speeds.Contains(game.Speed)) {
					speeds.Add(game.Speed);
				}
			}
			return speeds.ToArray();
		}

		[Fact]
		public void AStageStartsWithItsCourseACameraFlightAndMusic()
		{
			var game = Play();
			Run("wait 0.1");
			Assert.Equal(GameState.StartAnimation, game.State);
			Assert.Equal(1 + 81, Course().Cast<Transform>().Count());
			// The camera starts at (0, 12, -12) and after 2 s is at (0, 6, -6), with its
			// GameCamera component removed.
			Assert.Equal(new Vector3(0, 12, -12).ToString(), GameObject.Find("GameCamera").transform.position.ToString());
			var printed = Printed();
			Assert.Contains("[speaker] play se_select_gamestart", printed);
			// The music is one of bgm_game_1 to bgm_game_6.
			Assert.Matches("play bgm_game_[1-6] \\(loop\\)", printed);
			Assert.Equal("1", Find<UnityEngine.UI.Text>("TextStage").text);
			Assert.Equal("1.8", Find<UnityEngine.UI.Text>("TextDebugSpeed").text);

			Run("wait 2");
			Assert.Equal(GameState.Ready, game.State);
			Assert.Equal(new Vector3(0, 6, -6).ToString(), GameObject.Find("GameCamera").transform.position.ToString());
			Assert.Null(Find<GameCamera>("GameCamera"));
		}

		[Fact]
		public void TapsRunAndTurnThePlayerAndFloorsChangeTheSpeed()
		{
			var game = Play("3");
			Run("wait 2.5", "tap", "wait 1");
			Assert.Equal(GameState.Play, game.State);
			var player = GameObject.Find("Player").transform;
			Assert.Equal(45, player.eulerAngles.y);
			// At speed 3, one second after the first tap the player is near x = 3 and the course
			// near z = -3.
			Assert.InRange(player.position.x, 2.9f, 3.1f);
			Assert.InRange(Course().position.z, -3.1f, -2.9f);

			// The yaw turns from 45 to -45 by the fourth tap in all, and only the fifth tap plays
			// se_game_noise.
			Run("tap", "tap", "tap");
			Assert.Equal(-45, player.eulerAngles.y);
			Assert.DoesNotContain("se_game_noise", Printed());
			Run("tap");
			Assert.Contains("[speaker] play se_game_noise", Printed());

			var speeds = RunCourse(game, 3);
			var printed = Printed();
			// After the corners the speed goes from 3 to 1.8, then to 4.5, with a down and an up
			// sound.
			Assert.Equal(3, speeds[0]);
			Assert.Equal(1.8f, speeds[1], 3);
			Assert.Equal(4.5f, speeds[2], 3);
			Assert.Contains("[speaker] play se_game_speed_down", printed);
			Assert.Contains("[speaker] play se_game_speed_up", printed);
		}

		[Fact]
		public void FloorsBehindFallAndTheNextBatchEndsWithTheGoal()
		{
			var game = Play("6");
			Run("wait 2.5", "tap", "wait 2");
			var fallen = Course().Cast<Transform>().Where(floor => floor.position.y < 0).ToList();
			Assert.NotEmpty(fallen);
			// Only floors already behind the player, below z = -1.5, have fallen, and each falls
			// under physics.
			Assert.All(fallen, floor => Assert.True(floor.position.z < -1.5f));
			Assert.All(fallen, floor => Assert.False(floor.GetComponent<Rigidbody>().isKinematic));
			Assert.DoesNotContain("Created Goal Floor!", Printed());

			Run("wait 2");
			// Removed floors bring the count under 83, while the goal floor comes only in a later
			// batch.
			Assert.True(Course().Cast<Transform>().Count() < 83);
			Run("wait 3.5");
			Assert.Contains("Created Goal Floor!", Printed());
			Assert.Equal("FloorGoal(Clone)", Course().Cast<Transform>().Last().name);
		}

		[Fact]
		public void LeavingTheClearLineSavesTheClearOnceAndOpensTheClearScene()
		{
			var game = Play();
			Run("wait 2.5", "tap");
			RunCourse(game, 3);
			Assert.NotNull(GameObject.Find("ButtonNext"));
			Assert.True(PlayerPrefsManager.ClearedStageNormal[0]);
			// A cleared stage 1 opens stages up to 4 and sends a clear count of 1.
			Assert.Equal(1, PlayerPrefsManager.ClearedStageCountNormal);
			Assert.Equal(4, PlayerPrefsManager.MaxStageEnableNormal);
			Assert.Contains("[lobi] ranking count_clear: 1", Printed());

			Run("load StageSelect", "screen");
			Assert.Contains("StageButton4: sprite Background, pressable", Printed());
			Run("click StageButton1", "wait 2.5", "tap");
			RunCourse(GameController.GetGameController(), 3);
			Assert.NotNull(GameObject.Find("ButtonNext"));
			// Clearing stage 1 a second time leaves the count at 1.
			Assert.Equal(1, PlayerPrefsManager.ClearedStageCountNormal);
		}

		[Fact]
		public void MissingATurnDropsThePlayerIntoTheFailureDialog()
		{
			// At speed 10, with no taps at the corners, the player falls off the course.
			var game = Play("10");
			Run("wait 2.5", "tap");
			RunCourse(game, 0);
			Assert.Equal(GameState.Failure, game.State);
			var printed = Printed();
			Assert.Contains("[speaker] play se_game_falling", printed);
			Assert.Contains("[speaker] play se_result_fail", printed);
			Assert.Contains("[analytics] ゲームオーバー", printed);
			Assert.NotNull(GameObject.Find("FailureDialog(Clone)"));
			// The result ad shows after 1.1 more seconds.
			Run("wait 1.1");
			Assert.Contains("[phone] showResultAD()", Printed());

			Run("click ButtonFacebook", "click ButtonTwitter");
			printed = Printed();
			Assert.Contains("shareFacebook(ムズい。。ↀωↀ… ふつうの1面をクリアできず！ #激ムズジグザグにゃんぷー, http://app.example/download)", printed);
			Assert.Contains("shareTwitter(ムズい。。ↀωↀ… ふつうの1面をクリアできず！", printed);
			Run("click ButtonRetry");
			Assert.Equal(GameState.StartAnimation, GameController.GetGameController().State);
			Assert.Null(GameObject.Find("FailureDialog(Clone)"));
			Run("wait 2.5", "tap");
			RunCourse(GameController.GetGameController(), 0);
			Run("wait 1", "click ButtonTop");
			Assert.NotNull(GameObject.Find("ButtonStart"));
		}

		[Fact]
		public void TheBackKeyOrTheBackgroundPausesUntilResume()
		{
			var game = Play("3");
			Run("wait 2.5", "tap", "wait 1", "back", "wait 1");
			Assert.Equal(GameState.Pause, game.State);
			// Pausing sets Time.timeScale to 0, and ButtonTop sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			var z = Course().position.z;
			Run("click ButtonResume", "wait 1");
			Assert.Equal(GameState.Play, game.State);
			Assert.Null(GameObject.Find("PauseDialog(Clone)"));
			// At speed 3 the course moves more than 2.9 in the second after resuming.
			Assert.True(Course().position.z < z - 2.9f);

			// Sending the app to the background pauses like the back key.
			Run("pause");
			Assert.Equal(GameState.Pause, game.State);
			Assert.NotNull(GameObject.Find("PauseDialog(Clone)"));
			Run("click ButtonTop");
			Assert.Equal(1, Time.timeScale);
			Assert.NotNull(GameObject.Find("ButtonStart"));
		}

		[Fact]
		public void TheTestPlayerWalksWithTheAxesAndFallsOffTheFloor()
		{
			Run("load TestPlayer", "axis 1 0", "wait 1");
			var player = GameObject.Find("TestPlayer");
			// With axis (1, 0) the test player walks about 1 unit in one second and stands at y =
			// 0.5, then falls below 0 after 5 more seconds.
			Assert.InRange(player.transform.position.x, 0.9f, 1.1f);
			Assert.Equal(0.5f, player.transform.position.y, 3);

			Run("wait 5");
			Assert.True(player.transform.position.y < 0);
		}
	}
}
