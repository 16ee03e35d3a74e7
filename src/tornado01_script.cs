using UnityEngine;

public class tornado01_script : MonoBehaviour {
  	public float rotationSpeed = 250.0f;
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so the speed is in degrees per second around local Y.
		transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
	}
}
