using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	public GameObject HealthBar;
	public GameObject EnemyAlertedText;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public Text ClockText;

	// Pausing the game here is why MainMenuController's Start sets the time scale back to 1.
	public void ShowLevelComplete () {
		LevelCompletePanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void ShowLevelFailed () {
		LevelFailedPanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void EnemyAlertedShow () {
		EnemyAlertedText.SetActive (true);
	}
}
