/*
 * Holds global state shared across scenes in static fields. The selected dragonfly, the selected
 * race and the unlock level are each written to PlayerPrefs whenever they are set. The stored
 * camera pose is kept only in memory. Awake keeps the object alive across scene loads and reloads
 * the three saved values.
 */
using UnityEngine;
using System.Collections.Generic;

public class PRESETS: MonoBehaviour {

	/*
	 *  VARIABLES OBSERVERS
	 */
	
	public static bool freeVersion = false;
	public static int nombre_circuits_disponible_version_gratuite = 1;
	private static int _currentDF = 0;
	private static int _currentRace = 0;
	private static int _unlockLevel = 0;
	
	/// <summary>
	/// Each entry lists four texture and material names for one dragonfly look.
	/// </summary>
	public static List<List<string>> dragonFlies = new List<List<string>>{
		new List<string>{ "dragonfly_body1"									,"eye-texture_red","blur_wing"				,"dragonfly_wing_yellow"},
		new List<string>{ "body_blue"											,"eye-texture_red","blur_wing_blue"			,"dragonfly_wing_blue"},
		new List<string>{ "body_mauve"										,"eye-texture_red","blur_wing_rose"			,"dragonfly_wing_rose"},
		new List<string>{ "bodyNormal copy"							,"eye-texture_red","blur_wing_blue"			,"dragonfly_wing_blue"},
		new List<string>{ "bodyRedBlue"									,"eye-texture_red","blur_wing_red"			,"dragonfly_wing_red"},
		new List<string>{ "bodyRedJaune"									,"eye-texture_red","blur_wing"				,"dragonfly_wing_yellow"},
		new List<string>{ "bodyVert"											,"eye-texture_red","blur_wing_green"			,"dragonfly_wing_vert"}
	};
	public static Vector3 camera_transform_position;
	public static Quaternion camera_transform_rotation;
	
	public static int currentDF{
		get{ return _currentDF; }
		set{
			// Every assignment, even of an unchanged value, is also written to PlayerPrefs.
			_currentDF = value;
			PlayerPrefs.SetInt("currentDF", value);
		}
	}
	public static int currentRace{
		get{ return _currentRace; }
		set{
			_currentRace = value;
			PlayerPrefs.SetInt("currentRace", value);
		}
	}
	public static int unlockLevel{
		get{ return _unlockLevel; }
		set{
			_unlockLevel = value;
			PlayerPrefs.SetInt("unlockLevel", value);
		}
	}

	void Awake(){
		DontDestroyOnLoad(this);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at 0 for all
		// three; the setters then write those values back.
		currentDF = PlayerPrefs.GetInt("currentDF"); /// DragonFly n° 0
		currentRace = PlayerPrefs.GetInt("currentRace"); /// Race n° 0
		unlockLevel = PlayerPrefs.GetInt("unlockLevel"); /// Level Max n° 0
		
		// These six keys are reset to 1000 on every Awake, overwriting whatever was stored.
		PlayerPrefs.SetInt("race1", 1000);
		PlayerPrefs.SetInt("race2", 1000);
		PlayerPrefs.SetInt("race3", 1000);
		PlayerPrefs.SetInt("race4", 1000);
		PlayerPrefs.SetInt("race5", 1000);
		PlayerPrefs.SetInt("race6", 1000);
	}
}
