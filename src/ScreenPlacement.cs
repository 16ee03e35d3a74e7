using UnityEngine;

public class ScreenPlacement : MonoBehaviour {

	public Vector2 pixelOffset;

	private Vector3 depart;
	private Vector3 droite;
	private Vector3 haut;
	private float pixelsParUnite;

	// Use this for initialization
	void Start () {
		Camera cam = transform.parent.GetComponent<Camera>();
		depart = transform.position;
		droite = cam.transform.right;
		haut = cam.transform.up;
		pixelsParUnite = cam.WorldToScreenPoint(depart+droite).x - cam.WorldToScreenPoint(depart).x;
	}
	
	// Garde l'objet à sa place de départ à l'écran, décalé de pixelOffset pixels.
	void Update () {
		transform.position = depart + (droite*pixelOffset.x + haut*pixelOffset.y)/pixelsParUnite;
	}
}
