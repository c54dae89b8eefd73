// Stand-in for UnityEngine.Mathf (Unity 4): the float helpers the game and the engine stand-in use.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Each trigonometric, root and rounding helper computes in double through System.Math and
	/// casts the result back.
	/// </summary>
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = PI / 180f;
		internal const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		internal static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		internal static float Tan(float f) { return (float)Math.Tan(f); }
		internal static float Asin(float f) { return (float)Math.Asin(f); }
		internal static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		internal static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		internal static int Min(int a, int b) { return a < b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		internal static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		// Unity rounds half to even (it uses Math.Round).
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		internal static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		private static float Floor(float f) { return (float)Math.Floor(f); }
		internal static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
	}
}
