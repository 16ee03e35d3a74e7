/*
 * Shared button behaviour. A touch or click counts only if a ray from the parent camera hits this
 * object's collider and the material's _alpha is exactly 1. It then shifts the _node2 texture
 * offset to 0.5 to show the pressed look and plays the water-drop sound. About 0.15 s later,
 * Update puts the offset back to 0.
 */
using UnityEngine;

public class ClickBouton : MonoBehaviour {

	protected Material mat;
	protected Camera gui_cam;
	protected AudioSource waterDrop;
	protected float t0;

	// Use this for initialization
	public virtual void Start () {
		mat = renderer.material;
		gui_cam = GetComponentInParent<Camera>();
		waterDrop = GameObject.Find("Water drop").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = gui_cam.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			if(Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider==collider && mat.GetFloat("_alpha")==1f) {
				t0 = Time.time;
				mat.SetTextureOffset("_node2", new Vector2(0, 0.5f));
				waterDrop.Play();
			}
		}
		if(mat.GetTextureOffset("_node2").y==0.5f && Time.time-t0>0.15f) {
			mat.SetTextureOffset("_node2", new Vector2(0, 0));
		}
	}
}
