// Stand-in for the Unity engine (Transform): hierarchy, positions (translation only, no renderer) and child look-up.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent {
			get { return parentValue; }
			set {
				var world = position;
				if (parentValue != null) parentValue.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentValue = value;
				if (value != null) value.children.Add(this);
				else if (gameObject.inScene) Engine.roots.Add(gameObject);
				position = world;
				if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
			}
		}

		public Vector3 position {
			// The world position here is just the parent's position plus localPosition, ignoring
			// the parent's rotation and scale, which Unity's Transform applies.
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public void Rotate(Vector3 euler) { rotation = Quaternion.Euler(rotation.euler + euler); }
		public Vector3 TransformPoint(Vector3 p) { return position + p; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// A child that the placeholder art lacks is created blank (design: "blank placeholders").
		public Transform Find(string path) {
			var t = this;
			foreach (var part in path.Split('/')) {
				var next = t.children.Find(c => c.name == part && c.gameObject.IsAlive);
				// Unity's Find returns null for a missing child, but this stub never does.
				if (next == null) {
					next = new GameObject(part).transform;
					next.parent = t;
					next.localPosition = Vector3.zero;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}
