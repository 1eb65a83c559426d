/*
 * Runs one round of the color-matching game. Start scatters the faces under ClickPointsParent over
 * random slots from PosPointsParent. A delayed selectRandomColor then paints the background with
 * one face's color and hides that face. ClickOnCircle judges each tap against colorIndex: a
 * correct tap removes the face (levels) or scores and restores it (endless), reshuffles the layout
 * and schedules the next pick with Invoke. Update drives the clock and detects completion, and
 * getStars saves a best star rating in PlayerPrefs. Every scheduled callback checks isGameOver
 * before acting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Filled from ClickPointsParent's children in Start; index i of a face also indexes colors, so
	/// colors[i] is the color that face stands for.
	/// </summary>
	public GameObject[] ClickPoints;

	public Transform ClickPointsParent;
	/// <summary>
	/// Candidate slots for faces; each layout pass refills it from PosPointsParent and sets an
	/// entry to null once a face has taken that slot.
	/// </summary>
	public GameObject[] PosPoints;

	public Transform PosPointsParent;

	public Color[] colors;
	public Transform Bg;
	/// <summary>
	/// Count of correct taps in level modes; reaching ClickPoints.Length completes the level in
	/// Update.
	/// </summary>
	public int totalClicks;
	/// <summary>
	/// Index of the current target face, chosen by selectRandomColor and compared with the tapped
	/// index in ClickOnCircle.
	/// </summary>
	public int colorIndex;
	private Vector3 prePos;
	/// <summary>
	/// Index of the next face to place during a layout pass; reset to 0 before each reshuffle.
	/// </summary>
	public int counter;
	public int finishCounter;

	public GameObject GameOver;
	public GameObject Complete;
	public GameObject Pause;


	public AudioSource audioSource;
	public AudioClip RightClickSound;
	public AudioClip WrongClickSound;
	public AudioClip ChangeColorSound;
	public AudioClip LaughSound;
	/// <summary>
	/// Gates the random voice clips played by Talk and endlessTalk.
	/// </summary>
	public bool isTalking;

	public AudioClip[] funnyClips;
	public bool EnableObjectSize;
	private int preIndex;

	/// <summary>
	/// PlayerPrefs key set to 1 when the level is cleared in normal mode; Menu only removes the
	/// lock for level i when the key "Level" + i is set, so this must follow that pattern.
	/// </summary>
	public string openNextLevelString;
	/// <summary>
	/// Same for the time challenge, where Menu reads "Level" + i + "TmeTrail".
	/// </summary>
	public string openNextLevelStringTime;

	public GameObject LoadingScreen;
	public GameObject Hide;

	/// <summary>
	/// Delay in seconds before the first pick and, in endless mode, between picks;
	/// EndlessSpeedupGame shortens it.
	/// </summary>
	public float selectRandomColorTime = 3;
	public float chagneColorAfterDeleyTime = 1;

	public Text txtScore;
	int Score;

	public GameObject deathFace;

	public bool isFirstLevel;
	public bool isEndlessGame;
	public bool isTimeTrail;

	bool isEndlessTalking;


	public bool isGameOver;
	/// <summary>
	/// Exclusive upper bound for random picks; it indexes both colors and ClickPoints, so it must
	/// not exceed either length.
	/// </summary>
	public int colorLength;

	/// <summary>
	/// Makes the Hide cover drop only on the first pick.
	/// </summary>
	bool onceHide;
	public int indexGet;

	/// <summary>
	/// Set on a correct endless tap and cleared by selectRandomColor, muting endlessTalk in
	/// between; a tap on the just-matched face in between scores nothing.
	/// </summary>
	bool isBreakEndless;

	public Text clock;
	/// <summary>
	/// Star thresholds in seconds: normal mode compares elapsed time, the time challenge compares
	/// remaining time.
	/// </summary>
	public float starBrowns;
	public float starSilver;
	public float starGold;
	/// <summary>
	/// Seconds elapsed in normal and endless play; in the time challenge, seconds remaining,
	/// starting at 40.
	/// </summary>
	public float timer;

	public GameObject[] stars;


	/// <summary>
	/// Latches the time-challenge timeout so its game-over steps run once.
	/// </summary>
	public bool isTimeGemeOver;

	/// <summary>
	/// Amounts subtracted from the two delays on each endless speedup.
	/// </summary>
	public float endlessIncSelectRandomColorTime;
	public float endlessIncChagneColorAfterDeleyTime;
	public float endlessSpeedupTime;
	/// <summary>
	/// Number of speedups counted before stopInc freezes the delays.
	/// </summary>
	public int stopSpeedupCounter;
	public int SpeedupCounter;
	bool stopInc;

	void Start ()
	{
		deathFace=GameObject.FindWithTag ("DeathFace");
		deathFace.SetActive (false);
		// Restores normal speed in case the scene was reloaded while paused, since Time.timeScale
		// carries across scene loads.
		Time.timeScale = 1f;
		Hide=GameObject.FindWithTag ("Hide");
		// Menu writes "mod" before loading: 1 starts a 40-second countdown challenge, 0 counts
		// elapsed time up from zero.
		if (PlayerPrefs.GetInt ("mod") > 0) {
			isTimeTrail = true;
			timer=40f;
		} else {
			isTimeTrail=false;
			timer=0;
		}
		ClickPoints = new GameObject[ClickPointsParent.childCount];
		for (int i=0; i<ClickPointsParent.childCount; i++) {
			ClickPoints [i] = ClickPointsParent.GetChild (i).gameObject;
		}
		PosPoints = new GameObject[PosPointsParent.childCount];
		for (int i=0; i<PosPointsParent.childCount; i++) {
			PosPoints [i] = PosPointsParent.GetChild (i).gameObject;
		}

		// Places each face on a distinct random slot. Each pass draws x from i to the end; the
		// next face takes a free slot, and a used slot falls back to the first free one. With
		// three slots: i=0 draws 2, so face 0 takes slot 2; i=1 draws 2, finds it null, so face 1
		// takes slot 0; i=2 draws 2, so face 2 takes slot 1. If slots outnumber faces, the
		// fallback pulls counter back to the last face.
		for (int i=0; i<PosPoints.Length; i++) {
			int x=UnityEngine.Random.Range (i, PosPoints.Length);
			if (PosPoints [x]) {
				if (counter < ClickPoints.Length) {
					ClickPoints [counter].transform.position = PosPoints [x].transform.position;
					if (EnableObjectSize) {
						ClickPoints [counter].transform.localScale = PosPoints [x].transform.localScale;
					}
					counter++;
				}
				PosPoints [x] = null;
			} else {
				for (int j=0; j<PosPoints.Length; j++) {
					if (PosPoints [j]) {
						if (counter > ClickPoints.Length-1) {
							counter--;
						}
						ClickPoints [counter].transform.position = PosPoints [j].transform.position;
						if (EnableObjectSize) {
							ClickPoints [counter].transform.localScale = PosPoints [j].transform.localScale;
						}
						counter++;
						PosPoints [j] = null;
						break;
					}
				}
			}
		}
		// Voice clips play every 5 seconds starting after 5, through endlessTalk in endless mode.
		Invoke ("selectRandomColor", selectRandomColorTime);
		if (!isEndlessGame) {
			InvokeRepeating ("Talk", 5, 5);
		} else {
			InvokeRepeating ("endlessTalk", 5, 5);
		}

	}



	void Update ()
	{
		// Nothing runs once isGameOver is set, so completion handling fires once.
		if (!isGameOver) {
			if (!isEndlessGame) {
				if (!isTimeTrail) {
					// Normal level: clearing all faces rates the time, shows Complete and unlocks;
					// otherwise the clock keeps counting up.
					if (totalClicks >= ClickPoints.Length) {
						isTalking = false;
						getStars ();
						isGameOver = true;
						Complete.SetActive (true);
						PlayerPrefs.SetInt (openNextLevelString, 1);
					} else {
						Timer ();
					}
				} else {
					// Time challenge counts down every frame; clearing all faces cancels pending
					// picks and voice clips before saving the unlock under
					// openNextLevelStringTime.
					TimerMinues ();
					if (totalClicks >= ClickPoints.Length) {
						getStars ();
						CancelInvoke ("chagneColorAfterDeley");
						CancelInvoke ("selectRandomColor");
						CancelInvoke ("Talk");
						isTalking = false;
						isGameOver = true;
						PlayerPrefs.SetInt (openNextLevelStringTime, 1);
						Complete.SetActive (true); 
					} 
				}
			} else {
				// Endless mode has no completion; the clock only counts up until a wrong tap ends
				// the round.
				Timer ();
			}
		}
	}

	void selectRandomColor ()
	{
		if (!onceHide) {
			Hide.SetActive (false);
			onceHide = true;
		}
		if (!isGameOver) {
			// White marks a face already removed in ClickOnCircle, so the pick is retried by
			// recursion while faces remain.
			colorIndex = UnityEngine.Random.Range (0, colorLength);
			if (colors [colorIndex] == Color.white) {
				if (totalClicks < ClickPoints.Length) {
					selectRandomColor ();
				}
				return;
			}
			// The background takes the target's color while the target face turns fully
			// transparent and loses its first two children.
			Bg.GetComponent<Image> ().color = colors [colorIndex];
			if (ClickPoints [colorIndex].gameObject) {
				ClickPoints [colorIndex].transform.GetChild (0).GetComponent<FaceTalk> ().isNotHide = true;
				ClickPoints [colorIndex].transform.GetChild (1).gameObject.SetActive (false);
				ClickPoints [colorIndex].transform.GetChild (0).gameObject.SetActive (false);
			}
			Color color = ClickPoints [colorIndex].GetComponent<Image> ().color;
			color.a = 0;
			ClickPoints [colorIndex].GetComponent<Image> ().color = color;
			audioSource.PlayOneShot (ChangeColorSound, 1);
			// On the first level, child 2 of the target is shown as well.
			if (isFirstLevel) {
				ClickPoints [colorIndex].transform.GetChild (2).gameObject.SetActive (true);
			}


		
		}
		// Re-enables endlessTalk after the pause begun by a correct endless tap.
		isBreakEndless = false;
	}

	/// <summary>
	/// Called with the tapped face's index. RightClickSound plays before the check, so a wrong tap
	/// hears it followed by WrongClickSound.
	/// </summary>
	public void ClickOnCircle (int index)
	{
		indexGet = index;
		audioSource.PlayOneShot (RightClickSound, 1);
		if (indexGet == colorIndex) {
			if (!isEndlessGame) {
				// deathFace is toggled off first so it reappears at this face's position and
				// color; destroyMe hides it after two seconds.
				deathFace.SetActive (false);
				deathFace.transform.position = ClickPoints [indexGet].transform.position;
				deathFace.transform.GetComponent<Image> ().color = ClickPoints [indexGet].transform.GetComponent<Image> ().color;
				deathFace.SetActive (true);
				StartCoroutine (destroyMe (deathFace));
				// Removes the face for the rest of the level and whitens its color so
				// selectRandomColor skips that index.
				Destroy (ClickPoints [indexGet]);
				colors [indexGet] = Color.white;
				counter = 0;
				// Refills the slot list nulled by the previous layout and rescatters the remaining
				// faces with the same draw as in Start.
				for (int i=0; i<PosPointsParent.childCount; i++) {
					PosPoints [i] = PosPointsParent.GetChild (i).gameObject;
				}
				for (int i=0; i<PosPoints.Length; i++) {
					print (i);
					int x = UnityEngine.Random.Range (i, PosPoints.Length);
					if (PosPoints [x]) {
						if (counter < ClickPoints.Length) {
							if (ClickPoints [counter].gameObject) {
								ClickPoints [counter].transform.position = PosPoints [x].transform.position;
								if (EnableObjectSize) {
									ClickPoints [counter].transform.localScale = PosPoints [x].transform.localScale;
								}
							}
							counter++;
						}
						PosPoints [x] = null;
					} else {
						for (int j=0; j<PosPoints.Length; j++) {
							if (PosPoints [j]) {
								if (counter > ClickPoints.Length-1) {
									counter--;
								}
								if (ClickPoints [counter].gameObject) {
									ClickPoints [counter].transform.position = PosPoints [j].transform.position;
									if (EnableObjectSize) {
										ClickPoints [counter].transform.localScale = PosPoints [j].transform.localScale;
									}
								}
								counter++;
								PosPoints [j] = null;
								break;
							}
						}
					}
				}
				// The next target is picked after chagneColorAfterDeleyTime, which also turns the
				// voice clips on.
				Invoke ("chagneColorAfterDeley", chagneColorAfterDeleyTime);

				if (totalClicks >= ClickPoints.Length) {
				} else {
					// Counts the tap and scares every face still present; Update completes the
					// level when the count reaches ClickPoints.Length.
					totalClicks++;
					foreach (GameObject go in ClickPoints) {
						if (go) {
							go.transform.GetChild (0).GetComponent<FaceTalk> ().ScaredEnable ();
						}
					}
				}
			} else if (!isBreakEndless) {
				deathFace.transform.position = ClickPoints [indexGet].transform.position;
				deathFace.transform.GetComponent<Image> ().color = ClickPoints [indexGet].transform.GetComponent<Image> ().color;
				deathFace.SetActive (true);
				StartCoroutine (destroyMe (deathFace));
				// Endless mode keeps every face: it scores, speeds up, restores the target's
				// visibility and color, whitens the background and reshuffles.
				Score++;
				txtScore.text = Score.ToString ();
				EndlessSpeedupGame ();
				isBreakEndless = true;
				ClickPoints [colorIndex].transform.GetChild (0).GetComponent<FaceTalk> ().isNotHide = false;
				ClickPoints [colorIndex].transform.GetChild (0).gameObject.SetActive (true);
				ClickPoints [colorIndex].GetComponent<Image> ().color = colors [indexGet];
				Bg.GetComponent<Image> ().color = Color.white;
				counter = 0;
				PosPoints = new GameObject[PosPointsParent.childCount];
				for (int i=0; i<PosPointsParent.childCount; i++) {
					PosPoints [i] = PosPointsParent.GetChild (i).gameObject;
				}
				for (int i=0; i<PosPoints.Length; i++) {
					int x = UnityEngine.Random.Range (i, PosPoints.Length);
					if (PosPoints [x]) {
						if (counter < ClickPoints.Length) {
							ClickPoints [counter].transform.position = PosPoints [x].transform.position;
							if (EnableObjectSize) {
								ClickPoints [counter].transform.localScale = PosPoints [x].transform.localScale;
							}
							counter++;
						}
						PosPoints [x] = null;
					} else {
						for (int j=0; j<PosPoints.Length; j++) {
							if (PosPoints [j]) {
								if (counter > ClickPoints.Length-1) {
									counter--;
								}
								ClickPoints [counter].transform.position = PosPoints [j].transform.position;
								if (EnableObjectSize) {
									ClickPoints [counter].transform.localScale = PosPoints [j].transform.localScale;
								}
								counter++;
								PosPoints [j] = null;
								break;
							}
						}
					}
				}
				// Uses the delay just shortened by EndlessSpeedupGame, so picks come faster as
				// Score grows.
				Invoke ("selectRandomColor", selectRandomColorTime);
			}
		} else {
			// Wrong face: pending picks stop, the faces laugh, and the GameOver panel appears two
			// seconds later.
			CancelInvoke ("chagneColorAfterDeley");
			CancelInvoke ("selectRandomColor");
			CancelInvoke ("Talk");
			isGameOver = true;
			Hide.SetActive (true);
			foreach (GameObject la in ClickPoints) {
				if (la) {
					la.transform.GetChild (0).GetComponent<FaceTalk> ().laugh ();
				}
			}
			CancelInvoke ("chagneColorAfterDeley");
			CancelInvoke ("selectRandomColor");
			CancelInvoke ("Talk");
			audioSource.PlayOneShot (WrongClickSound, 1);
			Invoke ("gameOver", 2);
		}
	}

	void chagneColorAfterDeley ()
	{
		if (!isGameOver) {
			isTalking = true;
			selectRandomColor ();
		}
	}

	public void Wrongclick ()
	{
		Hide.SetActive (true);
		isTalking = false;
		// The argument-free CancelInvoke stops every pending Invoke on this component, endlessTalk
		// included.
		CancelInvoke ();
		CancelInvoke ("chagneColorAfterDeley");
		CancelInvoke ("selectRandomColor");
		CancelInvoke ("Talk");
		foreach (GameObject la in ClickPoints) {
			if (la) {
				la.transform.GetChild (0).GetComponent<FaceTalk> ().laugh ();
			}
		}
		isGameOver = true;
		Invoke ("gameOver", 2);
		audioSource.PlayOneShot (WrongClickSound, 1);
	}

	public void Restart ()
	{
		LoadingScreen.SetActive (true);
		Application.LoadLevelAsync (Application.loadedLevelName);
		// Counter shared with Menu: starting from 0, four loads raise it to 4, and the fifth sees
		// 4 > 3, shows an ad and resets it.
		if (PlayerPrefs.GetInt ("loadAdAgain") > 3) {
			

			AdsManager.ShowAd();
			PlayerPrefs.SetInt ("loadAdAgain", 0);
		} else {
			PlayerPrefs.SetInt ("loadAdAgain", PlayerPrefs.GetInt ("loadAdAgain") + 1);
		}
	}

	public void Menu ()
	{
		LoadingScreen.SetActive (true);
		Application.LoadLevelAsync ("MainMenu");

		if (PlayerPrefs.GetInt ("loadAdAgain") > 3) {

			AdsManager.ShowAd();
			PlayerPrefs.SetInt ("loadAdAgain", 0);
		} else {
			PlayerPrefs.SetInt ("loadAdAgain", PlayerPrefs.GetInt ("loadAdAgain") + 1);
		}
	}

	void Talk ()
	{
		// Cancelling stops only later repeats; this call still plays a clip if isTalking is set.
		if (isGameOver) {
			CancelInvoke ("Talk");
		}
		if (isTalking) {
			int i = UnityEngine.Random.Range (0, funnyClips.Length);
			audioSource.PlayOneShot (funnyClips [i], 1);
		}
	}

	void endlessTalk ()
	{
		// Stays silent between a correct endless tap and the next pick.
		if (!isBreakEndless) {
			if (isGameOver) {
				CancelInvoke ("endlessTalk");
			}
			if (isTalking) {
				int i = UnityEngine.Random.Range (0, funnyClips.Length);
				audioSource.PlayOneShot (funnyClips [i], 1);
			}
		}
	}

	void gameOver ()
	{
		GameOver.SetActive (true);
	}

	public void Timer ()
	{
		// Minutes and seconds come from the value before this frame's time is added; 75.4 seconds
		// displays as 1:15.
		int minutes = Mathf.FloorToInt (timer / 60F);
		int seconds = Mathf.FloorToInt (timer - minutes * 60);
		timer += Time.deltaTime;
		string time = string.Format ("{0:0}:{1:00}", minutes, seconds);
		clock.text = time;
	}

	public void TimerMinues ()
	{
		if (!isTimeGemeOver) {
			int minutes = Mathf.FloorToInt (timer / 60F);
			int seconds = Mathf.FloorToInt (timer - minutes * 60);
			timer -= Time.deltaTime;
			string time = string.Format ("{0:0}:{1:00}", minutes, seconds);
			clock.text = time;
		} else {
			clock.text = "0:00";
		}
		if (!isTimeGemeOver) {

			// At zero the timer is clamped and the round ends as on a wrong tap; isTimeGemeOver
			// stops this from repeating and keeps the clock at 0:00.
			if (timer <= 0.0f) {
				timer = 0;
				CancelInvoke ("chagneColorAfterDeley");
				CancelInvoke ("selectRandomColor");
				CancelInvoke ("Talk");
				isGameOver = true;
				foreach (GameObject la in ClickPoints) {
					if (la) {
						la.transform.GetChild (0).GetComponent<FaceTalk> ().laugh ();
					}
				}
				CancelInvoke ("chagneColorAfterDeley");
				CancelInvoke ("selectRandomColor");
				CancelInvoke ("Talk");
				audioSource.PlayOneShot (WrongClickSound, 1);
				Invoke ("gameOver", 2);
				isTimeGemeOver = true;
			}
		}
	}

	void getStars ()
	{

		// Normal mode rates elapsed time, lower being better, and never lowers a saved rating.
		// With starGold 20 and starSilver 35, finishing at 28 seconds shows two stars and saves 2,
		// unless 3 was saved, which is shown instead. stars[2] is lit for one star; stars[0] only
		// for three.
		if (!isTimeTrail) {
			if (timer <= starGold) {
				stars [0].SetActive (true);
				stars [1].SetActive (true);
				stars [2].SetActive (true);
				if (!isTimeTrail) {
					PlayerPrefs.SetInt (Application.loadedLevelName + "stars", 3);
				} else {
					PlayerPrefs.SetInt (Application.loadedLevelName + "starsTimeChallenge", 3);
				}
			} else if (timer > starGold && timer <= starSilver) {
				if (PlayerPrefs.GetInt (Application.loadedLevelName + "stars") == 3) {
					stars [0].SetActive (true);
					stars [1].SetActive (true);
					stars [2].SetActive (true);
				} else {
					stars [1].SetActive (true);
					stars [2].SetActive (true);
					PlayerPrefs.SetInt (Application.loadedLevelName + "stars", 2);
				}
			} else if (timer > starSilver) {
				if (PlayerPrefs.GetInt (Application.loadedLevelName + "stars") == 3) {
					stars [0].SetActive (true);
					stars [1].SetActive (true);
					stars [2].SetActive (true);
				} else if (PlayerPrefs.GetInt (Application.loadedLevelName + "stars") == 2) {
					stars [1].SetActive (true);
					stars [2].SetActive (true);
				} else {
					stars [2].SetActive (true);					
					PlayerPrefs.SetInt (Application.loadedLevelName + "stars", 1);
				}
			} 
		} else {
			// The time challenge rates the remaining seconds instead, higher being better, with
			// starBrowns as the three-star mark; a saved higher rating is kept the same way.
			if (timer >= starBrowns) {
				stars [0].SetActive (true);					
				stars [1].SetActive (true);
				stars [2].SetActive (true);
				PlayerPrefs.SetInt (Application.loadedLevelName + "starsTimeChallenge", 3);
			} else if (timer >= starSilver && timer < starBrowns) {
				if (PlayerPrefs.GetInt (Application.loadedLevelName + "starsTimeChallenge") == 3) {
					stars [0].SetActive (true);
					stars [1].SetActive (true);
					stars [2].SetActive (true);
				} else {
					stars [1].SetActive (true);
					stars [2].SetActive (true);					
					PlayerPrefs.SetInt (Application.loadedLevelName + "starsTimeChallenge", 2);
				}
			} else if (timer < starSilver) {
				if (PlayerPrefs.GetInt (Application.loadedLevelName + "starsTimeChallenge") == 3) {
					stars [0].SetActive (true);
					stars [1].SetActive (true);
					stars [2].SetActive (true);
				} else if (PlayerPrefs.GetInt (Application.loadedLevelName + "starsTimeChallenge") == 2) {
					stars [2].SetActive (true);
					stars [1].SetActive (true);
				} else {
					stars [2].SetActive (true);					
					PlayerPrefs.SetInt (Application.loadedLevelName + "starsTimeChallenge", 1);
				}
			}
		}
	}

	public void PauseFunc ()
	{
		Pause.SetActive (true);
		// A zero timeScale freezes Time.deltaTime, pending Invoke calls and destroyMe's wait until
		// resume.
		Time.timeScale = 0;
	}

	public void resume ()
	{
		Pause.SetActive (false);
		Time.timeScale = 1f;
	}

	public void EndlessSpeedupGame ()
	{
		// The call that finds SpeedupCounter at stopSpeedupCounter still applies one last step.
		// With stopSpeedupCounter 2 starting from 0, three calls shorten the delays and later
		// calls change nothing.
		if (!stopInc) {
			selectRandomColorTime -= endlessIncSelectRandomColorTime;
			chagneColorAfterDeleyTime -= endlessIncChagneColorAfterDeleyTime;
			if (SpeedupCounter < stopSpeedupCounter) {
				SpeedupCounter++;
			} else {
				stopInc = true;
			}
		}
	}

	public void nextLevel (string name)
	{
		LoadingScreen.SetActive (true);
		Application.LoadLevelAsync (name);
		// Unlike Restart and Menu, this shows an ad on every call without touching the counter.
		AdsManager.ShowAd();
	}

	IEnumerator destroyMe (GameObject face)
	{
		// WaitForSeconds uses scaled time, so the wait pauses with the game.
		yield return new WaitForSeconds (2);
		face.SetActive (false);
	}
}
