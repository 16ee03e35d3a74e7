// The game host, the program's start: the engine would load each level from a scene file and run
// its frames; here Levels builds each level's objects as its scene file would, and the host loads
// level 0 and runs frames from commands typed one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class GameHost {

	public static void Main () {
		Start();
		string ligne;
		while((ligne = Console.ReadLine()) != null) {
			Command(ligne);
		}
	}

	public static void Start () {
		Engine.Reset();
		Levels.Register();
		Engine.LoadLevel(0);
	}

	public static void Command (string ligne) {
		string[] mots = ligne.Trim().Split(new[] {' '}, 2);
		string argument = mots.Length > 1 ? mots[1].Trim() : "";
		switch(mots[0]) {
			case "key":
				Input.enfoncees.Add(argument);
				Input.aRelacher.Add(argument);
				Engine.Frame();
				break;
			case "hold":
				Input.enfoncees.Add(argument);
				Engine.Frame();
				break;
			case "release":
				Input.relachees.Add(argument);
				Engine.Frame();
				break;
			case "tap":
			case "click":
				Tap(argument, mots[0] == "click");
				break;
			case "wait":
				int images = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture)/Engine.pas);
				for(int i = 0; i < images; i++) {
					Engine.Frame();
				}
				break;
			case "show":
				Console.WriteLine("level " + Application.loadedLevel + " \"" + Engine.niveaux[Application.loadedLevel].Key + "\"");
				foreach(GUIText t in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.enabled)) {
					Console.WriteLine(t.name + ": " + t.text);
				}
				Console.WriteLine("currentDF " + PRESETS.currentDF + ", currentRace " + PRESETS.currentRace);
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: key NAME, hold NAME, release NAME, tap OBJECT, click OBJECT, wait SECONDS, show");
				break;
		}
	}

	// A touch, or a left mouse click, that begins on the object's place on screen and ends the next frame.
	static void Tap (string nom, bool souris) {
		GameObject objet = GameObject.Find(nom);
		if(objet == null) {
			Console.WriteLine("nothing named " + nom + " on screen");
			return;
		}
		GUITexture texture = objet.GetComponent<GUITexture>();
		Vector2 position;
		if(texture != null) {
			Rect r = texture.rectangle;
			position = new Vector2(r.x + r.width/2, r.y + r.height/2);
		} else {
			Camera cam = objet.transform.GetComponentInParent<Camera>() ?? Camera.main;
			position = cam.WorldToScreenPoint(objet.collider.bounds.center);
		}
		if(souris) {
			Input.mousePosition = position;
			Input.souris = true;
		} else {
			Input.touches.Add(new Touch { position = position, phase = TouchPhase.Began });
			Input.touchesSuivantes.Add(new Touch { position = position, phase = TouchPhase.Ended });
		}
		Engine.Frame();
	}
}
