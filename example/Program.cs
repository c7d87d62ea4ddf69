// Does Unity's part for the game's scripts: builds the scene, runs the frames and turns typed lines
// into a player's taps and keys and the services' events. One command a line; see README.md.
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Only the public instance fields NGUIManager declares itself; Build fills each GameObject or
	/// Component one with a fresh object named after the field, and Status lists the GameObject
	/// ones whose object is active as the shown screens.
	/// </summary>
	static readonly FieldInfo[] fields = typeof(NGUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

	// The objects and settings that the game's Unity scene holds.
	public static void Build(bool deleteAll = false)
	{
		var scene = new GameObject("Scene");
		// Kept inactive while it is filled, so no Awake or OnEnable runs before every field is
		// set; the SetActive(true) at the end wakes the components in the order they were added.
		scene.SetActive(false);
		var ui = scene.AddComponent<NGUIManager>();
		ui.DeleteAll = deleteAll;
		foreach (var f in fields)
			if (f.FieldType == typeof(GameObject)) f.SetValue(ui, new GameObject(f.Name));
			else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(ui, new GameObject(f.Name).AddComponent(f.FieldType));
		ui.trucks = new GameObject[5];
		ui.unlockTrucks = new GameObject[5];
		var level = scene.AddComponent<LevelManager>();
		level.players = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			(ui.trucks[i] = new GameObject("truck" + i)).AddComponent<UISprite>();
			ui.unlockTrucks[i] = new GameObject("unlockTruck" + i);
			var template = level.players[i] = new GameObject("player" + i);
			// Templates stay inactive and never run themselves; LevelManager copies the one at
			// Preferences.playerIndex when a run starts, and only the copy is activated.
			template.SetActive(false);
			var player = template.AddComponent<Player>();
			player.controller = template.AddComponent<CharacterController>();
			player.animationObject = new GameObject("animation" + i);
			player.animationObject.transform.parent = template.transform;
			player.animationObject.AddComponent<Animation>();
			player.CheckTime = 30;
		}
		var np = scene.AddComponent<NextPeerManager>();
		np.FLURRY_API = "flurry-key";
		np.NEXTPEER_ID = "nextpeer-key";
		np.NEXTPEER_Tournament = "tournament";
		scene.AddComponent<Main>();
		scene.AddComponent<Preferences>();
		scene.AddComponent<InputManager>();
		scene.AddComponent<SoundManager>().Menu = scene.AddComponent<AudioSource>();
		scene.SetActive(true);
	}

	public static void Frames(int count)
	{
		// Each frame counts as 0.1 seconds, so 10 frames play one second of game time.
		for (int i = 0; i < count; i++) Host.Frame(0.1f);
	}

	// Main's state, the level state, the active screens, the labels, the fuel bar, the music and the runner.
	public static string Status()
	{
		var ui = NGUIManager.Instance;
		var shown = fields.Where(f => f.GetValue(ui) is GameObject g && g.activeSelf).Select(f => f.Name);
		var music = SoundManager.Instance.Menu;
		var status = $"[{Main.Instance.mainstate} {LevelManager.Instance.levelstate}] {string.Join(" ", shown)} | hud {ui.gameScore_HUD.text} "
			+ $"fuel {ui.fuelBar.sliderValue:0.00} | gameover {ui.gameScore_gameover.text}/{ui.totalScore_gameover.text} "
			+ $"| selection truck {Preferences.Instance.truckIndex} total {ui.totalScore_selection.text} | music {(music.mute ? "muted" : "on")} {music.volume}";
		var p = Player.Instance;
		if (p != null)
			status += $" | runner coins {p.Coins} fuel {p.CheckTime:0.00} x {p.transform.position.x:0.00} y {p.transform.position.y:0.00} "
				+ $"turn {p.transform.localRotation.eulerAngles.y:0.0}" + (p.isShove ? " shove" : "");
		return status;
	}
}

static class Program
{
	static void Main()
	{
		// Fixes the culture so that tilt values parse, and Status prints numbers, with a dot as
		// the decimal mark on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build();
		Scene.Frames(1);
		Console.WriteLine(Scene.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A command's arguments must be present and well formed: a missing or unparsable one
			// throws out of Main.
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			switch (word[0])
			{
				case "frames": Scene.Frames(int.Parse(word[1])); break;
				// For example "key RightArrow 3" holds the key for the next three frames and plays
				// them, so GetKey is true in each and GetKeyDown only in the first.
				case "key": Input.Hold(Enum.Parse<KeyCode>(word[1]), int.Parse(word[2])); Scene.Frames(int.Parse(word[2])); break;
				case "tilt": Input.acceleration.x = float.Parse(word[1]); break;
				case "player":
					if (Player.Instance != null) Player.Instance.SendMessage(word[1]);
					else Console.WriteLine("no running player");
					break;
				case "np":
					// Each np word raises its event only if something has subscribed; a frame runs
					// either way.
					if (word[1] == "start") Nextpeer.DidTournamentStartWithDetails?.Invoke(new NPTournamentStartDataContainer());
					if (word[1] == "end") Nextpeer.DidTournamentEnd?.Invoke();
					if (word[1] == "disappear") Nextpeer.DashboardDidDisappear?.Invoke();
					if (word[1] == "return") Nextpeer.DashboardDidReturnToGame?.Invoke();
					Scene.Frames(1);
					break;
				// These three only change settings and run no frame; their effect shows at the
				// next command that plays one.
				case "platform": Application.platform = Enum.Parse<RuntimePlatform>(word[1]); break;
				case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
				case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
				// Any other word is taken as an NGUIManager handler name such as MainMenu_Play; a
				// name with no receiver is only logged.
				default: NGUIManager.Instance.SendMessage(word[0]); Scene.Frames(1); break;
			}
			Console.WriteLine(Scene.Status());
		}
	}
}
