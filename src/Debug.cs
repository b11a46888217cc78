/*
 * Replaces UnityEngine.Debug for code in the global namespace with wrappers that forward to
 * Unity's logger and line drawing. Every member except isDebugBuild carries
 * Conditional("ENABLE_LOG"). Without that symbol the calls, and the evaluation of their arguments,
 * are removed at each call site.
 */
using System;
using System.Diagnostics;

public static class Debug {

	public static bool isDebugBuild {
		get {
			return UnityEngine.Debug.isDebugBuild;
		}
	}

	[Conditional("ENABLE_LOG")]
	public static void Log (object message) {
		UnityEngine.Debug.Log(message);
	}
	
	[Conditional("ENABLE_LOG")]
    public static void Log(object message, UnityEngine.Object context)
    {
		UnityEngine.Debug.Log(message, context);
    }

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogError(message, context);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
		// message.ToString() runs first, so a null message throws NullReferenceException.
		UnityEngine.Debug.LogWarning(message.ToString());
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning(message.ToString(), context);
	}

	// Draw a line between the specified points in world space.
	[Conditional("ENABLE_LOG")]
	public static void DrawLine (UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color = new UnityEngine.Color(), float duration = 0.0f, bool depthTest = true) {
		UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
	}

	// Draws a line from start to start + dir in world space.
	[Conditional("ENABLE_LOG")]
	public static void DrawRay (UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color = new UnityEngine.Color(), float duration = 0.0f, bool depthTest = true) {
		UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
	}

	/// <summary>
	/// Throws a bare Exception when condition is false; like the logging calls, it runs only in
	/// ENABLE_LOG builds.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Assert(bool condition)
	{
		if(!condition)
		{
			throw new Exception();
		}
	}
}
