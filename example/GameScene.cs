/*
 * Builds the Game scene in code, wiring objects to the controllers' public fields as the editor
 * would. GameController gets a container holding a start floor, and a FloorCreater that holds a
 * prefab of each floor type and of the goal. It also gets a camera with a ready path that is
 * handed the player, trigger boxes around the course, and the GUI and dialog objects. Floor, Goal,
 * Body and Trigger build the pieces. Dialog makes a prefab whose buttons are named after their
 * handlers, using the Ui, Image and Button helpers of Scenes.cs.
 */
using UnityEngine;
using UnityEngine.UI;
using ZigZagNyampoo.Scene.Game;
using ZigZagNyampoo.Scene.Game.Dialog;
using Game = ZigZagNyampoo.Scene.Game;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// The player stands at the origin; the course scrolls towards -z past the FallFloor's
		/// back face, behind which floors drop into the Hole.
		/// </summary>
		static void BuildGame()
		{
			// Script makes a new object with the component and fills its empty public Sprite
			// fields, so the controller has placeholders from the start.
			var controller = Script<Game.GameController>("GameController");
			var container = new GameObject("FloorContainer");
			container.AddComponent<FloorContainer>();
			controller.FloorContainer = container;
			// The start floor is placed directly in the scene under the container, unlike the
			// other floors, which are prefabs for FloorCreater.
			Floor("StartFloor", FloorType.Normal).transform.parent = container.transform;

			var creater = Script<FloorCreater>("FloorCreater");
			creater.FloorContainer = container;
			// Each floor prefab comes from Floor, so it carries the Floor script with its type and
			// the five face children.
			creater.FloorNormal = Engine.Prefab(Floor("FloorNormal", FloorType.Normal));
			creater.FloorSlow = Engine.Prefab(Floor("FloorSlow", FloorType.Slow));
			creater.FloorFlast = Engine.Prefab(Floor("FloorFast", FloorType.Fast));
			creater.FloorRandom = Engine.Prefab(Floor("FloorRandom", FloorType.Random));
			creater.FloorGoal = Engine.Prefab(Goal());
			controller.FloorCreaterObject = creater;

			var player = Body("Player", typeof(Player));
			// The tag lets other scripts tell the player body apart from floors, which carry the
			// Floor tag.
			player.tag = "Player";

			var camera = new GameObject("GameCamera", typeof(Camera));
			var path = camera.AddComponent<iTweenPath>();
			path.pathName = "ReadyPath";
			// Three nodes of the path named ReadyPath: starting 12 up at z -12, swinging out to x
			// 6, and ending 6 up at z -6.
			path.nodes.AddRange(new[] { new Vector3(0, 12, -12), new Vector3(6, 9, -9), new Vector3(0, 6, -6) });
			controller.GameCameraObject = camera.AddComponent<GameCamera>();
			controller.GameCameraObject.Player = player;
			new GameObject("SkyCamera", typeof(Camera), typeof(SkyCamera));
			new GameObject("Backgound").AddComponent<Backgound>().CameraTarget = camera;
			// A box 300 deep centred at z 148.5 spans z -1.5 to 298.5, so its back face sits at
			// -1.5, just behind the player at the origin; the 600 width spans x -300 to 300.
			Trigger("FallFloor", typeof(FallFloor), new Vector3(0, 0, 148.5f), new Vector3(600, 4, 300));
			// The slab 0.4 deep centred at z -0.8 spans z -1.0 to -0.6, between the player and
			// FallFloor's back face at -1.5.
			Trigger("PassFloor", typeof(PassFloor), new Vector3(0, 0, -0.8f), new Vector3(600, 4, 0.4f));
			// Centred 20 below the origin and 20 tall, the Hole spans y -30 to -10, under the
			// whole course.
			Trigger("Hole", typeof(Hole), new Vector3(0, -20, 0), new Vector3(600, 20, 600));

			var gui = Script<Game.GUIController>("GUIController");
			gui.Container = Ui("Container", null, 1080, CanvasHeight);
			// The stage text sits 100 below the canvas's top centre; on a 1080 by 1920 screen
			// CanvasHeight is 1920, so y is 860.
			gui.TextStage = Ui("TextStage", gui.Container, 300, 120, 0, CanvasHeight / 2 - 100);
			gui.TextStage.AddComponent<Text>();
			// The debug speed text sits 120 below the stage text and starts hidden.
			controller.TextDebugSpeed = Inactive(Ui("TextDebugSpeed", gui.Container, 300, 120, 0, CanvasHeight / 2 - 220));
			controller.TextDebugSpeed.AddComponent<Text>();
			Script<Game.InputController>("InputController");
			// Each handler gets a button named after it, so OnClickResume becomes ButtonResume.
			controller.PauseDialog = Dialog<PauseDialog>("PauseDialog", "OnClickResume", "OnClickTop");
			controller.FailureDialog = Dialog<FailureDialog>("FailureDialog", "OnClickRetry", "OnClickTop", "OnClickFacebook", "OnClickTwitter");
		}

		/// <summary>
		/// The debug player on a 10 by 10 floor.
		/// </summary>
		static void BuildTestPlayer()
		{
			var floor = new GameObject("Floor", typeof(BoxCollider));
			floor.tag = "Floor";
			floor.transform.localScale = new Vector3(10, 1, 10);
			Body("TestPlayer", typeof(TestPlayer));
		}

		/// <summary>
		/// A 1 by 1 floor whose top is at y 0.5, with the faces that the scripts switch.
		/// </summary>
		static GameObject Floor(string name, FloorType type)
		{
			var floor = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody));
			floor.tag = "Floor";
			// Kinematic, so physics does not push the floor; only scripts move it.
			floor.GetComponent<Rigidbody>().isKinematic = true;
			floor.AddComponent<Floor>().Type = type;
			foreach (var face in new[] { "Left", "Right", "Top", "BackLeft", "BackRight" }) {
				var part = new GameObject(face);
				part.transform.parent = floor.transform;
				// Left, Right and Top start active, while BackLeft and BackRight start inactive
				// for the scripts to switch on.
				part.SetActive(!face.StartsWith("Back"));
			}
			return floor;
		}

		/// <summary>
		/// Three floors wide, with a slightly smaller clear line, so that the player leaves the
		/// line while still on the goal.
		/// </summary>
		static GameObject Goal()
		{
			var goal = new GameObject("FloorGoal", typeof(BoxCollider), typeof(Rigidbody));
			goal.tag = "Floor";
			// Scaled 3 on every axis, so the goal covers three floors in width and depth.
			goal.transform.localScale = new Vector3(3, 1, 3);
			goal.GetComponent<Rigidbody>().isKinematic = true;
			foreach (var face in new[] { "Left", "Right", "Top" }) {
				new GameObject(face).transform.parent = goal.transform;
			}
			// The clear line's trigger is 2.4 on x and z, under the goal's 3, so the player can
			// leave it while still standing on the goal.
			Trigger("ClearLine", typeof(ClearLine), Vector3.zero, new Vector3(2.4f, 2, 2.4f)).transform.parent = goal.transform;
			return goal;
		}

		/// <summary>
		/// A character standing on the floor at the origin.
		/// </summary>
		static GameObject Body(string name, System.Type script)
		{
			var body = new GameObject(name, typeof(CapsuleCollider), typeof(Rigidbody), typeof(Animator), script);
			var capsule = body.GetComponent<CapsuleCollider>();
			// A height-1 capsule centred at 0.5 has its bottom at local y 0. Placing the body at y
			// 0.5 puts that bottom on the top of a unit floor at the origin.
			capsule.center = new Vector3(0, 0.5f, 0);
			capsule.radius = 0.3f;
			capsule.height = 1;
			body.transform.position = new Vector3(0, 0.5f, 0);
			return body;
		}

		static GameObject Trigger(string name, System.Type script, Vector3 position, Vector3 size)
		{
			var trigger = new GameObject(name, typeof(BoxCollider), script);
			// As a trigger the box reports overlaps but does not block bodies.
			trigger.GetComponent<BoxCollider>().isTrigger = true;
			trigger.GetComponent<BoxCollider>().size = size;
			trigger.transform.position = position;
			return trigger;
		}

		static GameObject Dialog<T>(string name, params string[] handlers) where T : Component
		{
			// The dialog root is a 1000 by 1200 panel whose image sprite carries the dialog's
			// name.
			var root = Image(Ui(name, null, 1000, 1200), name);
			var dialog = root.AddComponent<T>();
			foreach (var handler in handlers) {
				// Each button is wired to the dialog component T on the same root, so OnClickRetry
				// becomes ButtonRetry calling OnClickRetry.
				Button(handler.Replace("OnClick", "Button"), root, dialog, handler);
			}
			return Engine.Prefab(root);
		}
	}
}
