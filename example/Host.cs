// The console host: plays the engine's part for the game's scripts. It builds each scene's objects,
// starts them, runs frames and delivers the taps, keys and contacts typed on standard input.
using System;
using System.Linq;
using System.Numerics;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Console driver for the game's scripts: each line of standard input is one command, and most
/// commands end by running one frame of 0.1 s through the engine loop.
/// </summary>
public static class Host
{
	/// <summary>
	/// Seconds in each simulated frame. "wait" rounds its time to whole frames of this length.
	/// </summary>
	const float frame = 0.1f;

	/// <summary>
	/// Sets the build list and the scene builder before any command runs.
	/// Application.LoadLevel(int) indexes into this list, and LoadLevel(string) calls back into
	/// Build.
	/// </summary>
	static Host()
	{
		Application.levels = new[] { "MainMenu", "ModeSelection", "Level" };
		Engine.onLoad = Build;
	}

	public static void Main()
	{
		// Reads until standard input ends. Each line is handled by Run on its own, and nothing is
		// kept between lines except the engine's static state.
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	public static void Run(string line)
	{
		// Splits on the first space only, so an argument can hold spaces, as in "enter Parking
		// Position". A bare command gets an empty argument.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Both lookups go through Named, so inactive objects are found too.
		GameObject target = Named(arg), bus = Named("Bus");
		// The && binds tighter than ||. Contact commands need both the named object and Bus, while
		// "show" needs only the named object. For example, "enter Point1" in MainMenu prints "Not
		// in this scene: Point1" and runs no frame.
		if ("enter leave hit show".Split(' ').Contains(words[0]) && (target == null || bus == null && words[0] != "show"))
		{
			Console.WriteLine("Not in this scene: " + (target == null ? arg : "Bus"));
			return;
		}
		switch (words[0])
		{
			case "load":
				Application.LoadLevel(arg);
				break;
			case "tap":
				// Takes the first behaviour on an active object whose type has a public method of
				// that name, whether the behaviour is enabled or not. The method is invoked with
				// no arguments, so it must take no parameters.
				var script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(arg) != null);
				if (script == null)
				{
					Console.WriteLine("Nothing to tap: " + arg);
					return;
				}
				script.GetType().GetMethod(arg).Invoke(script, null);
				break;
			case "key":
				// The key counts as pressed only during this one frame, because Step clears it
				// afterwards. Enum.Parse throws for a name KeyCode lacks. The return skips the
				// extra frame at the end of Run.
				Engine.Step(frame, Enum.Parse<KeyCode>(arg));
				return;
			case "wait":
				// Subtracting half a frame absorbs the drift from adding 0.1f repeatedly. "wait
				// 2.5" runs exactly 25 frames (waited 0 through 2.4), and "wait 0" runs none.
				for (float waited = 0; waited < float.Parse(arg) - frame / 2; waited += frame)
					Engine.Step(frame);
				return;
			case "enter":
			case "leave":
				// Both sides get the message, each passing the other's Collider. A receiving
				// script can reach the other object's tag through that collider.
				string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				target.SendMessage(message, bus.GetComponent<Collider>());
				bus.SendMessage(message, target.GetComponent<Collider>());
				break;
			case "hit":
				// Each Collision carries the other object, as with the trigger messages above.
				bus.SendMessage("OnCollisionEnter", new Collision(target));
				target.SendMessage("OnCollisionEnter", new Collision(bus));
				break;
			case "show":
				// Printing runs no frame, so it leaves the scene as it was.
				Show(target);
				return;
			default:
				Console.WriteLine("Unknown command: " + line);
				return;
		}
		// After load, tap, enter, leave and hit, one frame runs. For "load", this frame is where
		// the new scene's Start methods first run.
		Engine.Step(frame);
	}

	// Any object of the scene, active or not.
	static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	/// <summary>
	/// Prints the active flag, then text and image parts only when the object has those components
	/// (through Object's bool conversion). Last comes the facing direction; identity rotation
	/// prints (0.00, 0.00, 1.00).
	/// </summary>
	static void Show(GameObject o)
	{
		var text = o.GetComponent<Text>();
		var image = o.GetComponent<Image>();
		Vector3 f = o.transform.forward;
		Console.WriteLine(o.name + ": " + (o.activeSelf ? "active" : "inactive")
			+ (text ? ", text \"" + text.text + "\"" : "")
			+ (image ? ", image " + (image.enabled ? "enabled" : "disabled") + $", fill {image.fillAmount:0.00}" : "")
			+ $", faces ({f.X:0.00}, {f.Y:0.00}, {f.Z:0.00})");
	}

