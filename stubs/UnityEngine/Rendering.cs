// Stand-in for the Unity engine (UnityEngine), which cannot be had here: cameras, materials,
// renderers, colliders, sound and GUI elements. Nothing is drawn or heard: what stands for the
// screen and the speakers is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	// Perspective and full screen.
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float demiHauteur { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public static Camera main {
			get { return Engine.Actifs().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(pixelWidth * 0.5f * (1 + l.x / (l.z * demiHauteur * aspect)), pixelHeight * 0.5f * (1 + l.y / (l.z * demiHauteur)), l.z);
		}
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 d = new Vector3((s.x / pixelWidth * 2 - 1) * demiHauteur * aspect, (s.y / pixelHeight * 2 - 1) * demiHauteur, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
		internal static bool Voit(Vector3 p) {
			foreach (Camera c in FindObjectsOfType<Camera>()) {
				Vector3 s = c.WorldToScreenPoint(p);
				if (c.enabled && s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) return true;
			}
			return false;
		}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are dropped, so this stub's texture has no size, unlike Unity's.
		/// </summary>
		public Texture2D(int width, int height) {}
	}

	public class Material : Object {
		Dictionary<string, float> flottants = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> decalages = new Dictionary<string, Vector2>();
		Dictionary<string, Color> couleurs = new Dictionary<string, Color>();
		public int renderQueue = 2000;

		public Material() {}
		public Material(Material source) {
			name = source.name;
			renderQueue = source.renderQueue;
			flottants = new Dictionary<string, float>(source.flottants);
			textures = new Dictionary<string, Texture>(source.textures);
			decalages = new Dictionary<string, Vector2>(source.decalages);
			couleurs = new Dictionary<string, Color>(source.couleurs);
		}
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Texture GetTexture(string n) { Texture t; return textures.TryGetValue(n, out t) ? t : null; }
		public void SetTexture(string n, Texture t) { textures[n] = t; }
		public float GetFloat(string n) { float f; return flottants.TryGetValue(n, out f) ? f : 0; }
		public void SetFloat(string n, float f) { flottants[n] = f; }
		public Vector2 GetTextureOffset(string n) { Vector2 v; return decalages.TryGetValue(n, out v) ? v : new Vector2(0, 0); }
		public void SetTextureOffset(string n, Vector2 v) { decalages[n] = v; }
		public Color GetColor(string n) { Color c; return couleurs.TryGetValue(n, out c) ? c : new Color(0, 0, 0, 0); }
		public void SetColor(string n, Color c) { couleurs[n] = c; }
	}

	// A box the size of its object's scale.
	public class Renderer : Component {
		public bool enabled = true;
		Material partage, propre;
		public Material sharedMaterial { get { return partage; } set { partage = value; propre = null; } }
		// Its own copy of the shared material, made on first use.
		public Material material {
			get { if (propre == null && partage != null) propre = new Material(partage); return propre; }
		}
		/// <summary>
		/// Always one element, the object's own copy, whereas Unity returns every material of the
		/// renderer.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } }
		public Bounds bounds { get { return Engine.Boite(transform); } }
		/// <summary>
		/// Tests only the box's center point against each camera. Unity counts the renderer as
		/// visible when any part of its bounds is seen.
		/// </summary>
		public bool isVisible { get { return enabled && Camera.Voit(bounds.center); } }
		internal void ApresCopie() { if (propre != null) partage = propre; propre = null; }
	}

	// A box the size of its object's scale.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return Engine.Boite(transform); } }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { Console.WriteLine("[sound] " + name + (clip ? " plays " + clip.name : "")); }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Animator : Behaviour {
		/// <summary>
		/// Does nothing here, unlike Unity, which switches the animator to that state.
		/// </summary>
		public void Play(string stateName) {}
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture image) { if (image) Engine.dessinees.Add(image); }
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Vector2 pixelOffset;
	}

	// Placed as the engine places it: its position in viewport units, its pixelInset in pixels.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal Rect rectangle {
			get {
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && rectangle.Contains(screenPosition); }
	}
}
