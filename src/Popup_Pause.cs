/*
 * Pause menu built on Popup's button lookup: on start it stops time and audio and attaches itself
 * to the popup camera. The yes button sets the race to 0 and loads the last scene; the no button
 * or left arrow resumes the race through GUI_race.UnPause.
 */
using UnityEngine;

public class Popup_Pause : Popup {

	private GUI_race gui_race;
	private GameObject camera_popup;
	
	protected override void Start () {
		base.Start();

		// Replaces the start position set by Popup.Start.
		transform.localPosition = new Vector3(0.5f,0.0f,0.0f);

		gui_race = FindObjectOfType<GUI_race>();
		
		camera_popup = GameObject.FindGameObjectWithTag("camera_popup");
		// Reparents from the GUI camera, where GUI_race.Pause put it, to the object tagged
		// "camera_popup".
		transform.parent = camera_popup.transform;

		AudioListener.pause = true;
		// WaitForSeconds uses scaled time, so ResetTexture's one-second wait does not finish while
		// timeScale is 0.
		Time.timeScale = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// The right arrow leaves for "Choose DragonFly"; the left arrow resumes audio, then calls
		// UnPause, which restores time and destroys this popup.
		if( Input.GetKeyUp("right")){
			Application.LoadLevel("Choose DragonFly");
		}
		if( Input.GetKeyUp("left")){
			AudioListener.pause = false;
			gui_race.UnPause();
		}
		
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){
			
			if(yes != null){
				if (yes.HitTest(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition) && !clicked){
					clicked = true;
					yes.texture = texture_bouton_on;
					PRESETS.currentRace = 0;
					Application.LoadLevel(Application.levelCount-1);
				}
			}
			if (no.HitTest(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition) && !clicked){
				clicked = true;
				no.texture = texture_bouton_on;
				
				AudioListener.pause = false;
				gui_race.UnPause();
			}
		}
		
		if(yes != null){
			if (yes.texture != texture_bouton_off || no.texture != texture_bouton_off){
				StartCoroutine(ResetTexture());
			}
		}else{
			if (no.texture != texture_bouton_off){
				StartCoroutine(ResetTexture());
			}
		}
	}
}
