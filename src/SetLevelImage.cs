using UnityEngine;
using UnityEngine.UI;

public class SetLevelImage : MonoBehaviour {
	
	public Image levelsImage;
	
	// Images of the levels
	public Sprite[] levelImage;
	
	// The scene # of the level
	public int levelToLoad;
	
	// Use this for initialization
	void Start () {
		levelToLoad = 1; // set defaults
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// i is 1-based and levelImage needs at least i sprites. For example, i = 3 shows
	/// levelImage[2].
	/// </summary>
	public void SetImage(int i)
	{
		levelsImage.sprite = levelImage[i-1];
		levelToLoad = i;
		PlayerPrefs.SetInt("CurrentSceneOne",i);
	}
	
	public void PlayAudio(AudioClip clip)
	{
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play();
	}
}
