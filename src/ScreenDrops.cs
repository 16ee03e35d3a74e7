using UnityEngine;

public class ScreenDrops : MonoBehaviour
{
	
	public Camera cam;
	
	// Use this for initialization
	public void Start ()
	{
		if(cam==null)
		{
			cam = Camera.main; // get main camera...will not work if you don't have atleast one camera in ur scene!
		}
		if(cam==null)
		{
			// Without a camera, Update would fail on the null cam.
			enabled=false;
		}
		else if(cam.nearClipPlane>=1f)
		{
			Debug.LogWarning("ScreenDrops::Start() Camera nearClipPlane should be lower than 1.0");
		}
		// At distance one, the tan formula gives the exact view span, so nearClipPlane must stay
		// below 1.
		transform.localPosition = Vector3.forward;
		transform.localEulerAngles = Vector3.zero;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		//we set the x or y scale to FOV scale
		if(cam.pixelHeight>=cam.pixelWidth) // scale "y"
		{
			// Vertical view height at distance one. For example, a 60° FOV gives 2·tan(30°) ≈
			// 1.155. Portrait views use this larger height so the square covers both sides.
			transform.localScale = (2f * Mathf.Tan((cam.fieldOfView/2f)*Mathf.Deg2Rad)) * Vector3.one;
		}
		else
		{
			// In landscape, width is the larger side. At 60° and 16:9 the scale is 1.155 × 1.778 ≈
			// 2.05.
			transform.localScale = (2f * Mathf.Tan((cam.fieldOfView/2f)*Mathf.Deg2Rad)) * cam.aspect * Vector3.one;
		}
	}
}
