/*
 * Drives one dragonfly, player or AI, along a MegaShapeFollow path by setting the path's speed and
 * its z rotation, while banking and bobbing the local model. Nothing moves until GO, and endRace
 * eases it to rest. The player steers through Turn and the AI through TurnAI. Stop and Restart
 * handle collisions, Boost adds acceleration for dureeBoost seconds, and Jump then GetDown run a
 * two-phase hop; otherwise the model hovers. For the player it copies the local position onto the
 * camera's tracked object and adjusts the camera depth.
 */
using UnityEngine;

public class DragonFlyControl : MonoBehaviour {

	public bool gamer;

	public float max_bank_angle = 60;
	public float acceleration = 0.1f;
	public float freinage = 1;
	public float max_speed = 10;
	public float min_speed = 2;
    public float speed = 0;
    public float angleAcceleration = 0.4f;
    private float rotationSpeed = 0;
	public float max_rotationSpeed=2;
    public float jumpOffset = 0.7f;
    public float jumpTime=1;
	public float dureeBoost=5.0f;
    private float bankSpeed = 0;
    private float bank = 0;
    public int nombreBoosts = 3;
    private int jump = 0;

    private bool accelere = false;
	
	private PositionInFOV PFOV;
	
	private float acceleration_origine;
	
	public AudioSource validBoost;
	
	public MegaShapeFollow megaFollow;

    private GameObject followMe;
	
	private bool go = false;

    private float orientation;
	
	private bool end = false;
	
	float _inputHorizontal;
	
	private float inputHorizontalFinal;

	public GameObject particules;
	
	// Use this for initialization
	void Start () {
		// Orientation starts from the path's current rotation, so the first Update does not snap
		// the heading.
		orientation = megaFollow.rotate.z;
		// While accelere is true, SpeedControl skips its clamp, which lets speed climb from 0 to
		// min_speed.
		accelere = true;
		if(gamer) {
			PFOV = Camera.main.GetComponent<PositionInFOV>();
			followMe = PFOV.gObject;
		}
		acceleration_origine = acceleration;
	}

	float t0;
	float t1;
	private float startPos0;
    private float startPos1;
	
	public float hoverSpeed = 10;
	public float hoverAmplitude = 0.005f;
	public float hoverOffset = 0.3f;
	public float ratioVitesseCollision=0.05f;

	// Update is called once per frame
	void Update () {
		if(!go || Time.timeScale==0)
			return;
		
		if(end) {
			transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.identity, Time.deltaTime);
			megaFollow.speed = Mathf.Lerp(megaFollow.speed, 0, Time.deltaTime);
			if(gamer) {
				followMe.transform.localPosition = transform.localPosition;
			}
			return;
		}

	    if(gamer) {								// le joueur est dirigé par le joystick
			if(!LetsTakeABreak && speed <= max_speed) {	// Cette vérification permet d'éviter le recalcul à chaque update alors que la vitesse n'augmente plus si stop()
				if (speed >= min_speed) {       // vitesse min atteinte
					accelere = false;
				}
				// These grow every frame and are capped in RotationControl; for example, with
				// angleAcceleration 0.4, bankSpeed gains 40 per frame and reaches the cap of 60 on
				// the second frame.
				rotationSpeed += angleAcceleration;
				bankSpeed += angleAcceleration * 100;
				// Eases the steering input toward the last value given to Turn instead of jumping
				// to it.
				_inputHorizontal = Mathf.Lerp(_inputHorizontal, inputHorizontalFinal, Time.deltaTime);
	            bank = _inputHorizontal * bankSpeed;
	            orientation += _inputHorizontal * rotationSpeed;
			}
	    }
	    else {								// AI racer
	        // The AI's speed clamp starts only once speed is in range and the racer is not
	        // jumping.
	        if(!LetsTakeABreak && speed >= min_speed && speed <= max_speed && jump==0) { // on évite de toucher au rotationSpeed durant le saut
	            accelere = false;       // vitesse min atteinte
	        }
	    }
		if(!LetsTakeABreak && speed < min_speed) {
			SpeedUp();
		}
		
		// During a boost, acceleration is multiplied by 1.01 each frame and then added to speed;
		// for example, 0.1 becomes about 0.105 after five frames. SpeedControl still clamps the
		// result to max_speed unless accelere is set.
		if(boost && Time.time-tBoost < dureeBoost) {
	        acceleration *= 1.01f;	
			SpeedUp();
			if(gamer) {
				PFOV.depth_adjustment = Mathf.Lerp(PFOV.depth_adjustment, -200f, Time.deltaTime);
			}
		}
		else if(speed > min_speed && Time.time-tBoost > dureeBoost) {	// stopBoost
			StopBoost();
			speed = Mathf.Lerp(speed, min_speed, Time.deltaTime);
			if(gamer) {
				PFOV.depth_adjustment = Mathf.Lerp(PFOV.depth_adjustment, -82f, Time.deltaTime);
			}
		}
			
		if(jump==1) {
			// The rise time shrinks as speed grows; with jumpTime 1, min_speed 2 and speed 4 it
			// lasts 0.5 s. GetDown starts as soon as local y reaches jumpOffset itself.
			transform.localPosition = new Vector3(transform.localPosition.x, EaseOut (Time.time - t0, startPos0, jumpOffset, jumpTime*min_speed/speed), transform.localPosition.z);
			if (transform.localPosition.y >= jumpOffset) {
				GetDown ();
	        }
	    }
	
