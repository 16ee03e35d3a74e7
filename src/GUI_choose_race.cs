/*
 * Runs the race-selection screen: taps, clicks and arrow keys step SlideShow.currentSlide, and the
 * slide strip eases toward that slide each frame. Start collects the scene objects and may restore
 * a stored camera pose; Update mirrors the slide into PRESETS.currentRace, handles input, shows or
 * hides the arrows at the ends, and moves the strip while a move flag is set. The play button is
 * enabled only while the slideshow reports the current slide as available.
 */
using UnityEngine;

public class GUI_choose_race : GUI_choose_dragonfly {

	private ScreenPlacement screenPlacement;
	private ClickBouton_Play bouton;
	private SlideShow slideshow;

	private GameObject back;
	private GameObject left;
	private GameObject right;

	void Start () {
		// The ScreenPlacement sits on the same object as the SlideShow; its pixelOffset is the
		// value that scrolls the strip.
		screenPlacement = FindObjectOfType<SlideShow>().GetComponent<ScreenPlacement>();
		bouton = FindObjectOfType<ClickBouton_Play>();
		slideshow = FindObjectOfType<SlideShow>();

		// The stored camera pose is applied only when the position is not zero and the rotation is
		// not the identity.
		if(PRESETS.camera_transform_rotation != Quaternion.identity && PRESETS.camera_transform_position != Vector3.zero){
			Camera.main.transform.position = PRESETS.camera_transform_position;
			Camera.main.transform.rotation = PRESETS.camera_transform_rotation;
		}

		back = GameObject.Find("BACK");
		woosh = GameObject.Find("Woosh").GetComponent<AudioSource>();
		waterDrop = GameObject.Find("Water drop").GetComponent<AudioSource>();

		left = GameObject.Find("LEFT");
		right = GameObject.Find("RIGHT");
	}
	
	protected override void Update () {
		// This copy runs before this frame's input, so a slide change reaches PRESETS.currentRace
		// on the next frame.
		PRESETS.currentRace = SlideShow.currentSlide;

		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){
			Ray ray = gui_cam.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider.transform == left.transform){
					SlideShow.currentSlide--;
					gaucheTap = true;
					woosh.Play();
				}
				if(hit.collider.transform == right.transform){
					SlideShow.currentSlide++;
					droiteTap = true;
					woosh.Play();
				}
				// BACK resets its texture offset, plays the drop sound and loads scene index 0.
				if(hit.collider.transform == back.transform){
					back.renderer.material.SetTextureOffset("_node2",new Vector2(0,0));
					waterDrop.Play();
					Application.LoadLevel(0);
				}
			}
		}

		if (Input.GetKeyDown("left")){
			SlideShow.currentSlide--;
			gaucheTap = true;
			woosh.Play();
		}
		if (Input.GetKeyDown("right")){
			SlideShow.currentSlide++;
			droiteTap = true;
			woosh.Play();
		}

		// The arrows are hidden at the first and last slide, so a tap cannot step past either end.
		if(SlideShow.currentSlide == 0){
			left.SetActive(false);
		}else{
			left.SetActive(true);
		}

		if(SlideShow.currentSlide == (SlideShow.nombre_de_slides-1)){
			right.SetActive(false);
		}else{
			right.SetActive(true);
		}

		if(gaucheTap){
			droiteTap = false;
			// Each frame covers a deltaTime*5 share of the remaining distance; with currentSlide 2
			// and slideWidthPixel 300 the target is (-600, 0), and at 60 fps about 8% of the gap
			// closes per frame.
			screenPlacement.pixelOffset = Vector2.Lerp(screenPlacement.pixelOffset,new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f),Time.deltaTime*5.0f);
			
			// The play button follows the availability of the slide now being shown.
			if(!slideshow.isAvailable()){
				bouton.Disable();
			}else{
				bouton.Enable();
			}
			
			// Once within 0.1 pixel the offset snaps to the exact target and the flag clears,
			// ending the easing.
			if((screenPlacement.pixelOffset - new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f)).magnitude < 0.1f){
				screenPlacement.pixelOffset = new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f);
				gaucheTap = false;
			}
		}
		
		if(droiteTap){
			// Only one direction flag stays set, so a right move cancels a left move still in
			// progress.
			gaucheTap = false;
			screenPlacement.pixelOffset = Vector2.Lerp(screenPlacement.pixelOffset,new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f),Time.deltaTime*5.0f);
			
			if(!slideshow.isAvailable()){
				bouton.Disable();
			}else{
				bouton.Enable();
			}
			
			if((screenPlacement.pixelOffset - new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f)).magnitude < 0.1f){
				screenPlacement.pixelOffset = new Vector2(-SlideShow.currentSlide * SlideShow.slideWidthPixel , 0.0f);
				droiteTap = false;
			}
		}
	}

	void OnGUI(){
	}
}
