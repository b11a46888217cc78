// Stand-in for the Unity engine (UnityEngine.Object): object lifetime and Unity's null semantics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		internal string objName = "";

		public virtual string name {
			get { return objName; }
			set { objName = value; }
		}

		// Unity's "fake null": a destroyed object, or a component never attached to a GameObject.
		internal virtual bool IsAlive { get { return !destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null), bn = ReferenceEquals(b, null);
			if (an && bn) return true;
			if (bn) return !a.IsAlive;
			if (an) return !b.IsAlive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Destroy takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (!IsNull(obj)) Engine.pendingDestroy.Add(obj);
		}
		public static void DontDestroyOnLoad(Object obj) {
			var go = obj is Component c ? c.gameObject : obj as GameObject;
			// Root objects only: on a child it has no effect.
			if (go != null && go.transform.parent == null) go.persistent = true;
		}
		// Active objects only, as in Unity.
		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}
		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}
		public static Object[] FindObjectsOfType(Type type) {
			return Engine.AllComponents().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
		}
		public static Object Instantiate(Object original) {
			if (original is GameObject go) return Engine.Clone(go);
			if (original is Component c) return Engine.Clone(c.gameObject).GetComponent(c.GetType());
			return original;
		}
	}
}
