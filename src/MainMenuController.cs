/*
 * Drives the main menu and level-select screens. Button handlers play a click sound and call
 * fadePanel's EasyTween, and a coroutine swaps panels one second later while the fade runs. Update
 * copies the selected level from SetLevelImage on levelsPanel and nudges the panel's y toward the
 * 20 to 400 range. StartLevel stores that level in PlayerPrefs under CurrentSceneOne and loads
 * scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {	
	public GameObject loadingSplash;
	public GoogleAnalyticsV4 goa;
	public AudioClip clickSound;
	
	private int levelToLoad;
	private int maxUnlockedLevels;
	
	public GameObject mainMenuPanel;
	public GameObject background;
	public GameObject playButton;
	public GameObject rateButton;
	public GameObject moreButton;
	
	public GameObject levelSelectPanel;
		
	public GameObject levelsPanel;
	
	public GameObject[] levels;
	
	// level numbers for map 1
	// 9 in this map
	public int MapOneParts;
	
	// level numbers for map 2
	public int MapTwoParts;
	
	public GameObject fadePanel;
	
	void Start () {
		
		Time.timeScale = 1;
		
		goa.LogScreen("MainMenu");
		
		StartCoroutine("CloseLoading");
		
		levelToLoad = 1;
		MapOneParts = 9;
		// MapOneParts is set to 9 just above, so levels needs at least nine entries or the unlock
		// loop throws.
		maxUnlockedLevels = MapOneParts; // set to number of levels unlocked at start
		Debug.Log(maxUnlockedLevels);
		
		fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		
		// Unlock all the levels from this map
		for(int i = 0; i < maxUnlockedLevels; i++)
		{
			levels[i].GetComponent<Button>().interactable = true;
		}
	}
	
	public IEnumerator CloseLoading()
	{
		// The splash stays up for fifteen seconds before it hides and an interstitial is
		// requested.
		yield return new WaitForSeconds(15);
		loadingSplash.SetActive(false);
		SelteMex.TenlogixAds.loadChartboostInter("MainMenu");
	}
	
	void Update () {
		levelToLoad = levelsPanel.GetComponent<SetLevelImage>().levelToLoad;
		
		// Each check moves the panel 5 units per frame, not scaled by Time.deltaTime; for example,
		// y=10 reaches 20 after two frames.
		if(levelsPanel.GetComponent<RectTransform>().localPosition.y < 20)
		{
			levelsPanel.GetComponent<RectTransform>().localPosition += new Vector3(0, 5, 0);
		}
		
		if(levelsPanel.GetComponent<RectTransform>().localPosition.y > 400)
		{
			levelsPanel.GetComponent<RectTransform>().localPosition -= new Vector3(0, 5, 0);
		}
	}
	
	public void Play()
	{
		GetComponent<AudioSource>().clip = clickSound;
		GetComponent<AudioSource>().Play();
		
		fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		StartCoroutine("MMToLS");
		AlternateAdCall.CallInterstitialAd("LevelSelection");
	}
	
	public IEnumerator MMToLS()
	{
		yield return new WaitForSeconds(1);
		fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		mainMenuPanel.SetActive(false);
		levelSelectPanel.SetActive(true);
		levelsPanel.SetActive(true);
	}

	public void StartLevel()
	{
		StartCoroutine("StartGameTransition");
	}
	
	public IEnumerator StartGameTransition()
	{
		// Level 0 counts as no selection, and the coroutine ends without loading.
		if(levelToLoad != 0)
		{
			levelSelectPanel.SetActive(false);
			loadingSplash.SetActive(true);
			
	    	yield return new WaitForSeconds(1);
			fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	    	// The second wait gives the fade time to run before the scene switch.
	    	yield return new WaitForSeconds(1);
	    	
	    	PlayerPrefs.SetInt("CurrentSceneOne",levelToLoad);
	    	Application.LoadLevel(1);
		}
	}
	
	public void BackToMM()
	{
		GetComponent<AudioSource>().clip = clickSound;
		GetComponent<AudioSource>().Play();
		
		fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		StartCoroutine("LSToMM");
	}
	
	public IEnumerator LSToMM()
	{
		yield return new WaitForSeconds(1);
		// Called a second time after the one-second wait, in the same pattern as MMToLS.
		fadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		levelSelectPanel.SetActive(false);
		mainMenuPanel.SetActive(true);
	}
	
	public void PrivacyPolicy()
	{
		Application.OpenURL ("http://studio.example/privacy.html");
	}
	
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
	}
	
	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}
}
