/*
 * Runs the start countdown from the time elapsed since Start. After one second it shows c3, then
 * c2 and c1 at one-second steps, each with a dong. After four seconds it plays a ding, calls GO on
 * every DragonFlyControl found at Start, starts the GUI_race timer and disables itself.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

	public Animator c1;
	public Animator c2;
	public Animator c3;
	
	private float t0;
	private float delay = 1;

	/// <summary>
	/// Counts the steps still to sound. The time tests stay true over many frames, so this makes
	/// each sound play once.
	/// </summary>
	int t=3;

	DragonFlyControl[] dfs;
	GUI_race gui_race;
	AudioSource ding;
	AudioSource dong;


	// Use this for initialization
	void Start () {
		dfs = GameObject.FindObjectsOfType<DragonFlyControl>();
		t0 = Time.time;
		dong = GameObject.Find("Dong").GetComponent<AudioSource>();
		ding = GameObject.Find("Ding").GetComponent<AudioSource>();
		gui_race = GameObject.FindObjectOfType<GUI_race>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// These blocks are not exclusive: later in the countdown all earlier blocks run too, and
		// the later block turns off the earlier animator in the same frame.
		if(Time.time-t0 > delay) {
			c3.gameObject.SetActive(true);
			c3.Play("Countdown");
			if(t==3) {
				t--;
				dong.Play();
			}
		}
		if(Time.time-t0 > 1+delay) {
			c3.gameObject.SetActive(false);
			c2.gameObject.SetActive(true);
			c2.Play("Countdown");
			if(t==2) {
				t--;
				dong.Play();
			}
		}
		if(Time.time-t0 > 2+delay) {
			c2.gameObject.SetActive(false);
			c1.gameObject.SetActive(true);
			c1.Play("Countdown");
			if(t==1) {
				t--;
				dong.Play();
			}
		}
		if(Time.time-t0 > 3+delay) {
			c1.gameObject.SetActive(false);
			if(t==0) {
				t--;
				ding.Play();
				foreach(DragonFlyControl df in dfs) {
					df.GO();
				}
				gui_race.StartRace();
				enabled = false;
			}
		}
	}
}
