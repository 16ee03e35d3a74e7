using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the game host, as a player types it.
static class Jeu {

	// A launch with these saved preferences and the scripts' statics as at a first start.
	public static void Lancer (string prefs = "") {
		File.WriteAllText("PlayerPrefs.txt", prefs);
		PRESETS.freeVersion = false;
		PRESETS.camera_transform_position = Vector3.zero;
		PRESETS.camera_transform_rotation = new Quaternion();
		SlideShow.nombre_de_slides = 6;
		SlideShow.currentSlide = 0;
		QualitySettings.currentLevel = QualityLevel.Good;
		GameHost.Start();
	}

	// What the commands print.
	public static string Jouer (params string[] commandes) {
		StringWriter sortie = new StringWriter();
		TextWriter avant = Console.Out;
		Console.SetOut(sortie);
		try {
			foreach(string c in commandes) {
				GameHost.Command(c);
			}
		} finally {
			Console.SetOut(avant);
		}
		return sortie.ToString();
	}

	// Launches and opens the race of this slide, up to the end of the countdown.
	public static void Course (int slide = 0) {
		Lancer();
		Jouer("key return", "wait 0.1");
		for(int i = 0; i < slide; i++) {
			Jouer("key right");
		}
		Jouer("key return", "wait 4.1");
		Assert.Equal(slide + 2, Application.loadedLevel);
	}

	// Waits, a tenth of a second at a time, until the condition holds; returns what was printed.
	public static string Attendre (Func<bool> condition, float secondes) {
		string sortie = "";
		for(float t = 0; t < secondes && !condition(); t += 0.1f) {
			sortie += Jouer("wait 0.1");
		}
		Assert.True(condition());
		return sortie;
	}

	public static GameObject Objet (string nom) {
		return GameObject.Find(nom);
	}

	public static DragonFlyControl Joueur () {
		return Objet("Joueur").transform.GetComponentInChildren<DragonFlyControl>();
	}

	public static string Texture (string nom) {
		return Objet(nom).renderer.material.mainTexture.name;
	}
}