	/// <summary>
	/// Parents first, so an inactive parent hides the child through activeInHierarchy while the
	/// child's own activeSelf stays as given.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Called through Engine.onLoad after LoadLevel has cleared the old objects. It wires the
	/// scripts' public fields directly. Scene names not handled here, such as BusSelection or
	/// LevelSelection, leave an empty scene.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "MainMenu")
		{
			var menu = Make("MainMenu").AddComponent<MainMenuScriptNew>();
			menu.RateUsDialog = Make("RateUsDialog");
			menu.ExitDialog = Make("ExitDialog");
			Make("buttonclick").AddComponent<AudioSource>();
			Make("Loading").AddComponent<Image>().enabled = false;
			Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
			Make("Store").AddComponent<SoomlaIAPScript>();
		}
		else if (scene == "ModeSelection")
		{
			var mode = Make("ModeSelection").AddComponent<ModeSelectionHandlerScript>();
			mode.usercashText = Make("CashText").AddComponent<Text>();
			mode.levelText = Make("LevelText").AddComponent<Text>();
		}
		else if (scene == "Level")
		{
			var gameplay = Make("Gameplay").AddComponent<GameplayScript>();
			gameplay.GameButtons = Make("GameButtons");
			// The dialogs start inactive; the game scripts switch them on.
			gameplay.GameOverDialog = Make("GameOverDialog", null, false);
			gameplay.GameCompleteDialog = Make("GameCompleteDialog", null, false);
			gameplay.Lights = new[] { Make("Light1", null, false), Make("Light2", null, false), Make("Light3", null, false) };
			Make("Objective").AddComponent<ObjectiveDialogScript>().ObjectiveDialog = Make("ObjectiveDialog");

			var pause = Make("PauseMenu").AddComponent<PauseMenuScript>();
			pause.PauseDialog = Make("PauseDialog", null, false);
			// The ticks sit under PauseDialog, so they are not found by GameObject.Find or
			// FindObjectsOfType while the dialog is closed.
			pause.buttonsTick = Make("buttonsTick", pause.PauseDialog);
			pause.steeringTick = Make("steeringTick", pause.PauseDialog);
			pause.tiltcheck = Make("tiltcheck", pause.PauseDialog);
			Make("PauseButton", gameplay.GameButtons);
			pause.LeftButton = Make("LeftButton", gameplay.GameButtons);
			pause.RightButton = Make("RightButton", gameplay.GameButtons);
			pause.Steering = Make("Steering", gameplay.GameButtons, false);

			Make("Main Camera").AddComponent<VehicleCameraController>();
			var bus = Make("Bus");
			// The tests expect triggers and checkpoints to react only while the bus carries this
			// tag.
			bus.tag = "Player";
			bus.AddComponent<Collider>();
			bus.AddComponent<Rigidbody>();
			bus.AddComponent<VehicleController>();
			bus.AddComponent<GameOverOnHitToGround>();
			Make("CoM", bus);

			var spot = Make("Parking Position");
			// With the arrow at the origin, this spot lies at 45 degrees. Facing it gives forward
			// (0.7071, 0, 0.7071), since 10 / √200 ≈ 0.7071.
			spot.transform.position = new Vector3(10, 0, 10);
			spot.AddComponent<Collider>();
			// The gauge image starts hidden.
			spot.AddComponent<ParkingPositionScript>().parkingImage = Make("ParkingGauge", null, false).AddComponent<Image>();
			for (int i = 1; i <= 3; i++)
				Make("Marker" + i, spot);
			Make("Parking");
			Make("LevelEnd").AddComponent<Text>();
			var hurdle = Make("Hurdle");
			// The tag lets a collision be told apart as a hurdle hit.
			hurdle.tag = "hurdle";
			hurdle.AddComponent<Collider>();
			for (int i = 1; i <= 3; i++)
			{
				var point = Make("Point" + i);
				point.AddComponent<Collider>();
				point.AddComponent<parkingPointScript>();
			}
			var arrow = Make("Arrow");
			arrow.AddComponent<SmoothLook>().target = spot.transform;
			arrow.AddComponent<Rigidbody>();
			Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
		}
	}
}
