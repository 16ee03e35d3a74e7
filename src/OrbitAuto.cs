/*
 * Circles the camera around target at a fixed distance, turning 5 degrees per second about the
 * vertical axis and always facing the target.
 */
using UnityEngine;
	
public class OrbitAuto : MonoBehaviour {

	public GameObject target;
	public float distance;
	private float vitesse_rotation;

	// Use this for initialization
	void Start () {
		// A distance of 0 means the current camera-to-target distance is used.
		if(distance == 0f)
			distance = Vector3.Magnitude(target.transform.position - camera.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		camera.transform.rotation = Quaternion.LookRotation(target.transform.position - camera.transform.position);
		vitesse_rotation = Time.deltaTime*5.0f;
		camera.transform.rotation *= Quaternion.Euler(0,vitesse_rotation,0);
		// The camera is placed distance units back along its new facing, so the target stays
		// centred.
		camera.transform.position = camera.transform.rotation * new Vector3(0,0,-distance) + target.transform.position;
	}
}
