// Stand-in for the Unity engine (GameObject): components, activation and GameObject.Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool persistent;
		internal bool inScene;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			objName = name;
			components.Add(new Transform { go = this });
			inScene = !Engine.buildingAsset;
			if (inScene) Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			if (value) Engine.AwakeTree(this);
			else Engine.StopInactiveCoroutines();
		}

		public Component GetComponent(Type type) {
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && c.IsAlive) return c;
			return null;
		}
		// A widget or script that the placeholder art lacks is added blank.
		public T GetComponent<T>() where T : Component {
			// Unity returns null for a missing component; this stub adds one instead.
			return (T)(GetComponent(typeof(T)) ?? AddComponent(typeof(T)));
		}
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (inScene && activeInHierarchy && !Engine.loading) Engine.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Active objects only; null when there is none.
		public static GameObject Find(string name) {
			return Engine.AllObjects().FirstOrDefault(g => g.objName == name && g.activeInHierarchy);
		}
	}
}
