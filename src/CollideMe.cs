/*
 * Handles a racer's trigger contacts. An obstacle with no special tag has its collider disabled
 * and fades toward 0.15 alpha for tempsInactiviteApresCollision seconds, then is re-enabled and
 * fades back. Only the most recent obstacle is tracked, so a new hit restores the previous one at
 * once. Obstacle and player hits run Ralentissement. The finish tag ends the race for the player
 * only, and the trigger tag makes the racer jump.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollideMe : MonoBehaviour {

	DragonFlyControl controler;
	bool collided;
	public int ayoye=0;
	private float t0=0;
	
	public static float tempsInactiviteApresCollision = 3f;
	
	//SON COLLISION
	List<AudioClip> contacts;
	public AudioClip contact1;
	public AudioClip contact2;
	public AudioClip contact3;
	public AudioClip contact4;
	AudioSource audiosource;
	AI_competitor ai;
	Collider lastCollider;
	private float alpha = 1f;
	MegaShapeFollow wayc;

	// Use this for initialization
	void Start () {
		controler = GetComponent<DragonFlyControl>();
		contacts = new List<AudioClip>{contact1,contact2,contact3,contact4};
		audiosource =  GetComponent<AudioSource>();
		if(!controler.gamer) {
			// AI racers keep their AI_competitor on the parent object so obstacle hits can pause
			// its steering.
			ai = transform.parent.GetComponent<AI_competitor>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(lastCollider==null)
			return;
		Renderer r;
		// An obstacle without its own renderer is faded through a sibling named "Tronc".
		if(lastCollider.gameObject.renderer==null) {
			r = lastCollider.transform.parent.FindChild("Tronc").renderer;
		} else {
			r = lastCollider.renderer;
		}
		// alpha is a single field, so the fade back in starts from wherever the fade out stopped;
		// both lerp at 10 × deltaTime.
		if(Time.time-t0 > tempsInactiviteApresCollision && r.material.GetFloat("_alpha")<1) {
			lastCollider.enabled = true;
			alpha = Mathf.Lerp(alpha, 1f, Time.deltaTime*10f);
			r.material.SetFloat("_alpha", alpha);
		}
		else if(Time.time-t0 < tempsInactiviteApresCollision) {
			alpha = Mathf.Lerp(alpha, 0.15f, Time.deltaTime*10f);
			r.material.SetFloat("_alpha", alpha);
		}
	}
	
	void OnTriggerEnter(Collider collision) { 
		switch (collision.transform.tag) { 

			default: 
				if(lastCollider != null) {	// l'obstacle touché avant revient tout de suite
					lastCollider.enabled = true;
					(lastCollider.gameObject.renderer==null ? lastCollider.transform.parent.FindChild("Tronc").renderer : lastCollider.renderer).material.SetFloat("_alpha", 1f);
				}
				collision.collider.enabled = false;
				lastCollider = collision;
				t0 = Time.time;
				if(ai!=null) {
					ai.CollisionDetected();
				}
				StartCoroutine("Ralentissement");
				// ayoye goes down by one for each obstacle hit; other tags leave it alone.
				ayoye--;
				break; 
			case "player": 
				StartCoroutine("Ralentissement");
				break; 
			case "finish": 
				// An AI racer crossing the finish changes nothing.
				if(!controler.gamer)
					return;
				Debug.Log("RACE ENDED !!!");
				controler.endRace();
				break;
			case "trigger":
				controler.Jump();
				break;
		} 
	}

	/// <summary>
	/// Cuts speed through Stop, plays a sound only for the player, then after 0.5 s lets
	/// acceleration resume through Restart.
	/// </summary>
	IEnumerator Ralentissement() {
		controler.Stop();
		if (controler.gamer) {	// Un seul son de colision
			// The integer Random.Range excludes its upper bound, so any of the four clips can
			// play.
			audiosource.clip = contacts[Random.Range(0,contacts.Count)];
			audiosource.Play();
		}
		yield return new WaitForSeconds(0.5f);
		controler.Restart();
	}
}
