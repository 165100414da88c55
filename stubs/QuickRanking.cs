// Stands in for the online ranking service client: the ranking is kept in a plain text file, one
// "score<TAB>name" line an entry, at $RANKING_FILE (default ranking.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class QuickRanking : MonoBehaviour
{
	private List<string[]> ranking = new List<string[]>();	// 読み込んだランキング

	static string FilePath()
	{
		return Environment.GetEnvironmentVariable("RANKING_FILE") ?? "ranking.txt";
	}

	// ランキングの読み込み
	public void FetchRanking(Action callback)
	{
		ranking = File.Exists(FilePath()) ? File.ReadAllLines(FilePath()).Select(l => l.Split('\t', 2)).ToList() : new List<string[]>();
		callback?.Invoke();
	}

	// ランキングへの登録
	public void SaveRanking(string name, int score, Action callback)
	{
		File.AppendAllText(FilePath(), score + "\t" + name + "\n");
		callback?.Invoke();
	}

	// 得点の高い順に1行1件
	public string GetRankingByText()
	{
		return string.Join("\n", ranking.OrderByDescending(e => int.Parse(e[0])).Select((e, i) => (i + 1) + ". " + e[1] + " " + e[0]));
	}
}
