// The start: does the Unity player's part. It builds each scene's objects, loads "logo", runs
// frames and reads commands from standard input, one a line: wait N, click X Y, type TEXT, send, show.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Play looks the name up in Engine.scenes, so Register must run first.
		Register();
		Engine.Play("logo");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	// シーン構築の登録
	public static void Register()
	{
		// Only stores one builder per scene name, and nothing is built until that scene loads.
		// Calling Register again just overwrites the entries, as each test does.
		Scene("logo", () =>
		{
			new GameObject("RogoTimer").AddComponent<RogoTimer>();
			new GameObject("QuickRanking").AddComponent<QuickRanking>();
		});
		Scene("title", () =>
		{
			new GameObject("Title").AddComponent<Title_ButtonCtrl>();
			Button("Button_Start", 160, 330);
			Button("Button_Ranking", 160, 270);
			Button("Button_Manual", 160, 210);
			Button("Button_STest", 160, 150);
		});
		Scene("game", () =>
		{
			GameObject main = new GameObject("BGParent_Main");
			main.AddComponent<BGParent>();
			main.AddComponent<Game_Main>();
			new GameObject("BGParent_Model").AddComponent<BGParent>();
			new GameObject("Flash_Main").AddComponent<SpriteRenderer>().enabled = false;
			new GameObject("Flash_Model").AddComponent<SpriteRenderer>().enabled = false;
			Chars("CharParent_ScoreNC", "CharParent_LifeNC", "CharParent_SpinNC", "CharParent_Score", "CharParent_CountD");
			new GameObject("Life").AddComponent<SpriteRenderer>();
			new GameObject("SpinCount").AddComponent<SpriteRenderer>();
		});
		Scene("submit", () =>
		{
			new GameObject("Submit").AddComponent<Submit_ButtonCtrl>();
			Button("Button_OK", 160, 100);
			Chars("CharParent_SScoreNC");
			new GameObject("NameSpace").AddComponent<InputField>();
			new GameObject("YourScore").AddComponent<Text>();
			new GameObject("QuickRanking").AddComponent<QuickRanking>();
			new GameObject("NameSend").AddComponent<Submit_NameSend>();
		});
		Scene("ranking", () =>
		{
			new GameObject("Ranking").AddComponent<Ranking_ButtonCtrl>();
			Chars("CharParent_SimpleMNC");
			new GameObject("Game_Ranking").AddComponent<Text>();
			new GameObject("QuickRanking").AddComponent<QuickRanking>();
		});
		Scene("manual", () =>
		{
			// The manual scene reuses Ranking_ButtonCtrl on an object named Manual, and it builds
			// no buttons.
			new GameObject("Manual").AddComponent<Ranking_ButtonCtrl>();
			Chars("CharParent_SimpleMNC");
		});
		Scene("soundtest", () =>
		{
			new GameObject("STest").AddComponent<STest_ButtonCtrl>();
			Chars("CharParent_STestNC", "CharParent_BGMNC", "CharParent_SENC", "CharParent_BGMTrack", "CharParent_SETrack");
			Button("Button_BPrev", 70, 300);
			Button("Button_BPlay", 160, 300);
			Button("Button_BNext", 250, 300);
			Button("Button_SPrev", 70, 200);
			Button("Button_SPlay", 160, 200);
			Button("Button_SNext", 250, 200);
			Button("Button_OK", 160, 100);
		});
	}

	// どのシーンにもあるもの：フェード用の黒スプライト、残っていなければサウンドマネージャー
	static void Scene(string name, Action build)
	{
		// Frame calls behaviours in live-list order, so the Fade object and a newly made
		// SoundManager run ahead of the scene's own objects. A SoundManager kept by
		// DontDestroyOnLoad survives the load and is not made again.
		Engine.scenes[name] = () =>
		{
			Console.WriteLine("scene " + name);
			GameObject fade = new GameObject("Fade");
			fade.AddComponent<SpriteRenderer>();
			fade.AddComponent<FadeChange>();
			if(GameObject.Find("SoundManager") == null)
			{
				GameObject g = new GameObject("SoundManager");
				SoundManager s = g.AddComponent<SoundManager>();
				s.bgmSource = g.AddComponent<AudioSource>();
				s.seSource = g.AddComponent<AudioSource>();
				// These names, bgm0 to bgm2 and se0 to se6, are what the stub AudioSource prints
				// when it plays.
				for(int i=0;i<3;i++){ s.bgmtrack[i] = new AudioClip { name = "bgm" + i }; }
				for(int i=0;i<7;i++){ s.setrack[i] = new AudioClip { name = "se" + i }; }
			}
			build();
		};
	}

	static void Chars(params string[] names)
	{
		foreach(string n in names){ new GameObject(n).AddComponent<CharParent>(); }
	}

	// 画面ピクセル(x,y)を中心とする80x40のボタン
	static void Button(string tag, int x, int y)
	{
		GameObject g = new GameObject(tag);
		g.tag = tag;
		// The centre pixel (160,240) maps to the world origin at 100 pixels a unit, matching the
		// stub Camera's click mapping. For example, (160,330) gives (0, 0.9), and the box then
		// spans pixels 120 to 200 by 310 to 350.
		g.transform.position = new Vector3((x - 160) / 100f, (y - 240) / 100f);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.4f);
		Console.WriteLine("button " + tag + " " + x + " " + y);
	}

	/// <summary>
	/// Scans live objects in creation order and returns the first matching component, or
	/// default(T), which is null for these classes, when none has one.
	/// </summary>
	static T Find<T>()
	{
		foreach(GameObject g in GameObject.live)
		{
			T c = g.GetComponent<T>();
			if(c != null){ return c; }
		}
		return default(T);
	}

	// 1行のコマンドの実行
	public static void Command(string line)
	{
		// Splitting on single spaces turns doubled spaces into empty words, so 'wait  5' fails the
		// length check and prints the usage line.
		string[] w = line.Trim().Split(' ');
		if(w[0] == "wait" && w.Length == 2 && int.TryParse(w[1], out int n))
		{
			Engine.Frames(n);
		}
		else if(w[0] == "click" && w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y))
		{
			Engine.Click(x, y);
		}
		else if(w[0] == "type" && Find<InputField>() != null)
		{
			// Substring(4) drops the word type and Trim removes the spaces after it, so 'type  bob
			// smith' sets 'bob smith'. Without a live InputField the usage line is printed
			// instead.
			Find<InputField>().text = line.Trim().Substring(4).Trim();
		}
		else if(w[0] == "send" && Find<Submit_NameSend>() != null)
		{
			// ボタンはフレームの中で押される
			Engine.Frame();
			// The frame has also run Start for any behaviour not yet started before NSend is
			// called directly.
			Find<Submit_NameSend>().NSend();
		}
		else if(w[0] == "show")
		{
			Show();
		}
		else
		{
			Console.WriteLine("usage: wait N | click X Y | type TEXT | send | show");
		}
	}

	// 画面の表示
	static void Show()
	{
		foreach(GameObject g in GameObject.live)
		{
			CharParent cp = g.GetComponent<CharParent>();
			// Character texts print only when non-empty, while Text and InputField contents print
			// even when empty.
			if(cp != null && cp.text != ""){ Console.WriteLine(g.name + " " + cp.text); }
			Text t = g.GetComponent<Text>();
			if(t != null){ Console.WriteLine(g.name + " " + t.text); }
			InputField f = g.GetComponent<InputField>();
			if(f != null){ Console.WriteLine(g.name + " " + f.text); }
			if(g.name == "Life" || g.name == "SpinCount")
			{
				Vector2 s = g.GetComponent<SpriteRenderer>().size;
				Console.WriteLine(g.name + " " + s.x + "x" + s.y);
			}
			BGParent bg = g.GetComponent<BGParent>();
			if(bg != null)
			{
				Console.WriteLine(g.name);
				// Rows print from the top (y = scrh-1) down to the bottom row 0. Each row is the
				// chip slice from y*scrw up to (y+1)*scrw, joined without separators; for example,
				// indices 4 to 7 for y = 1 when scrw is 4.
				for(int y=bg.scrh-1;y>=0;y--)
				{
					Console.WriteLine(string.Concat(bg.chip[(y*bg.scrw)..((y+1)*bg.scrw)]));
				}
			}
		}
	}
}
