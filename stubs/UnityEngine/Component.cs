// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): messages and coroutines.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		internal override bool IsAlive { get { return !destroyed && go != null && !go.destroyed; } }

		public override string name {
			get { return go != null ? go.name : objName; }
			set { if (go != null) go.name = value; else objName = value; }
		}
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }

		// Searches the object and its children; when none has one, T is added to the object itself.
		public T GetComponentInChildren<T>() where T : Component {
			// Unity returns null here when no child has T, instead of adding one.
			return (T)(Engine.FindInChildren(go, typeof(T)) ?? go.AddComponent(typeof(T)));
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && c.IsAlive)
					received |= Engine.Call(c, methodName, value, out _);
			if (!received) Engine.Error("SendMessage " + methodName + " has no receiver on " + go.name);
		}
	}

	public class Behaviour : Component {
		internal bool enabledValue = true;
		/// <summary>
		/// This stub only stores the flag; Unity also calls OnEnable or OnDisable when the value
		/// changes on an active object.
		/// </summary>
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			Engine.Call(this, methodName, value, out object result);
			return Engine.StartCoroutine(this, (IEnumerator)result, methodName);
		}
		// Stops only the coroutines started by this name on this component.
		public void StopCoroutine(string methodName) {
			foreach (var co in Engine.coroutines.Where(co => co.owner == this && co.methodName == methodName))
				co.done = true;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float waitUntil;
		internal int waitFrame;		// resumes on a later frame
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
