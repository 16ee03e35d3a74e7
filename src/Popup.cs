/*
 * Shows the end-of-race popup with yes and no buttons. It slides up from below the screen toward
 * the centre, and a click on either button loads the last scene in the build. Start must find a
 * child named "no background", because Update and ResetTexture use no without a null check.
 * Popup_Pause reuses these fields and the texture reset.
 */
using UnityEngine;
using System.Collections;

public class Popup : MonoBehaviour {

	protected GUITexture yes;
	protected GUITexture no;
	
	public Texture2D texture_bouton_on;
	protected Texture texture_bouton_off;

	protected bool clicked;

	protected virtual void Start () {
		GUITexture[] textures = GetComponentsInChildren<GUITexture>();

		foreach(GUITexture t in textures){
			// Names are matched case-insensitively; "yes background" may be absent, and every
			// later use of yes is guarded.
			if(t.name.ToLower() == "yes background"){
				yes = t;
			}else if(t.name.ToLower() == "no background"){
				no = t;
			}else{
			}
		}

		// no's starting texture becomes the idle look that ResetTexture restores.
		texture_bouton_off = no.texture;
		transform.localPosition = new Vector3(0.5f,-1.0f,0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Left arrow or Return goes to the "Choose DragonFly" scene; the right arrow reloads the
		// current race.
		if( Input.GetKeyUp("left"))
			Application.LoadLevel("Choose DragonFly");
		if( Input.GetKeyUp("right"))
			Application.LoadLevel(PRESETS.currentRace);
		
		if( Input.GetKeyDown("return"))
			Application.LoadLevel("Choose DragonFly");

		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){

			if(yes != null){
				if (yes.HitTest(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition) && !clicked){
					// clicked blocks a second click from starting another load.
					clicked = true;
					yes.texture = texture_bouton_on;
					Application.LoadLevel(Application.levelCount-1);
				}
			}
			if (no.HitTest(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition) && !clicked){
				clicked = true;
				no.texture = texture_bouton_on;
				// The no button also sets the selected race back to 0 before loading.
				PRESETS.currentRace = 0;
				Application.LoadLevel(Application.levelCount-1);
			}

		}
		
		// Each frame covers a deltaTime*2.5 share of the gap to the centre, starting from y -1.
		transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(0.5f,0.5f,0f),Time.deltaTime*2.5f);

		if(yes != null){
			// While either button shows a non-idle texture, ResetTexture is started, and it
			// restores the idle look after one second.
			if (yes.texture != texture_bouton_off || no.texture != texture_bouton_off){
				StartCoroutine(ResetTexture());
			}
		}else{
			if (no.texture != texture_bouton_off){
				StartCoroutine(ResetTexture());
			}
		}
	}

	protected IEnumerator ResetTexture(){
		yield return new WaitForSeconds(1.0f);
		if(yes != null){
			yes.texture = texture_bouton_off;
		}
		no.texture = texture_bouton_off;
	}
}
