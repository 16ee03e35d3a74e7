/*
 * Builds a horizontal row of slide objects from the vignettes textures at start and tracks the
 * selected one. Static fields share the slide count, world width, pixel width and current index.
 * Start must run before currentSlide is set, because the setter clamps against the count. Each
 * slide's vertical texture offset marks whether it is available, and isAvailable reads this back.
 */
using UnityEngine;
using System.Collections.Generic;


public class Slide2 : MonoBehaviour {
	public static float nombre_de_slides;
	public static float slideWidth;
	public static float slideWidthPixel;
	public static float gap = 5;
	private static int _currentSlide;
	public static int currentSlide
	{
		get
		{
			return _currentSlide;
		}
		
		set
		{
			// Clamps into the range from 0 to count-1. With 4 slides, 7 becomes 3 and -2 becomes
			// 0.
			_currentSlide = value < 0  ? 0 : value > (int)nombre_de_slides - 1 ? (int)nombre_de_slides - 1 : value;
		}
	}
	public int freenbr=5;
	public bool freevers=true;
	public List<Texture2D> vignettes = new List<Texture2D>();

	// Use this for initialization
	void Start () {
		nombre_de_slides = vignettes.Count;
		GameObject go = gameObject; 
		for (int i = 0; i <  nombre_de_slides ; i++) {
			
			GameObject slide = Instantiate(Resources.Load("Slide")) as GameObject;
			if(i==0) go=slide;

			slide.transform.parent = transform;

			slideWidth = slide.renderer.bounds.size.x;
					// With width 10 and gap 5, the slides sit at x = 0, 15 and 30.
					slide.transform.localPosition = new Vector3( i *(slideWidth+gap), 0,0);
			slide.renderer.material.SetTexture("_node2", vignettes[i]);
			slide.name="slide "+(i+1);
			// The free version gives slides below freenbr an offset of about 0.667 and the rest 0.
			// Otherwise, slides up to freenbr inclusive get about 0.667 and later ones about
			// 0.333.
			if(freevers){
				Debug.Log("GRATUIT");
				if(i>=freenbr)slide.renderer.material.SetTextureOffset("_node2", new Vector2((float)0,(float)0.0f));
				else slide.renderer.material.SetTextureOffset("_node2", new Vector2((float)0,(float)0.666666666666666666666666666667f));
			}else{
				if(freenbr<i)slide.renderer.material.SetTextureOffset("_node2", new Vector2((float)0,(float)0.3333333333333333333333333333333f));
				else slide.renderer.material.SetTextureOffset("_node2", new Vector2((float)0,(float)0.666666666666666666666666666667f));
			}
		}

		Camera cam = transform.parent.GetComponent<Camera>();
		// This is the screen-space x distance from the first slide to a point one width plus gap
		// to its right. The parent needs a Camera.
		slideWidthPixel = (cam.WorldToScreenPoint( new Vector3(go.transform.position.x+go.renderer.bounds.size.x +gap, go.transform.position.y,go.transform.position.z))-cam.WorldToScreenPoint(go.transform.position)).x;
		
	}

	public bool isAvailable(){
		GameObject go = transform.GetChild(currentSlide).gameObject;
		// The child index must match currentSlide. An offset of 0.6 or more counts as available.
		return go.renderer.material.GetTextureOffset("_node2").y<0.6f ? false : true;
	}
}
