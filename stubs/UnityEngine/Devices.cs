// Stands in for the Unity engine, which can't run here: the mouse, the camera of a 320x480 screen
// at 100 pixels a unit, 2D box hits, sprites, and sound that prints what it plays.
using System;

namespace UnityEngine
{
	public static class Input
	{
		internal static bool down;			// このフレームで押された
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}
	}

	public class Camera
	{
		public static Camera main = new Camera();

		// 画面の中心がワールドの(0,0)
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - 160f) / 100f, (p.y - 240f) / 100f, 0f);
		}
	}

	public class Collider2D : Component
	{
		public Vector2 size;	// 位置を中心とする箱
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 p)
		{
			foreach(GameObject g in GameObject.live)
			{
				Collider2D c = g.GetComponent<Collider2D>();
				if(c != null && Math.Abs(p.x - g.transform.position.x) <= c.size.x / 2f && Math.Abs(p.y - g.transform.position.y) <= c.size.y / 2f)
				{
					return c;
				}
			}
			return null;
		}
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Vector2 size;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("bgm " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("bgm stop");
		}

		public void PlayOneShot(AudioClip clip, float volume)
		{
			Console.WriteLine("se " + clip.name);
		}
	}
}
