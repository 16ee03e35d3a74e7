/*
 * Drives the race HUD and the player's input. Start splits the MegaShapeFollow objects into the
 * player and competitors and builds one boost-bar segment per available boost. Update turns
 * touches, mouse, keys and joystick buttons into DragonFlyControl.Turn and Boost calls and drains
 * the active boost segment. OnGUI shows rank and elapsed time until StopRace sets ended, then
 * fades to black and opens the end popup. Pause and UnPause work with the pause popup, which stops
 * and restarts time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_race : MonoBehaviour {

	public Transform left;
	public Transform right;
	private Transform boostBouton;
	private Transform pause;
	public Camera gui_cam;
	public DragonFlyControl control;
	public GUIText GUIText_position;
	public GUIText GUIText_temps;
	public GUITexture black;
	public GUIText GUIText_BestTime;
	public AudioSource validBoost;

	private float T0;
	private int nombre_joueurs;
	/// <summary>
	/// Each entry pairs "gamer" or "competitor" with that racer's follower; checkPosition re-sorts
	/// it on every call.
	/// </summary>
	private List<KeyValuePair<string, MegaShapeFollow>> listeJoueurs;
	public GameObject poc;
	/// <summary>
	/// Set by StartRace; until then the timer text stays empty.
	/// </summary>
	public bool race_started;
	private bool won;
	/// <summary>
	/// Draining fraction of the current boost segment, from 1 (full) to 0 (spent).
	/// </summary>
	private float iter_boost = 1f;
	/// <summary>
	/// Fade progress, raised by 0.002 per OnGUI call once the race has ended.
	/// </summary>
	private float itemLerpBlack;
	/// <summary>
	/// Set when the fade completes so the end sequence runs only once and OnGUI does nothing
	/// afterwards.
	/// </summary>
	private bool loadingTransition;
	private bool ended;
	public int position;
	private bool gaucheTap;
	private bool droiteTap;
	private bool pauseMode;
	private GameObject pausePopup;

	// Use this for initialization
	void Start () {
		black.color = new Vector4(0.0f,0.0f,0.0f,0.0f);
		
		MegaShapeFollow[] allMegaShapeFollows =  FindObjectsOfType<MegaShapeFollow>();
		listeJoueurs = new List<KeyValuePair<string, MegaShapeFollow>>();
		// Followers with no DragonFlyControl child are skipped and not counted as racers.
		foreach (MegaShapeFollow i_follow in allMegaShapeFollows){
			DragonFlyControl df;
			try{
				df = i_follow.GetComponentInChildren<DragonFlyControl>();
			}catch(System.Exception){
				continue;
			}
			if(df == null){
				continue;
			}
			if(df.gamer){
				listeJoueurs.Add(new KeyValuePair<string,MegaShapeFollow>("gamer",i_follow));
			}else{
				listeJoueurs.Add(new KeyValuePair<string,MegaShapeFollow>("competitor",i_follow));
			}
		}
		nombre_joueurs = listeJoueurs.Count;


		/// CREATION DE LA BARRE BOOST

		GameObject boost_baseObj = GameObject.Find("Boost_ref");
		GameObject boost_idle_baseObj = GameObject.Find("Boost_idle_ref");

		// Segment width is the template collider's depth on z.
		Bounds bounds_boost = boost_baseObj.collider.bounds;
		float offset = 0.0f; //en metres
		// x0 centres the row on the template's local x: with 3 boosts, a width of 1 and no gap, x0
		// = -1.5 + 0.5 = -1, so segments sit at -1, 0 and 1.
		float x0 = -(control.nombreBoosts*bounds_boost.size.z + (control.nombreBoosts-1)*offset)*0.5f + bounds_boost.size.z*0.5f;

		for(int i = 0 ; i < control.nombreBoosts ; i++){
			GameObject instantiatedObj = Instantiate(boost_baseObj) as GameObject;
			GameObject instantiatedIdleObj = Instantiate(boost_idle_baseObj) as GameObject;
			instantiatedObj.transform.parent = boost_baseObj.transform.parent;
			// Update looks segments up by this name, so the "boost"+index pattern must match
			// there.
			instantiatedObj.name = "boost"+i;
			instantiatedObj.transform.position = boost_baseObj.transform.position;
			instantiatedObj.transform.rotation = boost_baseObj.transform.rotation;
			instantiatedObj.transform.localPosition = new Vector3(x0 + i*(bounds_boost.size.z + offset), instantiatedObj.transform.localPosition.y, 1.0f);

			instantiatedIdleObj.transform.parent = boost_idle_baseObj.transform.parent;
			instantiatedIdleObj.transform.position = boost_idle_baseObj.transform.position;
			instantiatedIdleObj.transform.rotation = boost_idle_baseObj.transform.rotation;
			// The idle copy shares its segment's x and y but sits at z 2, one unit deeper than the
			// segment at z 1.
			instantiatedIdleObj.transform.localPosition = new Vector3(instantiatedObj.transform.localPosition.x, instantiatedObj.transform.localPosition.y, 2.0f);
		}
		// The templates are hidden only after cloning, because GameObject.Find does not return
		// inactive objects.
		boost_baseObj.SetActive(false);
		boost_idle_baseObj.SetActive(false);
		
		boostBouton = GameObject.Find("BOOST BOUTON").transform;
		pause = GameObject.Find("PAUSE").transform;
	}

	void OnGUI(){
		// Nothing is drawn while paused (timeScale 0) or once the end transition has started.
		if(loadingTransition || Time.timeScale == 0.0f){
			return;
		}

		if(left == null || right == null || GUIText_position == null || GUIText_temps == null || GUIText_BestTime == null){
			return;
		}

		// The rank is placed 20 pixels in from one top corner, the timer from the other, and the
		// best time 80 pixels down on the timer's side.
		GUIText_position.pixelOffset = new Vector2(Screen.width*0.5f - 20.0f,Screen.height*0.5f-20.0f);
		GUIText_temps.pixelOffset = new Vector2(-Screen.width*0.5f + 20.0f,Screen.height*0.5f-20.0f);
		GUIText_BestTime.pixelOffset = new Vector2(-Screen.width*0.5f + 20.0f,Screen.height*0.5f-80.0f);

		if(!ended){
			GUIText_position.text = checkPosition();
			GUIText_temps.text = checkTime();
		}else{
			left.gameObject.SetActive(false);
			right.gameObject.SetActive(false);
			// Once these objects are inactive, Find returns null and the first call throws on
			// every later frame; the catch absorbs it.
			try{
				GameObject.Find("BOOST BOUTON").SetActive(false);
				GameObject.Find("PAUSE").SetActive(false);
				GameObject.Find("Boosts").SetActive(false);
			}catch(System.Exception){
			}
			// The result is taken from the last rank checkPosition computed.
			won = position == 1;

			black.gameObject.SetActive(true);
			black.pixelInset = new Rect(-Screen.width*0.5f,-Screen.height*0.5f,Screen.width,Screen.height);
			// Vector4.Lerp clamps its factor, so alpha reaches exactly 1 once itemLerpBlack
			// reaches 1, after 500 OnGUI calls.
			black.color = Vector4.Lerp(new Vector4(0.0f,0.0f,0.0f,0.0f),
			                           new Vector4(0.0f,0.0f,0.0f,1.0f),
			                           itemLerpBlack);
			itemLerpBlack += 0.002f;
			if(black.color.a == 1.0f){
				loadingTransition = true;


				AI_competitor[] competitors = FindObjectsOfType<AI_competitor>();
				foreach(AI_competitor c in competitors){
					c.gameObject.SetActive(false);
				}
				Debug.Log("TRANSITION !");
				// At full black the AI racers are disabled, the leaderboard component on poc is
				// turned on and the "Popup" prefab is created.
				poc.GetComponent<LeaderBoardSample>().enabled = true;
				Instantiate(Resources.Load("Popup",typeof(GameObject)));
			}
		}
	}

	void Update () {

		if(ended){
			return;
		}

		// While paused, steering is held at neutral and all other input is ignored.
		if(pauseMode){
			control.Turn(0);
			return;
		}

		gaucheTap = false;
		droiteTap = false;

		if((Input.touchCount > 0 || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))){
			// The ray comes from the GUI camera, so it hits the on-screen buttons rather than the
			// world.
			Ray ray = gui_cam.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider.transform == left.transform){
					gaucheTap = true;
					control.Turn(1);
				}
				if(hit.collider.transform == right.transform){
					droiteTap = true;
					control.Turn(-1);
				}
				if(hit.collider.transform == boostBouton.transform){
					// A boost tap first sets steering to neutral.
					control.Turn(0);
					iter_boost = 1f;
					control.Boost();
				}
				if(hit.collider.transform == pause.transform){
					Pause();
				}
			}
			// Steering returns to neutral when the touch ends or the mouse button is released.
			if(Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetMouseButtonUp(0)){
				control.Turn(0);
			}
		}

		// Space and joystick buttons 0 to 2 boost; buttons 4/6 steer left and 5/7 steer right, and
		// releasing them, like releasing the arrow keys, sets steering to neutral.
		if(Input.GetKeyDown(KeyCode.Space)){
			control.Boost();
			iter_boost = 0.0f;
			control.Turn(0);
		}
		if(Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.JoystickButton2)){
			control.Boost();
			iter_boost = 0.0f;
			control.Turn(0);
		}
		if(Input.GetKeyDown(KeyCode.JoystickButton6) || Input.GetKeyDown(KeyCode.JoystickButton4)){
			gaucheTap = true;
			control.Turn(1);
		}
		if(Input.GetKeyDown(KeyCode.JoystickButton7) || Input.GetKeyDown(KeyCode.JoystickButton5)){
			droiteTap = true;
			control.Turn(-1);
		}
		if(Input.GetKeyUp(KeyCode.JoystickButton6) || Input.GetKeyUp(KeyCode.JoystickButton4)){
			gaucheTap = false;
			control.Turn(0);
		}
		if(Input.GetKeyUp(KeyCode.JoystickButton7) || Input.GetKeyUp(KeyCode.JoystickButton5)){
			droiteTap = false;
			control.Turn(0);
		}
		
		if( Input.GetKeyDown(KeyCode.LeftArrow) ){
			gaucheTap = true;
			control.Turn(1);
		}
		if( Input.GetKeyDown(KeyCode.RightArrow) ){
			droiteTap = true;
			control.Turn(-1);
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow)){
			gaucheTap = false;
			control.Turn(0);
		}
		if(Input.GetKeyUp(KeyCode.RightArrow)){
			droiteTap = false;
			control.Turn(0);
		}
		if(Input.GetKeyDown("return")){
			Pause();
		}
		// The arrow buttons' emission fades toward red during a boost and back to white
		// afterwards, about a tenth of the gap per frame at 100 fps.
		if(!control.boost){
			left.renderer.material.SetColor("_EmisColor",Color.Lerp(left.renderer.material.GetColor("_EmisColor"),Color.white,Time.deltaTime*10f));
			right.renderer.material.SetColor("_EmisColor",Color.Lerp(right.renderer.material.GetColor("_EmisColor"),Color.white,Time.deltaTime*10f));
		}else{
			left.renderer.material.SetColor("_EmisColor",Color.Lerp(left.renderer.material.GetColor("_EmisColor"),Color.red,Time.deltaTime*10f));
			right.renderer.material.SetColor("_EmisColor",Color.Lerp(right.renderer.material.GetColor("_EmisColor"),Color.red,Time.deltaTime*10f));

			// With dureeBoost 2 and 0.5 s since tBoost, iter_boost is 0.75; with 2 boosts consumed
			// the mask goes to segment "boost1", the one in use.
			iter_boost = 1.0f - (Time.time - control.tBoost)/control.dureeBoost;
			GameObject.Find("boost"+(control.GetNumBoostConsommes()-1)).renderer.material.SetFloat("_mask",iter_boost);
		}
	}

	public void StartRace(){
		race_started = true;
		T0 = Time.time;
	}

	/// <summary>
	/// The returned value is the start time T0, not the elapsed time.
	/// </summary>
	public float StopRace(){
		ended = true;
		return T0;
	}

	private string checkPosition(){
		listeJoueurs.Sort(delegate(KeyValuePair<string,MegaShapeFollow> firstPair, 
		                            KeyValuePair<string,MegaShapeFollow> nextPair)
		                  {
			// Sorting by descending Alpha puts the racer furthest along first: with 4 racers and
			// the player at index 1, the text is "2/4" and position becomes 2.
			return nextPair.Value.Alpha.CompareTo(firstPair.Value.Alpha);
		}
		);
		for(int i = 0 ; i < listeJoueurs.Count ; i++){
			if(listeJoueurs[i].Key == "gamer"){
				position = (i+1);
				return (i+1).ToString() + '/' + nombre_joueurs;
			}
		}
		// With no "gamer" entry the text is empty and position keeps its last value.
		return string.Empty;
	}
	private string checkTime(){
		if(race_started){
			return Truncate(Time.time - T0,2).ToString();
		}
		return string.Empty;
	}
	/// <summary>
	/// Cuts toward zero rather than rounding: 12.3456 with 2 digits gives 1234.56, truncated to
	/// 1234, then 12.34.
	/// </summary>
	public static float Truncate(float value, int digits) {
		double mult = System.Math.Pow(10.0, digits);
		double result = System.Math.Truncate( mult * value ) / mult;
		return (float) result;
	}
	private void Pause(){
		pauseMode = true;
		pause.renderer.material.SetColor("_EmisColor",Color.red);
		// Time itself is stopped by the popup's own Start, not here.
		pausePopup = Instantiate(Resources.Load("Popup Pause",typeof(GameObject))) as GameObject;
		pausePopup.transform.parent = gui_cam.transform;

		Debug.Log("**********************  PAUSE  *************************");
	}
	public void UnPause(){
		pauseMode = false;
		pause.renderer.material.SetColor("_EmisColor",Color.white);
		// Time is restarted and the popup is destroyed here; the caller resumes the audio listener
		// first.
		Time.timeScale = 1f;
		Destroy(pausePopup);
		Debug.Log("**********************  UNPAUSE  *************************");
	}
}
