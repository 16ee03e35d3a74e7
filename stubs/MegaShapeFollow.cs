// Stand-in for MegaShapeFollow, the path follower of an outside spline package that cannot be had
// here. It carries its object at speed units a second along its heading, rotate.z degrees to the
// left of the way it faced at the start, and Alpha is how far it has gone in that first direction.
using UnityEngine;

public class MegaShapeFollow : MonoBehaviour {

	public float speed;
	public Vector3 rotate;

	private Vector3 depart;
	private Vector3 direction;
	private Quaternion rotationDepart;

	public float Alpha {
		get { return Vector3.Dot(transform.position - depart, direction); }
	}

	void Start () {
		depart = transform.position;
		rotationDepart = transform.rotation;
		direction = transform.forward;
	}

	void Update () {
		transform.rotation = rotationDepart * Quaternion.Euler(0, -rotate.z, 0);
		transform.position = transform.position + transform.forward * speed * Time.deltaTime;
	}
}
