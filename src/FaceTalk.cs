/*
 * Drives a character's idle chatter on a timer. Start schedules Idle every timeForIdle seconds,
 * and each tick rolls 0 to 9. Rolls 2 and 3 pick an idle pose; rolls 4 to 9 play a talk or
 * expression animation with a sound and a speech bubble. DontTalkAgain keeps two talks from
 * happening in a row. Each talk schedules FalseTalk after 0.1 s to reset the animator bools and
 * hideTalkBubble after 2.3 s. ScaredEnable pauses the chatter briefly by clearing isIdle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceTalk : MonoBehaviour {


	private Animator anim;  
	public string name;
	private string preName;
	public GameObject talkImage;
	public Text text;
	public bool isTalking;
	/// <summary>
	/// Used both as the delay before the first Idle tick and as the interval between ticks, in
	/// seconds.
	/// </summary>
	public float timeForIdle;
	/// <summary>
	/// Idle does nothing while this is false; ScaredEnable clears it and ScaredDisable sets it
	/// again.
	/// </summary>
	public bool isIdle;
	/// <summary>
	/// When true, talk rolls still change the animator and set DontTalkAgain but play no sound and
	/// show no bubble.
	/// </summary>
	public bool isNotHide;
	/// <summary>
	/// Set after any talk roll and cleared only by an idle roll (2 or 3).
	/// </summary>
	private bool DontTalkAgain;
	public AudioSource audioSource;
	public AudioClip talk;
	public AudioClip talk2;
	public AudioClip talk3;
	public AudioClip exp1;
	public AudioClip exp2;
	public AudioClip exp3;

	public Text txtTalk;
	public string speakText;


	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();
		InvokeRepeating ("Idle", timeForIdle, timeForIdle);


	
	}

	public void Idle()
	{
		if (isIdle == true) {

			// The int overload of Random.Range excludes the upper bound, so this yields 0 to 9;
			// rolls 0 and 1 match no branch and leave everything as it was.
			int randomidle = Random.Range (0, 10);
				// Each branch sets exactly one state bool and clears the rest, so the animator
				// never sees two states requested at once.
				if (randomidle == 2) {
					talkImage.SetActive (false);
					anim.SetBool ("idle1", true);
					anim.SetBool ("idle2", false);
				anim.SetBool ("Talk", false);
				anim.SetBool ("Talk2", false);
				anim.SetBool ("Exp", false);
				anim.SetBool ("Exp2", false);
				anim.SetBool ("Exp3", false);

				DontTalkAgain = false;
			} else if (randomidle == 3) {
				talkImage.SetActive (false);

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",true);
				anim.SetBool ("Talk", false);
				anim.SetBool ("Talk2", false);
				anim.SetBool ("Exp", false);
				anim.SetBool ("Exp2", false);
				anim.SetBool ("Exp3", false);

				DontTalkAgain = false;
				} else if (randomidle == 4) {
				// A second talk roll with no idle roll in between takes the else branch: the
				// bubble is hidden and every bool is cleared, but the flag stays set. For example,
				// rolls 4, 7, 2, 5 give a talk, a silent reset, idle1, then a Talk2.
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",true);
					anim.SetBool ("Talk2", false);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", false);
					anim.SetBool ("Exp3", false);

					if(isNotHide == false)
					{
					audioSource.PlayOneShot (talk2, 1f);
					text.text = "You are stupid";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						// FalseTalk clears the talk bool after 0.1 s, so the animator gets only a
						// short pulse, while the bubble stays up for 2.3 s unless a later tick
						// hides it sooner.
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool ("idle1", false);
					anim.SetBool ("idle2", false);
					anim.SetBool ("Talk", false);
					anim.SetBool ("Talk2", false);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", false);
					anim.SetBool ("Exp3", false);

				}

					} else if (randomidle == 5) {
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					// Rolls 5 and 6 both set Talk2 and differ only in their clip and text.
					anim.SetBool ("Talk2", true);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", false);
					anim.SetBool ("Exp3", false);
					if(isNotHide == false)
					{
					audioSource.PlayOneShot (talk, 1f);
					text.text = "psssss....he is here";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool ("idle1", false);
					anim.SetBool ("idle2", false);
					anim.SetBool ("Talk", false);
					anim.SetBool ("Talk2", false);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", false);
					anim.SetBool ("Exp3", false);
				}
					} else if (randomidle == 6) {
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",true);
					anim.SetBool("Exp",false);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
					if(isNotHide == false)
					{
					audioSource.PlayOneShot (talk3, 1f);
					text.text = "Find my friend";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",false);
					anim.SetBool("Exp",false);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
				}
					} else if (randomidle == 7) {
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",false);
					anim.SetBool("Exp",true);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
					if(isNotHide == false)
					{
					audioSource.PlayOneShot (exp1, 1f);
					text.text = "hahahahahahah..............";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",false);
					anim.SetBool("Exp",false);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
				}
					} else if (randomidle == 8) {
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool ("Talk2", false);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", true);
					anim.SetBool ("Exp3", false);
					if(isNotHide == false)
					{
					audioSource.PlayOneShot (exp2, 1f);
					text.text = "(Angry)";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",false);
					anim.SetBool("Exp",false);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
				}
					} else if (randomidle == 9) {
				if (!DontTalkAgain) {

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool ("Talk2", false);
					anim.SetBool ("Exp", false);
					anim.SetBool ("Exp2", false);
					anim.SetBool ("Exp3", true);
					if(isNotHide == false)
					{
					audioSource.PlayOneShot (exp3, 1f);
					text.text = "(Ooooooooooooo)";
					talkImage.SetActive (true);
					}
						DontTalkAgain = true;
						Invoke ("FalseTalk", 0.1f);
						Invoke ("hideTalkBubble", 2.3f);
				} else {
					talkImage.SetActive (false);

					anim.SetBool("idle1",false);
					anim.SetBool("idle2",false);
					anim.SetBool("Talk",false);
					anim.SetBool("Talk2",false);
					anim.SetBool("Exp",false);
					anim.SetBool("Exp2",false);
					anim.SetBool("Exp3",false);
				}
			}
			}

	}

	/// <summary>
	/// isIdle stays false during the 0.1 s Scared window, so an Idle tick that lands inside it is
	/// ignored.
	/// </summary>
	public void ScaredEnable()
	{
		isIdle = false;
		anim.SetBool ("Scared", true);
		Invoke ("ScaredDisable", 0.1f);
	}
	public void ScaredDisable()
	{
		anim.SetBool ("Scared", false);
		isIdle = true;


	}

	/// <summary>
	/// Resets only the five talk and expression bools and leaves idle1, idle2 and Scared as they
	/// are.
	/// </summary>
	public void FalseTalk()
	{
		anim.SetBool("Talk",false);
		anim.SetBool("Talk2",false);
		anim.SetBool("Exp",false);
		anim.SetBool("Exp2",false);
		anim.SetBool("Exp3",false);
	}

	private void hideTalkBubble()
	{
		
		talkImage.SetActive (false);
	}

	/// <summary>
	/// Idle and FalseTalk never touch "laughing", so it stays true across later ticks unless
	/// something else clears it.
	/// </summary>
	public void laugh(){
		anim.SetBool("idle1",false);
		anim.SetBool("idle2",false);
		anim.SetBool("Talk",false);
		anim.SetBool("Talk2",false);
		anim.SetBool("Exp",false);
		anim.SetBool("Exp2",false);
		anim.SetBool("Exp3",false);
		anim.SetBool ("laughing", true);
	}
}
