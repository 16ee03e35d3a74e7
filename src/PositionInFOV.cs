using UnityEngine;

public class PositionInFOV : MonoBehaviour {

	public GameObject gObject;
	public float depth_adjustment = -82f;

	// Place la caméra derrière gObject, un peu au-dessus, à -depth_adjustment/100 unités, et la tourne vers lui.
	void Update () {
		Transform cible = gObject.transform;
		float distance = -depth_adjustment/100f;
		transform.position = cible.position - cible.forward*distance + Vector3.up*distance*0.3f;
		transform.rotation = Quaternion.LookRotation(cible.position - transform.position);
	}
}
