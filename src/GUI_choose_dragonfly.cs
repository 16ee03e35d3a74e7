/*
 * Dragonfly selection screen. Left and right keys, or taps on the left and right objects, step
 * PRESETS.currentDF around PRESETS.dragonFlies with wraparound and then animate the shown model.
 * The model slides off one side until its renderer is no longer visible, Race_init.UpdateDragonFly
 * swaps it, and it reappears on the other side and slides back to its starting point. In the free
 * version, OnGUI covers every dragonfly except the first with an image and dims the Play button.
 */
using UnityEngine;

public class GUI_choose_dragonfly : MonoBehaviour {

	public Transform left;
	public Transform right;
	
	public Camera gui_cam;
	
	public Transform df;

	private Vector3 position;

	private int mouvement=0;

	protected bool gaucheTap=false;
	protected bool droiteTap=false;

	Renderer rend;
	Race_init race_init;

	protected AudioSource woosh;
	protected AudioSource waterDrop;
	
	private ClickBouton_Play bouton;
	
	// Use this for initialization
	void Start () {
		// This starting position is the rest point every slide returns to.
		position = df.position;
		rend = df.GetComponentInChildren<Renderer>();
		race_init = FindObjectOfType<Race_init>();
		// Restores the camera pose that ClickBouton_Play saved, skipping it while either value is
		// still at its default.
		if(PRESETS.camera_transform_rotation!=Quaternion.identity && PRESETS.camera_transform_position!=Vector3.zero) {
			Camera.main.transform.position = PRESETS.camera_transform_position;
			Camera.main.transform.rotation = PRESETS.camera_transform_rotation;
		}
		woosh = GameObject.Find("Woosh").GetComponent<AudioSource>();
		waterDrop = GameObject.Find("Water drop").GetComponent<AudioSource>();
		bouton = FindObjectOfType<ClickBouton_Play>();
	}
	
	void OnGUI () {
		if(PRESETS.freeVersion && PRESETS.currentDF>0) {
			Vector2 position = (Vector2)Camera.main.WorldToScreenPoint(df.transform.position);
			GUI.DrawTexture(new Rect(position.x, position.y, 350, 150), Resources.Load("available_in_fullgrame", typeof(Texture2D)) as Texture2D);
			bouton.Disable();
		}
		else {
			bouton.Enable();
		}
	}

	// Update is called once per frame
	protected virtual void Update () {
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){
			Ray ray = gui_cam.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)){
				if(hit.collider.transform == left.transform) {	
                    // Resetting mouvement makes a new press start again from the slide-out, even
                    // partway through an animation.
                    mouvement = 0; 
                    previousDragonFly();
					gaucheTap = true;
					woosh.Play();
				}
				if(hit.collider.transform == right.transform) {
                    mouvement = 0; 
					nextDragonFly();
					droiteTap = true;
					woosh.Play();
				}
			}
		}
		if(Input.GetKeyDown("left")) {
            mouvement = 0; 
			previousDragonFly();
			gaucheTap = true;
			woosh.Play();
		}
		if(Input.GetKeyDown("right")) {
            mouvement = 0; 
			nextDragonFly();
			droiteTap = true;
			woosh.Play();
		}
		// If both flags are set in the same frame, this block clears droiteTap, so the left
		// animation wins.
		if(gaucheTap) {
			droiteTap = false;
			switch(mouvement) {
				case 0: 
					// Going back slides the model toward camera right; once it is off screen it
					// jumps to 5 units on the left and slides back in.
					df.transform.position = Vector3.Lerp(df.position, Camera.main.transform.right*10+position, Time.deltaTime);
					if(!rend.isVisible) {
						df.position = -Camera.main.transform.right*5+position;
						race_init.UpdateDragonFly();
						mouvement = 1;
					}
					break;
				case 1: 
					// A fixed lerp of 0.25 per frame, not scaled by frame time, that snaps into
					// place once within 0.1 units.
					df.position = Vector3.Lerp (df.position, position, 0.25f);
					if((df.position-position).magnitude<0.1f) {
						df.position = position;
						mouvement = 0;
						gaucheTap = false;
					}
					break;
			}
		}

		if(droiteTap) {
			gaucheTap = false;
			switch(mouvement) {
				case 0: 
					df.transform.position = Vector3.Lerp(df.position, -Camera.main.transform.right*10+position, Time.deltaTime); 
					if(!rend.isVisible) {
						df.position = Camera.main.transform.right*5+position;
						race_init.UpdateDragonFly();
						mouvement = 1;
					}
					break;
				case 1: 
					df.position = Vector3.Lerp (df.position, position, 0.25f);
					if((df.position-position).magnitude<0.1f) {
						df.position = position;
						mouvement = 0;
						droiteTap = false;
					}
					break;
			}
		}
	}

	private void nextDragonFly()
	{
		// Wraps from the last index to 0; with 3 dragonflies, 2 goes to 0.
		PRESETS.currentDF = (PRESETS.currentDF == PRESETS.dragonFlies.Count - 1) ? 0 : PRESETS.currentDF + 1;
	}

	private void previousDragonFly()
	{
		// Wraps from 0 to the last index; with 3 dragonflies, 0 goes to 2.
		PRESETS.currentDF = (PRESETS.currentDF == 0) ? PRESETS.dragonFlies.Count - 1 : PRESETS.currentDF - 1;
	}
}
