/*
 * Drives GameMenu through Example.BuildLevel and Run and compares the printed report. PlayerPrefs
 * and Time.timeScale are static and BuildLevel resets neither, so their values carry between
 * facts.
 */
using UnityEngine;
using Xunit;
using static Example;

public class GameMenuTests {

	[Fact]
	public void LevelStart(){
		// The scale is left at 0, so the expected "time 1" shows the menu restoring it.
		Time.timeScale = 0f;
		BuildLevel(1, true);
		Assert.Equal("Tutorial, time 1, level 1: tutorPanel userPanel\n", Run("Escape"));
		Assert.Equal("Normal, time 1, level 1: gamePanel userPanel\n", Run("OnBack"));
	}

	[Fact]
	public void PauseAndResume(){
		BuildLevel(1);
		// Resuming is expected to bring back 0.5, not 1.
		Time.timeScale = 0.5f;
		Assert.Equal("Pause, time 0, level 1: pausePanel\n", Run("Escape"));
		Assert.True(MApplication.instance.pause);
		Assert.Equal("Normal, time 0.5, level 1: gamePanel userPanel\n", Run("Escape"));
		Assert.False(MApplication.instance.pause);
	}

	[Fact]
	public void Win(){
		BuildLevel(1);
		menu.OnEnd(120, 2);
		Run("OnPause");
		Assert.Equal("Complete, time 0, level 1: endPanel starsContainer nextLevelButton\nComplete, score 120, stars filled filled empty, saved 2, next open 1\n", Run("OnBack"));
		BuildLevel(1);
		// Five stars are expected to be stored as 3.
		Assert.Contains("saved 3", Run("OnEnd 0 5"));
	}

	[Fact]
	public void LossAndLastLevel(){
		BuildLevel(2);
		Assert.Equal("Complete, time 0, level 2: endPanel\nFailed, score hidden, stars empty empty empty, saved 0, next open 0\n", Run("OnEnd false"));
		BuildLevel(3);
		// Level 3 is the last level, so no next button is expected and OnNextLevel loads nothing.
		Assert.DoesNotContain("nextLevelButton", Run("OnEnd 50"));
		Assert.DoesNotContain("loaded", Run("OnNextLevel"));
	}

	[Fact]
	public void Navigation(){
		BuildLevel(2);
		Assert.StartsWith("Level 2 loaded", Run("OnRestart"));
		Assert.StartsWith("Level 3 loaded", Run("OnNextLevel"));
		Run("OnEnd false");
		// Run does not rebuild scene 0, so the report shows the old menu's state.
		Assert.Equal("Level 0 loaded\nLoading, time 0, level 0: loadingPanel\n", Run("Escape"));
	}

	[Fact]
	public void DebugKeys(){
		foreach(bool debug in new[]{ false, true }){
			BuildLevel(1, false, debug);
			Assert.Equal(debug, Run("F1").Contains("nextLevelButton"));
			BuildLevel(1, false, debug);
			Assert.Equal(debug, Run("F2").Contains("endPanel\n"));
		}
	}
}
