/*
 * Hides the renderers found under theObject at start while something is inside this object's
 * trigger, and shows them again when it leaves.
 */
using UnityEngine;

public class DisableObjects : MonoBehaviour {

	public GameObject theObject;
	
	private Renderer[] renders;

	// Use this for initialization
	void Start () {
		// Collected once here, so renderers added later are never toggled.
		Component[] tempRenders = theObject.transform.GetComponentsInChildren(typeof(Renderer));
		renders = new Renderer[tempRenders.Length];
		for (int i = 0; i < tempRenders.Length; i++) {
			renders[i] = tempRenders[i] as Renderer;
		}
		if (renders == null){
			renders = new Renderer[0];
		}
	}
	
	void OnTriggerEnter () {
		foreach(Renderer renderer in renders){
			renderer.enabled = false;
		}
	}

	void OnTriggerExit () {
		foreach(Renderer renderer in renders){
			renderer.enabled = true;
		}
	}
}
