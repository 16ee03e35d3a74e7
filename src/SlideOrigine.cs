/*
 * Builds a row of slides from the Slide resource under this object, one per thumbnail, and marks
 * each one free, locked or open by the vertical offset of its _node2 texture. The size, widths and
 * current slide are static, so all instances share them.
 */
using UnityEngine;
using System.Collections.Generic;
public class SlideOrigine : MonoBehaviour {

	public static float nombre_de_slides;
	public static float slideWidth;
	public static float slideWidthPixel;
	public static float gap = 5;
	
	public List<Texture2D> vignettes = new List<Texture2D>();
	
	
	private static int _currentSlide;
	public static int currentSlide {
		get
		{
			return _currentSlide;
		}
		set
		{
			// Keeps the index in 0..count-1; with 4 slides, 7 becomes 3.
			_currentSlide = value < 0 ? 0 : value > nombre_de_slides - 1 ? (int)nombre_de_slides - 1 : value;
		}
	}
	// Use this for initialization
	void Start () {
		nombre_de_slides = vignettes.Count;
		GameObject firstObject = this.gameObject;
		for (int i = 0; i < nombre_de_slides; i++) {
			GameObject slide = Instantiate(Resources.Load("Slide")) as GameObject;
			if(i==0) firstObject = slide;
			slide.transform.parent = this.transform;
			slideWidth = slide.renderer.bounds.size.x;
			slide.transform.localPosition = new Vector3(i * (slideWidth + gap), 0);
			slide.renderer.material.SetTexture("_node2", vignettes[i]);
			slide.name = "slide "+(i+1);
			
			// Free version: the first nombre_circuits_disponible_version_gratuite slides get 2/3
			// and the rest 0. Otherwise slides up to unlockLevel get 2/3 and later ones 1/3.
			if(PRESETS.freeVersion){
                Debug.Log("GRATUIT");
				if(i >= PRESETS.nombre_circuits_disponible_version_gratuite){
					slide.renderer.material.SetTextureOffset("_node2", new Vector2(0,0f));
				}else{
					slide.renderer.material.SetTextureOffset("_node2", new Vector2(0,2f/3f ));
				}
			}else{
				if(PRESETS.unlockLevel < i){
					slide.renderer.material.SetTextureOffset("_node2", new Vector2(0,1f/3f));
				}else{
					slide.renderer.material.SetTextureOffset("_node2", new Vector2(0,2f/3f));
				}
			}
		}
		Camera cam = transform.parent.GetComponent<Camera>();
		// This is the screen width of one slide plus the gap, taken from the first slide, and it
		// needs a Camera on the parent.
		slideWidthPixel = cam.WorldToScreenPoint(new Vector3(
		                              firstObject.transform.position.x+firstObject.renderer.bounds.size.x+gap,
		                              firstObject.transform.position.y,
		                              firstObject.transform.position.z) ).x - cam.WorldToScreenPoint(firstObject.transform.position).x;
	}
	
	public bool isAvailable(){
		GameObject o = transform.GetChild(currentSlide).gameObject;
		// Only the 2/3 offset passes the 0.6 test.
		return o.renderer.material.GetTextureOffset("_node2").y < 0.6f ? false : true;
	}
	
}
