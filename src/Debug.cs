/*
 * Stands in for UnityEngine.Debug. A class named Debug in the global namespace is found before
 * types imported with using UnityEngine, so calls such as Debug.Log bind here. Every logging,
 * drawing and assert method is empty and marked Conditional on ENABLE_LOG. Without that symbol,
 * the compiler removes the calls and their argument expressions from the calling code; with it,
 * the calls still do nothing. Only developerConsoleVisible and isDebugBuild reach Unity.
 */
using System;
using System.Diagnostics;
using UnityEngine;


	public class Debug
	{
		/// <summary>
		/// Conditional methods must return void, and whether a call is kept depends on the symbols
		/// defined where the call is compiled, not where this class is compiled.
		/// </summary>
		[Conditional("ENABLE_LOG")]
		public static void Break()
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void ClearDeveloperConsole()
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DebugBreak()
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Log(object message)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Log(object message, UnityEngine.Object context)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogError(object message)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogError(object message, UnityEngine.Object context)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogException(System.Exception exception)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogException(System.Exception exception, UnityEngine.Object context)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogWarning(object message)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void LogWarning(object message, UnityEngine.Object context)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Assert(bool condition)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Assert(bool condition, string message)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Assert(bool condition, string message, string details)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void Assert(bool condition, string message, string details, object[] args)
		{
		}
        
        [Conditional("ENABLE_LOG")]
        public static void WriteLine(object obj)
		{
		}

        [Conditional("ENABLE_LOG")]
		public static void WriteLine(string message)
		{
		}

        /// <summary>
        /// The params array is built by the caller only when the call is compiled in.
        /// </summary>
        [Conditional("ENABLE_LOG")]
		public static void WriteLine(string format, params object[] args)
		{
		}

		/// <summary>
		/// Forwards both get and set to Unity whatever the ENABLE_LOG setting, since a property
		/// cannot be marked Conditional.
		/// </summary>
		public static bool developerConsoleVisible
		{
			get
			{
				return UnityEngine.Debug.developerConsoleVisible;
			}
			set
			{
				UnityEngine.Debug.developerConsoleVisible = value;
			}
		}

		/// <summary>
		/// Read-only pass-through of Unity's flag for whether the running build is a development
		/// build.
		/// </summary>
		public static bool isDebugBuild
		{
			get
			{
				return UnityEngine.Debug.isDebugBuild;
			}
		}
	}
