/*
 * Builds the level-select screens from PlayerPrefs and starts levels. Start unlocks the first
 * level and endless mode, hides the lock of each unlocked level, and lights the star ratings
 * GameController saved under the scene name plus "stars" or "starsTimeChallenge". LoadLevel and
 * LoadLevelTimeChallenge load only unlocked scenes and set "mod", which makes GameController
 * choose normal or countdown play. The remaining methods switch among three mutually exclusive
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	public Image[] allObjects;
	public Color[] colors;
	public GameObject[] locked;
	public GameObject[] lockedTimeTrail;
	public Transform[] stars;
	public Transform[] starsTimeChallenge;
	public GameObject SelectLevel;
	public GameObject ModeSelecton;
	public GameObject SelectLevelTime;
	public GameObject LoadingScreen;

	void Start ()
	{
		// Resets speed in case the player left a paused game.
		Time.timeScale = 1;
		PlayerPrefs.SetInt("Endless",1);
		PlayerPrefs.SetInt("Level1",1);
		PlayerPrefs.SetInt("Level1TmeTrail",1);
		// The level count is fixed at 30, so locked and lockedTimeTrail need at least 30 entries;
		// entry i-1 belongs to key "Level" + i.
		PlayerPrefs.SetInt ("TotalLevels", 30);
		PlayerPrefs.SetInt ("TotalLevelsTmeTrail", 30);

		for (int i=PlayerPrefs.GetInt ("TotalLevels"); i>=1; i--) {
			if (PlayerPrefs.GetInt ("Level"+(i)) > 0) {
				locked [i-1].SetActive (false);
			}
		}
		for (int i=PlayerPrefs.GetInt ("TotalLevelsTmeTrail"); i>=1; i--) {
			if (PlayerPrefs.GetInt ("Level"+(i)+"TmeTrail") > 0) {
				lockedTimeTrail [i-1].SetActive (false);
			}
		}
		// Each row's child 3 is named after the level's scene and serves as its key; children 0 to
		// 2 are star slots whose first child is the lit image, slot 0 lighting first.
		foreach (Transform star in stars) {
			if (PlayerPrefs.GetInt (star.GetChild (3).name) > 0) {
				if (PlayerPrefs.GetInt (star.GetChild (3).name + "stars") == 3) {
					star.GetChild (2).GetChild (0).gameObject.SetActive (true);
					star.GetChild (1).GetChild (0).gameObject.SetActive (true);
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				} else if (PlayerPrefs.GetInt (star.GetChild (3).name + "stars") == 2) {
					star.GetChild (1).GetChild (0).gameObject.SetActive (true);
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				} else if (PlayerPrefs.GetInt (star.GetChild (3).name + "stars") == 1) {
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				}
			}
		}
		foreach (Transform star in starsTimeChallenge) {
			if (PlayerPrefs.GetInt (star.GetChild (3).name+"TmeTrail") > 0) {
				if (PlayerPrefs.GetInt (star.GetChild (3).name + "starsTimeChallenge") == 3) {
					star.GetChild (2).GetChild (0).gameObject.SetActive (true);
					star.GetChild (1).GetChild (0).gameObject.SetActive (true);
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				} else if (PlayerPrefs.GetInt (star.GetChild (3).name + "starsTimeChallenge") == 2) {
					star.GetChild (1).GetChild (0).gameObject.SetActive (true);
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				} else if (PlayerPrefs.GetInt (star.GetChild (3).name + "starsTimeChallenge") == 1) {
					star.GetChild (0).GetChild (0).gameObject.SetActive (true);
				}
			}
		}
	}

	void Update ()
	{
		
	}

	public void LoadLevel (string levelNameParam)
	{
		
		// The scene name is also its unlock key, so a level loads only after that key has been
		// set.
		if (PlayerPrefs.GetInt (levelNameParam) > 0) {
			LoadingScreen.SetActive (true);
			Application.LoadLevelAsync (levelNameParam);
			// Written as the async load begins, before the new scene's GameController reads it in
			// Start.
			PlayerPrefs.SetInt ("mod", 0);
		}
	}

	public void LoadLevelTimeChallenge (string levelNameParam)
	{
		
		if (PlayerPrefs.GetInt (levelNameParam+"TmeTrail") > 0) {
			LoadingScreen.SetActive (true);
			Application.LoadLevelAsync (levelNameParam);
			PlayerPrefs.SetInt ("mod", 1);
		}
	}

	public void enableSelectLevel ()
	{
		SelectLevel.SetActive (true);
		ModeSelecton.SetActive (false);
		SelectLevelTime.SetActive (false);
	}

	public void enableSelectMode ()
	{
		SelectLevel.SetActive (false);
		ModeSelecton.SetActive (true);
		SelectLevelTime.SetActive (false);
	}

	public void BackFromMode ()
	{
		SelectLevel.SetActive (false);
		ModeSelecton.SetActive (false);
		SelectLevelTime.SetActive (false);
	}
	public void BackFromSelect ()
	{
		SelectLevel.SetActive (false);
		ModeSelecton.SetActive (true);
		SelectLevelTime.SetActive (false);
	}

	public void ShowTimeTrail ()
	{
		SelectLevel.SetActive (false);
		ModeSelecton.SetActive (false);
		SelectLevelTime.SetActive (true);
	}
	public void BackFromTimeTrail ()
	{
		SelectLevel.SetActive (false);
		ModeSelecton.SetActive (true);
		SelectLevelTime.SetActive (false);
	}

	public void exit ()
	{
		Application.Quit ();
	}

	public void more (string url)
	{
		Application.OpenURL (url);
	}
}
