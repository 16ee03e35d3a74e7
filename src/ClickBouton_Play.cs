/*
 * A Play button that loads a scene when Return is released or when the button is pressed. If a
 * SlideShow exists and reports itself available, the chosen race number is the current slide plus
 * the loaded level index plus one. Otherwise the main camera's position and rotation are saved in
 * PRESETS and level 1 is loaded. The clicked flag makes each instance request a scene load only
 * once.
 */
using UnityEngine;

public class ClickBouton_Play : ClickBouton {

	private bool clicked = false;
	private SlideShow slideshow;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		slideshow = FindObjectOfType<SlideShow>();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		if(Input.GetKeyUp("return")) {
			if(slideshow!=null && slideshow.isAvailable()) {
				if(!clicked) {
					clicked = true;
					// Return loads the chosen race directly; for example, slide 2 from level 1
					// gives race 4.
					PRESETS.currentRace = SlideShow.currentSlide+Application.loadedLevel+1;
					Application.LoadLevel(PRESETS.currentRace);
				}
			} else {
				PRESETS.camera_transform_position = Camera.main.transform.position;
				PRESETS.camera_transform_rotation = Camera.main.transform.rotation;
				if(!clicked) {
					clicked = true;
					Application.LoadLevel(1);
				}
			}
		}
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = gui_cam.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			// Same press test as the base class, so a dimmed button (alpha 0.3) ignores clicks
			// here as well.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider==collider && mat.GetFloat("_alpha")==1f) {
				if(slideshow!=null && slideshow.isAvailable()) {
					if(!clicked) {
						clicked = true;
						PRESETS.currentRace = SlideShow.currentSlide+Application.loadedLevel+1;
						// A click stores the same race number as Return but loads the last level
						// in the build list instead of the race itself.
						Application.LoadLevel(Application.levelCount-1);
					}
				} else {
					// This camera pose is read back by GUI_choose_dragonfly.Start so the camera
					// comes back to where it was.
					PRESETS.camera_transform_position = Camera.main.transform.position;
					PRESETS.camera_transform_rotation = Camera.main.transform.rotation;
					if(!clicked) {
						clicked = true;
						Application.LoadLevel(1);
					}
				}
			}
		}
	}

	public void Disable () {
		mat.SetFloat("_alpha", 0.3f);
	}
	
	public void Enable () {
		mat.SetFloat("_alpha", 1f);
	}
}
