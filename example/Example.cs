// Does the engine's part for GameMenu in a game of three levels.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	public static GameMenu menu;
	static GameObject[] panels;

	/// <summary>
	/// Each call makes a new unnamed GameObject holding one T.
	/// </summary>
	static T Add<T>() where T : Component, new() => new GameObject("").AddComponent<T>();

	public static void BuildLevel(int level, bool tutorial = false, bool debug = false){
		// Scene 0 is the menu and scenes 1 to 3 are the levels.
		Application.levelCount = 4;
		Application.loadedLevel = level;
		// Coroutines from an earlier menu must not resume against the new one.
		MonoBehaviour.routines.Clear();
		menu = Add<GameMenu>();
		menu.tutorial = tutorial;
		menu.debug = debug;
		// Each name must match a public GameMenu field; an unknown name makes GetField return null
		// and SetValue throw.
		panels = "tutorPanel gamePanel pausePanel endPanel userPanel loadingPanel starsContainer nextLevelButton".Split(' ').Select(name => new GameObject(name)).ToArray();
		foreach(GameObject panel in panels){
			panel.SetActive("gamePanel userPanel".Contains(panel.name));
			typeof(GameMenu).GetField(panel.name).SetValue(menu, panel);
		}
		menu.finalLabel = Add<Text>();
		menu.scoresLabel = Add<Text>();
		menu.scoresLabel.transform.parent = new GameObject("").transform;
		menu.stars = new[]{ Add<Image>(), Add<Image>(), Add<Image>() };
		menu.empty = new Sprite();
		menu.fill = new Sprite();
		// These wake first so their static instances exist before the menu's Awake and Start.
		Add<MApplication>().SendMessage("Awake");
		Add<AdsManager>().SendMessage("Awake");
		menu.SendMessage("Awake");
		menu.SendMessage("Start");
	}

	// Runs a key or a GameMenu call, plays frames, says what shows.
	public static string Run(string line){
		var words = line.Split(' ');
		// A KeyCode name is held in Input.down for one Update, then cleared.
		if(Enum.TryParse(line, out Input.down)){
			menu.SendMessage("Update");
			Input.down = KeyCode.None;
		}else if(line != ""){
			// Arguments parse as bool or else as int, so "OnEnd 0 5" calls OnEnd(0, 5).
			var values = words.Skip(1).Select(word => bool.TryParse(word, out bool won) ? won : (object)int.Parse(word)).ToArray();
			typeof(GameMenu).InvokeMember(words[0], System.Reflection.BindingFlags.InvokeMethod, null, menu, values);
		}
		// The clock moves endDelay + 1 seconds times Time.timeScale, so at scale 0 no coroutine
		// resumes.
		MonoBehaviour.PlayFrame(menu.endDelay + 1f);
		int level = Application.loadedLevel;
		string shown = "";
		// LoadLevel only raises this flag; a level above 0 is rebuilt with the same flags, while
		// scene 0 is not.
		if(Application.isLoadingLevel){
			Application.isLoadingLevel = false;
			shown = $"Level {level} loaded\n";
			if(level > 0){ BuildLevel(level, menu.tutorial, menu.debug); }
		}
		shown += $"{menu.state}, time {Time.timeScale}, level {level}: {string.Join(" ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name))}\n";
		if(menu.endPanel.activeSelf){
			// A star shows as filled only when its sprite is menu.fill; unset keys read 0.
			shown += $"{menu.finalLabel.text}, score {(menu.scoresLabel.transform.parent.gameObject.activeSelf ? menu.scoresLabel.text : "hidden")}, stars {string.Join(" ", menu.stars.Select(star => star.sprite == menu.fill ? "filled" : "empty"))}, saved {PlayerPrefs.GetInt("Level" + level + "Progress")}, next open {PlayerPrefs.GetInt("Level" + (level + 1) + "Status")}\n";
		}
		return shown;
	}

	static void Main(string[] args){
		BuildLevel(1, args.Contains("tutorial"), args.Contains("debug"));
		// The first pass runs an empty line, which only plays a frame.
		for(string line = ""; line != null && Application.loadedLevel > 0; line = Console.ReadLine()){ Console.Write(Run(line)); }
	}
}
