// Stand-in for the NGUI plug-in's EventDelegate: a method of a script, called by name with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class EventDelegate {
	public class Parameter {
		public UnityEngine.Object obj;
		public Type expectedType = typeof(void);
		public object value { get { return obj; } }
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
		var m = Method();
		parameters = m == null ? new Parameter[0] : m.GetParameters().Select(p => new Parameter()).ToArray();
	}

	MethodInfo Method() {
		return target == null ? null : target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	// The list keeps its own copy; one already there for the same target and method is kept instead.
	public static void Add(List<EventDelegate> list, EventDelegate ev) {
		if (list.Any(e => e.target == ev.target && e.methodName == ev.methodName)) return;
		list.Add(new EventDelegate(ev.target, ev.methodName) { parameters = (Parameter[])ev.parameters.Clone() });
	}

	public bool Execute() {
		var m = Method();
		if (target == null || m == null) return false;
		try {
			m.Invoke(target, parameters.Select(p => p?.value).ToArray());
		} catch (TargetInvocationException e) {
			Engine.Exception(e.InnerException);
		}
		return true;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (var ev in list.ToArray()) ev.Execute();
	}
}
