/*
 * Runs the in-level menu as a small state machine. Escape pauses, resumes or returns to the menu
 * depending on the current state. The OnEnd overloads store the results and start a delayed
 * coroutine that shows the end panel, freezes time, and unlocks the next level or saves stars. The
 * state, the score, the progress and the saved time scale are shared between these methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameMenu : MonoBehaviour {
	
	public enum State{Tutorial, Normal, Pause, Complete, Loading}
	
	/// <summary>
	/// Assigned in Awake so other scripts can reach the menu, and the latest instance to wake
	/// replaces any earlier one.
	/// </summary>
	public static GameMenu Instance;
	
	public GameObject tutorPanel;
	public GameObject gamePanel;
	public GameObject pausePanel;
	public GameObject endPanel;
	public GameObject userPanel;
	public GameObject loadingPanel;
	
	
	public Text finalLabel;
	public string winMessage = "Complete";
	public string lostMessage = "Failed";
	
	public GameObject starsContainer;
	public GameObject nextLevelButton;
	public Image[] stars;
	
	public Sprite empty;
	public Sprite fill;
	
	public Text scoresLabel;
	
	/// <summary>
	/// A score of -1 hides the score row on the end panel, and progress is the number of stars to
	/// fill.
	/// </summary>
	int scores = 0, progress = 0;
	 
	public float endDelay = 3f;
	 
	public bool tutorial;
	public bool debug;
	 
	public State state;
	
	/// <summary>
	/// Holds the time scale from before the pause, so OnBack restores that value instead of forcing
	/// 1.
	/// </summary>
	float tScale = 1f;
	
	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		if(tutorial){
			state = State.Tutorial;
			tutorPanel.SetActive(true);
			gamePanel.SetActive(false);
		}else{
			state = State.Normal;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch(state){
				case State.Pause:
					OnBack();
					break;
				case State.Normal:
					OnPause();
					break;
				case State.Complete:
					OnMenu();
					break;
			}
		}
		
		if(debug){
			if(Input.GetKeyDown(KeyCode.F1)){
				OnEnd(true);
			}
			
			if(Input.GetKeyDown(KeyCode.F2)){
				OnEnd(false);
			}
		}
	}
	
	bool isLastLevel{
		// True when the current level number equals LevelsCount.
		get{ return LevelsInfo.GetCurrentLevel() == LevelsInfo.LevelsCount; }
	}
	
	
	public void OnPause(){
		tScale = Time.timeScale;
		Time.timeScale = 0f;
		gamePanel.SetActive(false);
		pausePanel.SetActive(true);
		userPanel.SetActive(false);
		state = State.Pause;
		
		MApplication.instance.pause = true;
	}
	
	public void OnBack(){
		Time.timeScale = tScale;
		tutorPanel.SetActive(false);
		gamePanel.SetActive(true);
		pausePanel.SetActive(false);
		userPanel.SetActive(true);
		state = State.Normal;
		
		MApplication.instance.pause = false;
	}
	
	public void OnRestart(){
		LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel());
	}
	
	public void OnNextLevel(){
		if(!isLastLevel){ LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel() + 1); }
	}
	
	public void OnMenu(){
		state = State.Loading;
		LevelsInfo.LoadLevel(0);
		endPanel.SetActive(false);
		pausePanel.SetActive(false);
		loadingPanel.SetActive(true);
	}
	
	public void OnEnd(bool won){
		StartCoroutine(WaitForEndGame(won));
		// The coroutine yields before it reads scores, so values set after StartCoroutine still
		// reach the end panel.
		scores = -1;
	}
	
	public void OnEnd(int scores){
		StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
	}
	
	public void OnEnd(int scores, int progress){
		StartCoroutine(WaitForEndGame(true));
		this.scores = scores;
		this.progress = progress;
	}
	
	IEnumerator WaitForEndGame(bool won){
		
		// WaitForSeconds counts scaled time, so the delay stalls while timeScale is 0.
		yield return new WaitForSeconds(endDelay);

		state = State.Complete;
		gamePanel.SetActive(false);
		pausePanel.SetActive(false);
		userPanel.SetActive(false);
		endPanel.SetActive(true);

		nextLevelButton.SetActive(!isLastLevel && LevelsInfo.HasLevels && won);
		starsContainer.SetActive(LevelsInfo.UseStars && won);
		
		finalLabel.text = won ? winMessage : lostMessage;
		
		scoresLabel.text = scores.ToString();
		
		if(scores < 0){
			scoresLabel.transform.parent.gameObject.SetActive(false);
		}else{
			scoresLabel.transform.parent.gameObject.SetActive(true);
		}
		
		// Freezes gameplay behind the end panel; Start resets the time scale to 1 when a scene
		// with this menu loads.
		Time.timeScale = 0f;
		
		if(AdsManager.Instance != null){ AdsManager.Instance.ShowInterestial(); }
		
		if(won){

			// Unlocks the following level so that it becomes playable.
			if(!isLastLevel){ LevelsInfo.SetStatus(LevelsInfo.GetCurrentLevel() + 1, true); }

			if(LevelsInfo.UseStars){
				for (int i = 0; i < stars.Length; i++) {
					stars [i].sprite = i < progress ? fill : empty;
				}
				
				// With 3 star images and a progress of 5, all three stars fill and 3 is saved.
				LevelsInfo.SetProgress(LevelsInfo.GetCurrentLevel(), Mathf.Clamp(progress, 0, stars.Length));
			}
		}
		
	}
}
