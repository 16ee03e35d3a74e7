// Stand-in for the Unity engine (UnityEngine), which cannot be had here: objects, components,
// behaviours and the transform hierarchy that the scripts use. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		static int compteur;
		internal int id = ++compteur;
		internal bool detruit;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		internal virtual bool vivant { get { return !detruit; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.vivant; }
		public static bool operator ==(Object a, Object b) {
			bool va = a, vb = b;
			return va && vb ? ReferenceEquals(a, b) : va == vb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object Cloner() {
			Object c = (Object)MemberwiseClone();
			c.id = ++compteur;
			return c;
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws InvalidCastException here, where
		/// Unity copies that component's whole object and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instancier((GameObject)original); }
		/// <summary>
		/// Only whole objects can be destroyed here. Unity's Destroy can also remove a single
		/// component, which throws here.
		/// </summary>
		public static void Destroy(Object o) { Engine.Detruire((GameObject)o); }
		/// <summary>
		/// Takes only a component and marks its root object. Unity also accepts a GameObject, which
		/// throws here.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((Component)o).transform.racine.gameObject.garder = true; }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.Actifs().SelectMany(g => g.composants.OfType<T>()).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Camera camera { get { return _gameObject.GetComponent<Camera>(); } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		internal override bool vivant { get { return !detruit && _gameObject && _gameObject.composants.Contains(this); } }

		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) {
			List<Component> liste = new List<Component>();
			Parcourir(transform, type, liste);
			return liste.ToArray();
		}
		static void Parcourir(Transform t, Type type, List<Component> liste) {
			if (!t.gameObject.activeInHierarchy) return;
			liste.AddRange(t.gameObject.composants.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform enfant in t.enfants) Parcourir(enfant, type, liste);
		}
		public T GetComponentInParent<T>() where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Appeler(this, methodName, null)); }
		public void StartCoroutine(IEnumerator routine) { if (routine != null) Engine.Demarrer(this, routine); }
	}

	public class WaitForSeconds {
		internal float duree;
		public WaitForSeconds(float seconds) { duree = seconds; }
	}

	public class GameObject : Object {
		internal List<Component> composants = new List<Component>();
		internal bool actif = true, garder, asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objets.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c._gameObject = this;
			composants.Add(c);
			if (c is MonoBehaviour) Engine.aEveiller.Add((MonoBehaviour)(Component)c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return composants.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return transform.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return actif; } }
		public bool activeInHierarchy { get { return actif && !detruit && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { actif = value; }

		public static GameObject Find(string name) { return Engine.Actifs().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Actifs().FirstOrDefault(g => g.tag == tag); }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> enfants = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attacher(value);
				position = p;
				rotation = r;
			}
		}
		internal void Attacher(Transform p) {
			if (_parent != null) _parent.enfants.Remove(this);
			_parent = p;
			if (p != null) p.enfants.Add(this);
		}
		internal Transform racine { get { return _parent == null ? this : _parent.racine; } }
		internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set {
				if (_parent == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return enfants.Count; } }
		public Transform GetChild(int index) { return enfants[index]; }
		/// <summary>
		/// Matches direct children by exact name only, while Unity's Transform.Find also follows
		/// paths such as "a/b".
		/// </summary>
		public Transform FindChild(string name) { return enfants.FirstOrDefault(t => t.name == name); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }
	public class SerializeField : Attribute {}
	/// <summary>
	/// The type is ignored, so AddComponent adds no required component here, unlike Unity.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) {} }
	public class ExecuteInEditMode : Attribute {}
}
