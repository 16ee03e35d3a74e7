// Stand-in for the Unity engine (UnityEngine), which cannot be had here: time, input, physics,
// levels, resources, saved preferences and the settings the scripts touch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		internal static double temps;
		public static float time { get { return (float)temps; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Space, Return, LeftArrow, RightArrow,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7 }

	// Set by the host for each frame.
	public static class Input {
		internal static HashSet<string> enfoncees = new HashSet<string>(), relachees = new HashSet<string>(), aRelacher = new HashSet<string>();
		internal static List<Touch> touches = new List<Touch>(), touchesSuivantes = new List<Touch>();
		internal static bool souris, sourisAvant; // the left button, this frame and the one before
		static readonly string[] noms = { "space", "return", "left", "right" };

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 ever reads as down here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && souris; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !sourisAvant; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !souris && sourisAvant; }
		public static bool GetKeyDown(string name) { return enfoncees.Contains(name); }
		public static bool GetKeyUp(string name) { return relachees.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Nom(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Nom(key)); }
		static string Nom(KeyCode key) {
			return key >= KeyCode.JoystickButton0 ? "joystick button " + (key - KeyCode.JoystickButton0) : noms[(int)key];
		}
		internal static void FinImage() {
			enfoncees.Clear();
			relachees = aRelacher;
			aRelacher = new HashSet<string>();
			touches = touchesSuivantes;
			touchesSuivantes = new List<Touch>();
			sourisAvant = souris;
			souris = false;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
		// The nearest enabled collider that the ray enters within distance, leaving out one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Colliders()) {
				Bounds b = c.bounds;
				float entree = 0, sortie = float.PositiveInfinity;
				bool dedans = true;
				for (int i = 0; i < 3; i++) {
					float o = Axe(origin, i), v = Axe(d, i), min = Axe(b.min, i), max = Axe(b.max, i);
					dedans &= o >= min && o <= max;
					if (Math.Abs(v) < 1e-9) {
						if (o < min || o > max) sortie = -1;
						continue;
					}
					float t1 = (min - o) / v, t2 = (max - o) / v;
					entree = Math.Max(entree, Math.Min(t1, t2));
					sortie = Math.Min(sortie, Math.Max(t1, t2));
				}
				if (!dedans && entree <= sortie && entree <= distance && (hitInfo.collider == null || entree < hitInfo.distance)) {
					hitInfo.collider = c;
					hitInfo.distance = entree;
				}
			}
			return hitInfo.collider != null;
		}
		static float Axe(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	}

	public class AsyncOperation {
		internal int niveau;
		public bool isDone { get; internal set; }
		// The stand-in loads a level at once: held back from activation, it stands at 0.9.
		public float progress { get { return isDone ? 1f : 0.9f; } }
		public bool allowSceneActivation = true;
	}

	// Levels load at the end of the frame.
	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.niveaux.Count; } }
		public static bool isEditor { get { return false; } }
		public static void LoadLevel(int index) { Engine.niveauDemande = index; }
		/// <summary>
		/// An unknown name makes First throw InvalidOperationException here, where Unity logs an
		/// error and loads nothing.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Engine.niveaux.First(n => n.Value.Key == name).Key); }
		public static AsyncOperation LoadLevelAsync(int index) {
			AsyncOperation op = new AsyncOperation { niveau = index };
			Engine.operations.Add(op);
			return op;
		}
	}

	// A prefab that the host registered, else a blank placeholder image in the Resources folder.
	public static class Resources {
		static Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();
		public static Object Load(string path) {
			GameObject prefab;
			if (Engine.prefabs.TryGetValue(path, out prefab)) return prefab;
			if (!images.ContainsKey(path) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				images[path] = new Texture2D(1, 1) { name = path };
			Texture2D image;
			return images.TryGetValue(path, out image) ? image : null;
		}
		public static Object Load(string path, Type systemTypeInstance) {
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// An empty body that returns nothing, whereas Unity frees unreferenced assets and returns
		/// an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	// Kept in a file of the working directory.
	public static class PlayerPrefs {
		const string fichier = "PlayerPrefs.txt";
		static Dictionary<string, int> valeurs;
		static Dictionary<string, int> Valeurs {
			get {
				if (valeurs == null) {
					valeurs = new Dictionary<string, int>();
					if (File.Exists(fichier))
						foreach (string[] l in File.ReadAllLines(fichier).Select(l => l.Split('=')))
							valeurs[l[0]] = int.Parse(l[1]);
				}
				return valeurs;
			}
		}
		public static int GetInt(string key) { int v; return Valeurs.TryGetValue(key, out v) ? v : 0; }
		/// <summary>
		/// Rewrites the whole file at each changed value, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting. An unchanged value writes nothing.
		/// </summary>
		public static void SetInt(string key, int value) {
			int v;
			if (Valeurs.TryGetValue(key, out v) && v == value) return;
			valeurs[key] = value;
			File.WriteAllLines(fichier, valeurs.Select(p => p.Key + "=" + p.Value));
		}
		internal static void Relire() { valeurs = null; }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class RenderSettings {
		public static Color ambientLight;
		public static Material skybox;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class GL {
		/// <summary>
		/// Empty body, so nothing is cleared, unlike Unity, which clears the target with the
		/// camera's skybox.
		/// </summary>
		public static void ClearWithSkybox(bool clearDepth, Camera camera) {}
	}
}
