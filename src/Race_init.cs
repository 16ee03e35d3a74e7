/*
 * Prepares a race scene on start: it keeps the screen awake, textures the dragonfly's child meshes
 * from the selected preset, puts the inspector textures on the tree and skybox materials, sets
 * ambient light, and resets time scale and audio pause. Preload and OpenLevel share asyncOpe: the
 * first starts loading scene 1 in the background and holds its activation, and the second releases
 * it once the load is ready.
 */
using UnityEngine;
using System.Collections;

#region Update
	/*
	*	Pour que la scène choisie se charge en background
	*/
#endregion
[ExecuteInEditMode]
public class Race_init : MonoBehaviour {

	/// <summary>
	/// These materials are shared by the scene's trees, so UpdateTextures changes every object that
	/// uses them.
	/// </summary>
	public Material bark,trunk,branches,leaves;

	public Texture2D bark_texture;
	public Texture2D trunk_texture;
	public Texture2D branches_texture;
	public Texture2D leaves_texture;

	public Material skybox;
	public Texture skybox_texture;

	public Color haze = new Color(147.0f/255.0f,163f/255.0f,206f/255.0f);
	public Color ambient_color = new Color(0.47f,0.47f,0.47f);
	public bool raceMode;
	public GameObject DragonFly_gamer;
	string libellule;

	/// <summary>
	/// Only Preload sets this, and OpenLevel does nothing while it is null.
	/// </summary>
	AsyncOperation asyncOpe;

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		UpdateDragonFly ();
		UpdateTextures ();
		RenderSettings.ambientLight = ambient_color;

		Time.timeScale = 1;
		AudioListener.pause = false;
	}
	
	/// <summary>
	/// Loading starts only from scene 0, and activation is switched off so the loaded scene waits
	/// for OpenLevel.
	/// </summary>
	void Preload(){
		Debug.Log("LoadedLevel : "+Application.loadedLevel);
		switch(Application.loadedLevel){
		case 0: // Si on charge le menu actuel, la scene qu'on préload correstpond a la premiere(1)
			{
				asyncOpe = Application.LoadLevelAsync(1);
				break;
			}
		}

		if (asyncOpe != null)
		{
			Debug.Log("asyncOpe : " + asyncOpe);
			asyncOpe.allowSceneActivation = false;
		}
	}
	public IEnumerator OpenLevel(){
		if(asyncOpe == null){
			yield break;
		}
		// While activation is held, Unity stops the progress at 0.9, so this loop ends at 0.9 and
		// not at 1.
		while(asyncOpe.progress < 0.9f){
			Debug.Log("asyncOpe n'est pas done...");
			yield return null;
		}
		Debug.Log("Chargé !");
		asyncOpe.allowSceneActivation = true;
	}
	// Update is called once per frame
	void Update () {}
	
	void UpdateTextures () {
		bark.mainTexture = bark_texture;
		trunk.mainTexture = trunk_texture;
		branches.mainTexture = branches_texture;
		leaves.mainTexture = leaves_texture;
		skybox.SetTexture("_Tex",skybox_texture);
		RenderSettings.skybox = skybox;
	}

	public void UpdateDragonFly() {
		if(!DragonFly_gamer)
		{
			return;
		}
		// Met une texture par matériau à chaque fois , en chargeant la texture sélectionnée
		Transform[] transfs = DragonFly_gamer.GetComponentsInChildren<Transform>();

		// Child names select a slot of the current preset: 0 for the body, 1 for the head, 2 for
		// the wings and 3 for both Mesh parts; any other name is skipped. In the editor the shared
		// material asset is changed, and elsewhere a per-renderer copy.
		foreach(Transform t in transfs){
			switch(t.name){
			case "Corps":
				if(Application.isEditor){
					t.renderer.sharedMaterial.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][0]);
				}
				else
				{
					t.renderer.material.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][0]);
				}
				break;
			case "Mesh_002":
			case "Mesh_003":
				if(Application.isEditor){
					t.renderer.sharedMaterial.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][3]);
				}
				else
				{
					t.renderer.material.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][3]);
				}
				break;
			case "Tete":
				if(Application.isEditor){
					t.renderer.sharedMaterial.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][1]);
				}
				else
				{
					t.renderer.material.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][1]);
				}
				break;
			case "wing_right1":
			case "wing_right2":
			case "wing_right004":
			case "wing_right005":
				if(Application.isEditor){
					t.renderer.sharedMaterial.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][2]);
				}
				else
				{
					t.renderer.material.mainTexture = Resources.Load<Texture2D>(PRESETS.dragonFlies[PRESETS.currentDF][2]);
				}
				break;
			}
			
		}
	}
}
