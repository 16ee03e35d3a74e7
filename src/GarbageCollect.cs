/*
 * Unloads unused assets, then asynchronously loads the scene whose index is PRESETS.currentRace.
 */
using UnityEngine;

public class GarbageCollect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		AsyncOperation async = Application.LoadLevelAsync(PRESETS.currentRace);
		async.allowSceneActivation = true;
	}
	
}