	    SpeedControl();     // choisi le min du speed avec le max_speed
	    RotationControl();  // choisi le max du angle suivit le min du speed avec le max_angle
	
	    transform.localRotation = Quaternion.Euler(0, 0, bank);
	    megaFollow.rotate = new Vector3(0, 0, orientation);
	
	    if (jump == 2) {
	        // The descent goes from the height where GetDown ran to hoverOffset, over twice
	        // jumpTime; at the end EaseIn returns b + c.
	        transform.localPosition = new Vector3(transform.localPosition.x, EaseIn (Time.time - t1, startPos1, hoverOffset - startPos1, jumpTime * 2), transform.localPosition.z);
	        if (Time.time - t1 >= jumpTime * 2) {
	            jump = 0;
	        }
	    }

	    if (jump == 0) {	// on hover
	        // Hovering eases toward a sine bob around hoverOffset and also pulls local x and z
	        // back to 0.
	        transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0f, hoverAmplitude * Mathf.Sin(Time.time * hoverSpeed) + hoverOffset, 0f), Time.deltaTime);
	    }

	    if (gamer) {
			followMe.transform.localPosition = transform.localPosition;
	    }
	}

	public void endRace() {
		end = true;
		if(!gamer)
			return;
		GUI_race g = GameObject.FindObjectOfType<GUI_race>();
		g.StopRace();
	}

	public void SpeedUp() {
		speed+=acceleration;
	}

	public void SpeedDown() {
		speed-=freinage;
	}

    void SpeedControl() {
		// No clamp while a collision pause is active or while still accelerating to min_speed; the
		// path speed is set in every case.
		if(!LetsTakeABreak && !accelere)
	        speed = (speed > max_speed) ? max_speed : (speed < min_speed) ? min_speed : speed;
	    megaFollow.speed = speed;
	}

    void RotationControl() {
        rotationSpeed = (rotationSpeed > max_rotationSpeed) ? max_rotationSpeed : rotationSpeed;
        bankSpeed = (bankSpeed > max_bank_angle) ? max_bank_angle : bankSpeed;
        // on pourait utiliser clamp() mais avec jump = 2
	    bank = (bank < -max_bank_angle) ? -max_bank_angle : (bank > max_bank_angle) ? max_bank_angle : bank;
	}

	public void TurnAI(float _angle) {
		// The bank eases toward _angle × max_bank_angle, while the heading takes the whole _angle
		// in the same frame.
		bank = Mathf.LerpAngle(bank, _angle * max_bank_angle, Time.deltaTime);
		orientation += _angle;
	}

	public void Turn(int sens) {
        inputHorizontalFinal = sens;
	}
	
	public void Jump() {
		t0 = Time.time;
	    startPos0 = transform.localPosition.y;
	    jump = 1;
	}
	
	public void GetDown() {
		t1 = Time.time;
		startPos1 = transform.localPosition.y;
		jump = 2;
	}
	
	/// <summary>
	/// Cubic ease-out: it returns b at t = 0 and b + c at t = d. Halfway, (0.5-3)*0.25 + 1.5 =
	/// 0.875 of c.
	/// </summary>
	float EaseOut(float t, float b, float c, float d) {
		t=t/d;
	    return b + c * ((t-3)*t*t + 3*t);
	}

	/// <summary>
	/// Smoothstep ease-in: it returns b at t = 0, half of c at halfway, and b + c at t = d.
	/// </summary>
	float EaseIn (float t, float b, float c, float d) {
		t=t/d;
		return b+c*(-2*t*t*t+3*t*t);
	}
	
	// mécanisme de collision

	bool LetsTakeABreak = false;
	
    public bool boost = false;
    public float tBoost=0;

    int nombreBoostsConsommes = 0;

    public void Stop() {	// mécanisme de collision
		// With ratio 0.05, a speed of 10 drops to 0.5. Setting accelere keeps SpeedControl from
		// clamping it back up to min_speed, so after Restart, Update's SpeedUp brings it back
		// gradually.
		speed*=ratioVitesseCollision;
		StopBoost();
		accelere = true;
		LetsTakeABreak = true;
	}

	public void Restart() {	// mécanisme de collision
		LetsTakeABreak = false;
	}

	public void Boost() {
		if(boost || !go)
			return;
		// A boost is ignored while one is running, before GO, or once all nombreBoosts have been
		// used.
		if(nombreBoostsConsommes == nombreBoosts)		// plus de boost
			return;
		if(gamer) {
			Debug.Log(">>>>>>>>>>>>>>>>>>>>  BOOOOOOOOST !!!!!");
			particules.SetActive(true);
			validBoost.Play();
		} else {
			Debug.Log(">>>>>>>>>>>>>>>>>>>>  BOOST AI ! Reste "+(nombreBoosts - (nombreBoostsConsommes+1)));
		}
		nombreBoostsConsommes++;
		tBoost = Time.time;
		boost = true;
	}

	void StopBoost() {
		boost = false;
		acceleration=acceleration_origine;		// on lui donne sa vrai acceleration
		if(gamer) {
			try {
				// Hides the HUD object for the boost just used, for example "boost0" after the
				// first one. If that object is missing, the exception is caught and discarded.
				GameObject g = GameObject.Find("boost"+(nombreBoostsConsommes-1));
				g.SetActive(false);
			} catch(System.Exception) {}
			particules.SetActive(false);
		}
	}

	public int GetNumBoostConsommes() {
		return nombreBoostsConsommes;
	}

	public void GO() {
		go = true;
	}
}
