/*
 * Counts seconds up every frame and formats the value before this frame's increment as minutes and
 * two-digit seconds in niceTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerClassCountUp : MonoBehaviour
{
	public float timer;
	public bool timerStarted;
	public bool sheepInside;
	private string niceTime;

	private Color textColor;

	bool once;
	public GameObject tx;

	// Use this for initialization
	void Start ()
	{
		sheepInside = false;
		timerStarted = false;
		once = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		int minutes = Mathf.FloorToInt (timer / 60F);
		int seconds = Mathf.FloorToInt (timer - minutes * 60);
		timer += Time.deltaTime;
		niceTime = string.Format ("{0:0}:{1:00}", minutes, seconds);

}
}
