// Stands in for the Unity engine, which can't run here: live objects, components, and the frame
// loop that calls each MonoBehaviour's Start and Update and loads scenes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// DontDestroyOnLoad here casts its argument to GameObject, so passing a component throws,
	/// whereas Unity keeps the component's whole GameObject.
	/// </summary>
	public class Object
	{
		public string name;

		// 次のシーン読み込みで消さない
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject>();	// 生きているオブジェクト
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			live.Add(this);
		}

		/// <summary>
		/// Unity calls Awake and OnEnable as soon as a component is added, but this stub never
		/// calls them, only Start and Update from Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
			{
				if(c is T t){ return t; }
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			return live.Find(g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Start・Update は private でもよいので名前で呼ぶ
		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null){ m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); }
		}
	}

	public static class Application
	{
		internal static string nextscene;	// フレームの終わりに読み込むシーン

		public static void LoadLevel(string name)
		{
			nextscene = name;
		}
	}

	// The player's loop: scene builders, frames and clicks.
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string scenename;

		// 何も残さずにシーンから始める
		public static void Play(string name)
		{
			GameObject.live.Clear();
			Load(name);
		}

		static void Load(string name)
		{
			GameObject.live.RemoveAll(g => !g.kept);
			scenename = name;
			Application.nextscene = null;
			scenes[name]();
		}

		public static void Frame()
		{
			List<MonoBehaviour> bs = new List<MonoBehaviour>();
			foreach(GameObject g in GameObject.live.ToArray())
			{
				foreach(Component c in g.components)
				{
					if(c is MonoBehaviour b){ bs.Add(b); }
				}
			}
			foreach(MonoBehaviour b in bs)
			{
				if(!b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			foreach(MonoBehaviour b in bs)
			{
				b.Call("Update");
			}
			Input.down = false;
			if(Application.nextscene != null){ Load(Application.nextscene); }
		}

		public static void Frames(int n)
		{
			for(int i=0;i<n;i++){ Frame(); }
		}

		// 画面ピクセル(x,y)でマウスボタンを押して1フレーム進める
		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y);
			Input.down = true;
			Frame();
		}
	}
}
