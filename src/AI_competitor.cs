/*
 * Steers an AI racer by casting a fan of rays on both sides of its heading and turning away from
 * whatever they hit. Each frame it does nothing while the path follower has no speed, or for one
 * second after a collision. It also treats the racer as stuck if it moved less than 0.3 units in
 * 0.2 s. Ray hits are summed into a signed steering amount that goes to the child's
 * DragonFlyControl through TurnAI. When most rays hit it calls SpeedDown, and when almost none do
 * it calls Boost.
 */
using UnityEngine;
using System.Collections;

public class AI_competitor : MonoBehaviour {

	private MegaShapeFollow follow;
	public float distanceCheck = 4f;
	public float checkAngle = 30f;
	public float stepCheckAngle = 5f;
	private DragonFlyControl control;
    private Transform child;
	private ArrayList hitPoints;

	private float _rotationSpeed;
	private float t_secu;
	private static float delai_inactivite_apres_collision = 1f;
	private Vector3 lastPos_secu = Vector3.zero;
	private float t0_collision = -10f;
	private Transform transform_AI;
	private float lastTimeBoost;
	public float minimumTimeBoostInterval = 8.0f;
	public float ratioAngleCollisionImminente = 1.6f;
	
	// Use this for initialization
	void Start () {
		follow = GetComponent<MegaShapeFollow>();
		child = transform.GetChild(0).GetComponentInChildren<Transform>();
        control = child.gameObject.GetComponent<DragonFlyControl>();
		// The turn strength grows with angleAcceleration and falls with the frame time measured at
		// Start; for example 0.4 * 0.01 / 0.02 gives 0.2.
		_rotationSpeed = control.angleAcceleration * 0.01f / Time.deltaTime;
		transform_AI = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(follow.speed < float.Epsilon || (Time.time-t0_collision)<delai_inactivite_apres_collision)  // pas de vitesse = pas de direction à prendre
			return;

		// A position sample is taken every 0.2 s. If the racer moved less than 0.3 units since the
		// last one, it counts as stuck and reuses the collision pause.
		if(Time.time-t_secu>0.2f) {
			if((transform_AI.position-lastPos_secu).magnitude<0.3f) {
				t0_collision = Time.time;
			}
			lastPos_secu = transform_AI.position;
			t_secu = Time.time;
		}

		RaycastHit hitInfo = new RaycastHit();
		Quaternion rotation;
		float checkSpeed=0;
		int collisionImminenteCount=0;
		// With the default values the angles run from -30 to 30 in steps of 5. Skipping 0 leaves
		// 12 rays and keeps the divide by Mathf.Abs(angle) away from zero. Each ray's length
		// scales with the path speed.
		for (float angle = -checkAngle; angle <= checkAngle; angle += stepCheckAngle) {
			if(angle==0.0f) continue;
			Color rayColor = (angle<0f ? Color.green : Color.red);
			rotation = Quaternion.AngleAxis(angle, transform.up);
			Debug.DrawRay(child.transform.position, rotation * transform.forward*distanceCheck*follow.speed, rayColor);
       		if(Physics.Raycast(child.transform.position, rotation * transform.forward, out hitInfo, distanceCheck*follow.speed)
			   && hitInfo.transform.tag!="trigger"
			   && hitInfo.transform.tag!="finish") { // non prise en compte des portes et du finish
				collisionImminenteCount++;
				// Each hit pushes with the sign of its angle, and the push is stronger when the
				// hit is closer (2/distance). For example, with _rotationSpeed 0.2 and a hit at
				// +10° at distance 4: 0.2*5/60*0.5 ≈ 0.0083.
				checkSpeed += _rotationSpeed*5.0f * (angle/Mathf.Abs(angle)) / (checkAngle*2.0f) * (2f/hitInfo.distance);
			}
		}
		// choisir le bon checkSpeed en fonction de la vitesse et de la marge
		if(collisionImminenteCount > (checkAngle*2.0f/stepCheckAngle)*0.7) {
			checkSpeed*=ratioAngleCollisionImminente;
			control.SpeedDown();
		} else if(collisionImminenteCount < (checkAngle*2.0f/stepCheckAngle)*0.1f && Time.time - lastTimeBoost-control.dureeBoost > minimumTimeBoostInterval) {
			control.Boost();
			lastTimeBoost = Time.time;
		}
		control.TurnAI(checkSpeed);
	}

	/// <summary>
	/// CollideMe calls this when the racer hits an obstacle; it starts the same steering pause used
	/// for the stuck check.
	/// </summary>
	public void CollisionDetected() {
		t0_collision = Time.time;
	}
}
