/*
 * Maps levels to scene indices and stores each level's lock state (1 open, 0 closed) and star
 * count in PlayerPrefs under "Level" + n + "Status" and "Level" + n + "Progress".
 */
using UnityEngine;

/// <summary>
/// Scene 0 is the menu, scenes 1 to LevelsCount the levels.
/// </summary>
public static class LevelsInfo {
	public static bool HasLevels = true, UseStars = true;
	public static int LevelsCount{ get{ return Application.levelCount - 1; } }
	public static int GetCurrentLevel(){ return Application.loadedLevel; }
	public static void LoadLevel(int level){ Application.LoadLevel(level); }
	public static void SetStatus(int level, bool open){ PlayerPrefs.SetInt("Level" + level + "Status", open ? 1 : 0); }
	public static void SetProgress(int level, int stars){ PlayerPrefs.SetInt("Level" + level + "Progress", stars); }
}
