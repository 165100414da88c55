// Stands in for the Unity engine, which can't run here: vectors, colours and the number helpers.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Only three of Unity's many Mathf members are given here.
	/// </summary>
	public static class Mathf
	{
		public static int Min(int a, int b){ return System.Math.Min(a, b); }
		public static float Floor(float f){ return (float)System.Math.Floor(f); }
		public static int FloorToInt(float f){ return (int)System.Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();

		// 上限は含まない
		public static int Range(int min, int max){ return rnd.Next(min, max); }
	}
}
